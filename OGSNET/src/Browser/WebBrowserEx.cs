/*
 * A WebBrowser that starts on a blank page and hides script errors, and outside Mono registers the
 * object from ServiceProvider.GetInstance() as the control's internet security manager.
 */
using System;
using System.Windows.Forms;

namespace OGSNET.Browser {
	internal class WebBrowserEx : WebBrowser {
		public WebBrowserEx() {
			this.Navigate("about:blank");

			this.ScriptErrorsSuppressed = true;

			// Mono's engines have no ActiveX instance, so no security manager is registered there.
			if (Type.GetType("Mono.Runtime") != null) return;

			Com.IServiceProvider wb = this.ActiveXInstance as Com.IServiceProvider;
			object objSm;
			wb.QueryService(
				ref Com.SID_SProfferService,
				ref Com.IID_IProfferService,
				out objSm
			);

			Com.IProfferServiceForIInternetSecurityManager sm =
				objSm as Com.IProfferServiceForIInternetSecurityManager;

			// ProfferService fills this cookie by reference, and it stays local to the
			// constructor.
			int cookie = 0;
			sm.ProfferService(
				ref Com.IID_IInternetSecurityManager,
				ServiceProvider.GetInstance(),
				ref cookie
			);
		}
	}
}
