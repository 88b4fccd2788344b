// Stand-in for the Internet Explorer engine, for Mono on machines without Windows. Mono's
// Windows Forms WebBrowser loads this assembly (mono-webkit) and creates Mono.WebKit.WebBrowser
// when MONO_BROWSER_ENGINE=webkit. Pages are fetched over HTTP (every http and https request goes
// to the server that OGSNET_SITES names, e.g. http://127.0.0.1:8089/, with the original Host kept),
// parsed with AngleSharp, and their scripts run with Jint (see Dom.cs). A page load completes later
// on the UI thread, as IE's does. Cookies are kept for the whole process; there is no cache.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Mono.WebBrowser;
using Mono.WebBrowser.DOM;

namespace Mono.WebKit
{
	public class WebBrowser : IWebBrowser, INavigation
	{
		private static readonly CookieContainer cookies = new CookieContainer();
		private SynchronizationContext ui;
		private int loadId;
		private Document document;

		public WebBrowser()
		{
			document = new Document(this, "about:blank", "");
		}

		public bool Load(IntPtr handle, int width, int height)
		{
			ui = SynchronizationContext.Current ?? new SynchronizationContext();
			return true;
		}

		public void Shutdown()
		{
			loadId++;
		}

		public IDocument Document { get { return document; } }
		public INavigation Navigation { get { return this; } }
		public bool Initialized { get { return true; } }
		public IWindow Window { get { return null; } }
		public bool Offline { get; set; }

		public event NodeEventHandler KeyDown, KeyPress, KeyUp, MouseClick, MouseDoubleClick, MouseDown, MouseEnter, MouseLeave, MouseMove, MouseUp;
		public event EventHandler Focus;
		public event CreateNewWindowEventHandler CreateNewWindow;
		public event AlertEventHandler Alert;
		public event LoadStartedEventHandler LoadStarted;
		public event LoadCommitedEventHandler LoadCommited;
		public event ProgressChangedEventHandler ProgressChanged;
		public event LoadFinishedEventHandler LoadFinished;
		public event StatusChangedEventHandler StatusChanged;
		public event SecurityChangedEventHandler SecurityChanged;
		public event ContextMenuEventHandler ContextMenuShown;
		public event NavigationRequestedEventHandler NavigationRequested;

		public void FocusIn(FocusOption focus) { }
		public void FocusOut() { }
		public void Activate() { }
		public void Deactivate() { }
		public void Resize(int width, int height) { }
		public void Render(byte[] data) { throw new NotSupportedException(); }
		public void Render(string html) { throw new NotSupportedException(); }
		public void Render(string html, string uri, string contentType) { throw new NotSupportedException(); }
		public void ExecuteScript(string script) { document.Run(script); }

		public bool CanGoBack { get { return false; } }
		public bool CanGoForward { get { return false; } }
		public int HistoryCount { get { return 0; } }
		public bool Back() { return false; }
		public bool Forward() { return false; }
		public void Home() { Go("about:blank"); }
		public void Reload() { Go(document.Url); }
		// None is Mono's Refresh(IfExpired), which Mono calls when a control's Enabled changes (a modal
		// dialog opening); a page never expires here, so it stays, as IE keeps it. Proxy and Full reload.
		public void Reload(ReloadOption option) { if (option != ReloadOption.None) Reload(); }
		public void Stop() { loadId++; }
		public void Go(int index) { }
		public void Go(int index, bool relative) { }
		public void Go(string url, LoadFlags flags) { Go(url); }

		public void Go(string url)
		{
			Open(url, "GET", null);
		}

		/// <summary>
		/// Starts loading a page; a later Open cancels it, as a new navigation does in IE.
		/// </summary>
		internal void Open(string url, string method, string body)
		{
			int id = ++loadId;
			ui.Post(state =>
			{
				if (id != loadId)
					return;
				LoadStarted?.Invoke(this, new LoadStartedEventArgs(url, ""));
				string html = Fetch(ref url, method, body);
				if (id != loadId)
					return;
				document = new Document(this, url, html);
				LoadCommited?.Invoke(this, new LoadCommitedEventArgs(url));
				LoadFinished?.Invoke(this, new LoadFinishedEventArgs(url));
			}, null);
		}

		/// <summary>
		/// Fetches the page, following redirects; url becomes the final absolute address.
		/// </summary>
		private static string Fetch(ref string url, string method, string body)
		{
			for (int redirects = 0; redirects < 20; redirects++)
			{
				var uri = new Uri(url);
				url = uri.AbsoluteUri;
				if (uri.Scheme != "http" && uri.Scheme != "https")
					return "";
				string sites = Environment.GetEnvironmentVariable("OGSNET_SITES");
				var request = (HttpWebRequest)WebRequest.Create(sites == null ? uri : new Uri(new Uri(sites), uri.PathAndQuery));
				request.Host = uri.Authority;
				request.Headers["X-Forwarded-Proto"] = uri.Scheme;
				request.Method = method;
				request.AllowAutoRedirect = false;
				request.Headers[HttpRequestHeader.Cookie] = cookies.GetCookieHeader(uri);
				HttpWebResponse response;
				try
				{
					if (body != null)
					{
						byte[] data = Encoding.UTF8.GetBytes(body);
						request.ContentType = "application/x-www-form-urlencoded";
						using (var stream = request.GetRequestStream())
							stream.Write(data, 0, data.Length);
					}
					response = (HttpWebResponse)request.GetResponse();
				}
				catch (WebException e)
				{
					response = e.Response as HttpWebResponse;
					if (response == null)
						return "<html><body>" + WebUtility.HtmlEncode(e.Message) + "</body></html>";
				}
				using (response)
				{
					string setCookie = response.Headers[HttpResponseHeader.SetCookie];
					if (setCookie != null)
						cookies.SetCookies(uri, setCookie);
					string location = response.Headers[HttpResponseHeader.Location];
					if ((int)response.StatusCode / 100 == 3 && location != null)
					{
						url = new Uri(uri, location).AbsoluteUri;
						method = "GET";
						body = null;
						continue;
					}
					using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
						return reader.ReadToEnd();
				}
			}
			return "";
		}
	}
}
