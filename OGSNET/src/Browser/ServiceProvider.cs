/*
 * Supplies a COM service provider that answers a request for the Internet security manager service
 * with a shared InternetSecurityManager. That manager grants every URL action by returning S_OK
 * with policy 0 from ProcessUrlAction, while every other method returns one fixed code. Both
 * classes are lazily created singletons reached through GetInstance and created on first call
 * without locking.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace OGSNET.Browser
{
	internal class ServiceProvider : Com.IServiceProviderForIInternetSecurityManager
	{
		private static ServiceProvider instance;
		
		private ServiceProvider()
		{
			
		}
		
		public int QueryService(ref Guid guidService, ref Guid riid, out Com.IInternetSecurityManager ppvObject)
		{
			ppvObject = null;
			
			// Only the service id is checked; riid is not examined, so the same manager is
			// returned for any requested interface.
			if (guidService == Com.IID_IInternetSecurityManager)
			{
				ppvObject = InternetSecurityManager.GetInstance();
				return Com.S_OK;
			}
			// Any other service gets this fixed code with ppvObject left null.
			return unchecked((int)0x80004002);
		}
		
		public static ServiceProvider GetInstance()
		{
			if (instance == null)
			{
				instance = new ServiceProvider();
			}
			return instance;
		}
	}
	
	internal class InternetSecurityManager : Com.IInternetSecurityManager
	{
		private static InternetSecurityManager instance;
		
		private InternetSecurityManager()
		{
			
		}
		
		public static InternetSecurityManager GetInstance()
		{
			if (instance == null)
			{
				instance = new InternetSecurityManager();
			}
			return instance;
		}
		
		public int SetSecuritySite(Com.IInternetSecurityMgrSite pSite)
		{
			return unchecked((int)0x800C0011);
		}
		
		public int GetSecuritySite(Com.IInternetSecurityMgrSite pSite)
		{
			return unchecked((int)0x800C0011);
		}
		
		public int MapUrlToZone(string pwszUrl, out int pdwZone, int dwFlags)
		{
			// Out parameters must be assigned on every path, so the zone is set to 0 alongside the
			// fixed return code.
			pdwZone = 0;
			return unchecked((int)0x800C0011);
		}
		
		public int GetSecurityId(string pwszUrl, byte[] pbSecurityId, ref uint pcbSecurityId, uint dwReserved)
		{
			return unchecked((int)0x800C0011);
		}
		
		public int ProcessUrlAction(string pwszUrl, int dwAction, out byte pPolicy, int cbPolicy, byte pContext, int cbContext, int dwFlags, int dwReserved)
		{
			pPolicy = 0;
			return Com.S_OK;
		}
		
		public int QueryCustomPolicy(string pwszUrl, ref Guid guidKey, byte ppPolicy, int pcbPolicy, byte pContext, int cbContext, int dwReserved)
		{
			return unchecked((int)0x800C0011);
		}
		
		public int SetZoneMapping(int dwZone, string lpszPattern, int dwFlags)
		{
			return unchecked((int)0x800C0011);
		}
		
		public int GetZoneMappings(int dwZone, out IEnumString ppenumString, int dwFlags)
		{
			ppenumString = null;
			return unchecked((int)0x800C0011);
		}
	}
}
