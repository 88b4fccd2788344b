using System;
using System.Security.Principal;
using System.IO;
using System.Windows.Forms;

namespace OGSNET {
	class AccountUtility {
		public static string GetCurrentUserSid() {
			WindowsIdentity winID = WindowsIdentity.GetCurrent();
			// Mono has no SID; its token is the Unix user id, given in the Unix-user SID form.
			if (Type.GetType("Mono.Runtime") != null) return "S-1-22-1-" + winID.Token;
			return winID.User.ToString();
		}

		public static string GetSaveFolderPath() {
			string savedir = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
			// The folder is named after the product and lives under the roaming application data
			// folder.
			savedir += '\\' + Application.ProductName;

			// The lock keeps threads in this process from creating the folder at the same time.
			lock (typeof(AccountUtility)) {
				if (!Directory.Exists(savedir))
					Directory.CreateDirectory(savedir);
			}

			return savedir;
		}
	}
}
