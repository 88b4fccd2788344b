/*
 * COM interop declarations for reaching Internet Explorer's URL security manager through service
 * providers. IServiceProvider asks a host for a service, IProfferService offers one, and
 * IInternetSecurityManager is the service itself. Each method is PreserveSig, so it returns the
 * raw HRESULT as an int, to be compared with S_OK, instead of throwing.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace OGSNET.Browser
{
	/// <summary>
	/// WebBrowserEx と ServiceProvider が使う COM の宣言
	/// </summary>
	internal static class Com
	{
		public const int S_OK = 0;

		/// <summary>
		/// These are writable static fields so they can be passed as ref Guid; a readonly field
		/// cannot be passed by ref outside a static constructor. The SID and the IID here are the
		/// same GUID.
		/// </summary>
		public static Guid SID_SProfferService = new Guid("cb728b20-f786-11ce-92ad-00aa00a74cd0");
		public static Guid IID_IProfferService = new Guid("cb728b20-f786-11ce-92ad-00aa00a74cd0");
		public static Guid IID_IInternetSecurityManager = new Guid("79eac9ee-baf9-11ce-8c82-00aa004ba90b");

		[ComImport, Guid("6d5140c1-7436-11ce-8034-00aa006009fa"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
		public interface IServiceProvider
		{
			[PreserveSig]
			int QueryService(ref Guid guidService, ref Guid riid, [MarshalAs(UnmanagedType.IUnknown)] out object ppvObject);
		}

		/// <summary>
		/// Uses the same IID as IServiceProvider above, declared again with the out parameter typed
		/// as IInternetSecurityManager so the marshaller returns that interface directly.
		/// </summary>
		[ComImport, Guid("6d5140c1-7436-11ce-8034-00aa006009fa"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
		public interface IServiceProviderForIInternetSecurityManager
		{
			[PreserveSig]
			int QueryService(ref Guid guidService, ref Guid riid, out IInternetSecurityManager ppvObject);
		}

		[ComImport, Guid("cb728b20-f786-11ce-92ad-00aa00a74cd0"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
		public interface IProfferServiceForIInternetSecurityManager
		{
			[PreserveSig]
			int ProfferService(ref Guid rguidService, IServiceProviderForIInternetSecurityManager psp, ref int pdwCookie);
		}

		[ComImport, Guid("79eac9ed-baf9-11ce-8c82-00aa004ba90b"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
		public interface IInternetSecurityMgrSite
		{
		}

		/// <summary>
		/// COM calls go through the vtable, so these methods must stay in exactly this order;
		/// reordering or removing one sends calls to the wrong slot.
		/// </summary>
		[ComImport, Guid("79eac9ee-baf9-11ce-8c82-00aa004ba90b"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
		public interface IInternetSecurityManager
		{
			[PreserveSig]
			int SetSecuritySite(IInternetSecurityMgrSite pSite);

			[PreserveSig]
			int GetSecuritySite(IInternetSecurityMgrSite pSite);

			[PreserveSig]
			int MapUrlToZone([MarshalAs(UnmanagedType.LPWStr)] string pwszUrl, out int pdwZone, int dwFlags);

			[PreserveSig]
			int GetSecurityId([MarshalAs(UnmanagedType.LPWStr)] string pwszUrl, [MarshalAs(UnmanagedType.LPArray)] byte[] pbSecurityId, ref uint pcbSecurityId, uint dwReserved);

			[PreserveSig]
			int ProcessUrlAction([MarshalAs(UnmanagedType.LPWStr)] string pwszUrl, int dwAction, out byte pPolicy, int cbPolicy, byte pContext, int cbContext, int dwFlags, int dwReserved);

			[PreserveSig]
			int QueryCustomPolicy([MarshalAs(UnmanagedType.LPWStr)] string pwszUrl, ref Guid guidKey, byte ppPolicy, int pcbPolicy, byte pContext, int cbContext, int dwReserved);

			[PreserveSig]
			int SetZoneMapping(int dwZone, [MarshalAs(UnmanagedType.LPWStr)] string lpszPattern, int dwFlags);

			[PreserveSig]
			int GetZoneMappings(int dwZone, out IEnumString ppenumString, int dwFlags);
		}
	}
}
