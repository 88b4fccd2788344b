// Stand-in for the operators' web sites, for machines that cannot reach them: one local HTTP
// server that serves every site by the Host header (the IE stand-in sends all requests here,
// keeping the original host, and X-Forwarded-Proto for https). It accepts the accounts of a small
// file, keeps sessions in cookies, and logs each log-in, log-out and game launch with the user
// name. Each site's pages (in the other files) are written from its plugin's code.
//   mono SitesServer.exe <port> <accounts file> [<log file>]
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

namespace SitesServer
{
	/// <summary>One request, and what is sent back for it.</summary>
	public class Call
	{
		public HttpListenerContext Context;
		public string Host, Path;
		public NameValueCollection Query, Form;

		public string Url { get { return Context.Request.Headers["X-Forwarded-Proto"] + "://" + Host + Context.Request.Url.PathAndQuery; } }
	}

	public static class Server
	{
		private static readonly Dictionary<string, Func<Call, string>> pages = new Dictionary<string, Func<Call, string>>();
		private static readonly Dictionary<string, string> sessions = new Dictionary<string, string>();
		private static readonly List<string[]> accounts = new List<string[]>();
		private static string logFile;

		/// <summary>Run when the tests end every session (/__reset).</summary>
		public static event Action Reset;

		public static void Main(string[] args)
		{
			foreach (var line in File.ReadAllLines(args[1]).Where(l => l.Trim() != "" && !l.StartsWith("#")))
				accounts.Add(line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries));
			logFile = args.Length > 2 ? args[2] : null;
			TetrisOnline.Add();
			GameOn.Add();
			GameYarou.Add();
			Hangame.Add();
			Mgame.Add();
			Plaync.Add();

			var listener = new HttpListener();
			listener.Prefixes.Add("http://*:" + args[0] + "/");
			listener.Start();
			Console.WriteLine("sites server on port " + args[0]);
			while (true)
			{
				var context = listener.GetContext();
				try { Serve(context); }
				catch (Exception e) { Console.Error.WriteLine(e); }
				finally { context.Response.Close(); }
			}
		}

		/// <summary>Serves a page for "host/path" (any scheme).</summary>
		public static void Add(string hostAndPath, Func<Call, string> page)
		{
			pages[hostAndPath] = page;
		}

		private static void Serve(HttpListenerContext context)
		{
			var request = context.Request;
			var call = new Call { Context = context, Host = request.Headers["Host"].Split(':')[0], Path = request.Url.AbsolutePath, Query = request.QueryString };
			using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
				call.Form = HttpUtility.ParseQueryString(reader.ReadToEnd());
			Func<Call, string> page;
			string html = null;
			if (call.Path == "/__reset")
			{
				// for tests: every session ends, as when the server starts again
				sessions.Clear();
				Reset?.Invoke();
				Log("reset");
				html = "";
			}
			else if (pages.TryGetValue(call.Host + call.Path, out page))
				html = page(call);
			if (html == null)
			{
				context.Response.StatusCode = 404;
				html = Html("Not Found", "<p>" + HttpUtility.HtmlEncode(call.Url) + "</p>");
			}
			Console.WriteLine(request.HttpMethod + " " + call.Url + " " + context.Response.StatusCode);
			byte[] data = Encoding.UTF8.GetBytes(html);
			context.Response.ContentType = "text/html; charset=utf-8";
			context.Response.OutputStream.Write(data, 0, data.Length);
		}

		public static string Html(string title, string body)
		{
			return "<!DOCTYPE html>\n<html><head><meta charset=\"utf-8\"><title>" + title + "</title></head>\n<body>\n" + body + "\n</body></html>";
		}

		/// <summary>Sends a redirect; the page is then empty.</summary>
		public static string Redirect(Call call, string url)
		{
			call.Context.Response.Redirect(url);
			return "";
		}

		public static void Log(string text)
		{
			Console.WriteLine(text);
			if (logFile != null)
				File.AppendAllText(logFile, text + "\n");
		}

		public static bool Accepts(string site, string user, string password)
		{
			return accounts.Any(a => a.Length == 3 && a[0] == site && a[1] == user && a[2] == password);
		}

		/// <summary>The user of this site's session, or null. The cookie is the site's, for all its hosts.</summary>
		public static string User(Call call, string site)
		{
			var cookie = call.Context.Request.Cookies[site + "_session"];
			string user;
			return cookie != null && sessions.TryGetValue(site + cookie.Value, out user) ? user : null;
		}

		/// <summary>Checks the account; on success the session starts (logged), else the failure is logged.</summary>
		public static bool LogIn(Call call, string site, string domain, string user, string password)
		{
			if (!Accepts(site, user, password))
			{
				Log("login-failed " + site + " " + user);
				return false;
			}
			string id = Guid.NewGuid().ToString("N");
			sessions[site + id] = user;
			SetSession(call, site, domain, id);
			Log("login " + site + " " + user);
			return true;
		}

		/// <summary>The site's session cookie, for all hosts of the domain.</summary>
		private static void SetSession(Call call, string site, string domain, string id)
		{
			call.Context.Response.AppendHeader("Set-Cookie", site + "_session=" + id + "; domain=" + domain + "; path=/");
		}

		public static void LogOut(Call call, string site)
		{
			string user = User(call, site);
			if (user == null)
				return;
			sessions.Remove(site + call.Context.Request.Cookies[site + "_session"].Value);
			Log("logout " + site + " " + user);
		}

		/// <summary>On the portal: hands the session on to a partner site's address (sso=...).</summary>
		public static string Hand(Call call, string site, string url)
		{
			var cookie = call.Context.Request.Cookies[site + "_session"];
			return Redirect(call, url + (url.Contains("?") ? "&" : "?") + "sso=" + (cookie == null ? "" : cookie.Value));
		}

		/// <summary>
		/// On a partner site: takes a handed session as its own cookie and loads the address again
		/// without it; else, without a session, asks the portal for it. Null when the page is shown.
		/// </summary>
		public static string Take(Call call, string site, string domain, string portal)
		{
			if (call.Query["sso"] != null)
			{
				SetSession(call, site, domain, call.Query["sso"]);
				return Redirect(call, Regex.Replace(call.Url, "[?&]sso=[^&]*$", ""));
			}
			return User(call, site) == null && portal != null ? Redirect(call, "http://" + portal + "/sso?to=" + Uri.EscapeDataString(call.Url)) : null;
		}

		/// <summary>Launches a game for the session's user (logged); without a session, it is refused.</summary>
		public static string Launch(Call call, string site, string game)
		{
			string user = User(call, site);
			Log(user == null ? "launch-refused " + site + " " + game : "launch " + site + " " + game + " " + user);
			return Html(game, user == null ? "<p>ログインしてください。</p>" : "<p>" + game + " を起動しました。</p>");
		}
	}
}
