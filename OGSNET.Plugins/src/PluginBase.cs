/*
 * Defines the base that add-ons derive from to drive a shared WebBrowser through page sequences
 * and report progress to the host. Start stores the host-supplied browser, account, plugin lookup
 * and callback, hooks document completion, then hands control to the subclass's StartPlugin.
 * Subclasses call Navigate or AddAction to map a finished page, by exact URL or by regex, to the
 * next step. OnDocumentCompleted looks up those maps and runs the matches. CallPlugin runs another
 * add-on on the same browser and resumes the caller once that add-on ends.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using OGSNET.Plugin;

namespace OGSNET.Plugins
{
	public abstract class PluginBase : IPlugin
	{
		protected WebBrowser Browser { get; private set; }
		protected HtmlDocument Document { get { return Browser.Document; } }
		protected Account Account { get; private set; }
		protected string UserName { get { return Account.UserName; } }
		protected string Password { get { return Account.Password; } }
		protected GetPlugin GetPlugin { get; private set; }
		protected StartCallback StartCallback { get; private set; }
		protected PluginInfo PluginInfo { get; set; }

		public void Start(PluginStartInfo pluginStartInfo)
		{
			Browser = pluginStartInfo.Browser;
			Account = pluginStartInfo.Account;
			GetPlugin = pluginStartInfo.GetPlugin;
			StartCallback = pluginStartInfo.StartCallback;

			// The maps are created here, so AddAction, RemoveAction or ClearAction called before
			// Start hits a null field.
			urlAction = new Dictionary<string, Action>();
			urlRegexAction = new Dictionary<Regex, Action>();

			// Child add-ons started through CallPlugin share this browser, so this handler also
			// fires for pages they load.
			Browser.DocumentCompleted += OnDocumentCompleted;

			// Called last so the subclass can rely on Browser, Account and the action maps being
			// ready.
			StartPlugin();
		}

		protected abstract void StartPlugin();

		public PluginInfo GetPluginInfo()
		{
			return PluginInfo;
		}

		private Dictionary<string, Action> urlAction;
		private Dictionary<Regex, Action> urlRegexAction;

		[DllImport("wininet", EntryPoint = "DeleteUrlCacheEntry", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
		private static extern bool DeleteUrlCacheEntry(string lpszUrlName);

		/// <summary>
		/// Returns false when WinINet has no cache entry for the URL or cannot remove it.
		/// </summary>
		protected bool DeleteCache(String url)
		{
			return DeleteUrlCacheEntry(url);
		}

		protected bool DeleteCache(Uri url)
		{
			return DeleteUrlCacheEntry(url.AbsoluteUri);
		}

		/// <summary>
		/// Dropping the cache entry first makes the browser fetch the page fresh instead of reusing
		/// a cached copy.
		/// </summary>
		protected void Navigate(String url)
		{
			DeleteCache(url);
			Browser.Navigate(url);
		}

		protected void Navigate(Uri url)
		{
			DeleteCache(url);
			Browser.Navigate(url);
		}

		/// <summary>
		/// The action is keyed by the same URL, so the string must equal the page's AbsoluteUri
		/// exactly, including case and any trailing slash.
		/// </summary>
		protected void Navigate(String url, Action action)
		{
			AddAction(url, action);
			Navigate(url);
		}

		protected void Navigate(Uri url, Action action)
		{
			AddAction(url, action);
			Navigate(url);
		}

		/// <summary>
		/// Here the action is keyed by the observed URL rather than the requested one, for pages
		/// whose completion arrives at a different address.
		/// </summary>
		protected void Navigate(String url, Action action, String observe)
		{
			Navigate(url);
			AddAction(observe, action);
		}

		protected void Navigate(String url, Action action, Uri observe)
		{
			Navigate(url);
			AddAction(observe, action);
		}

		protected void Navigate(String url, Action action, Regex regex)
		{
			Navigate(url);
			AddAction(regex, action);
		}

		protected void Navigate(Uri url, Action action, Uri observe)
		{
			Navigate(url);
			AddAction(observe, action);
		}

		protected void Navigate(Uri url, Action action, String observe)
		{
			Navigate(url);
			AddAction(observe, action);
		}

		protected void Navigate(Uri url, Action action, Regex regex)
		{
			Navigate(url);
			AddAction(regex, action);
		}

		/// <summary>
		/// Each key holds one action, so registering again for the same URL replaces the earlier
		/// one.
		/// </summary>
		protected void AddAction(String url, Action action)
		{
			urlAction[url] = action;
		}

		protected void AddAction(Regex regex, Action action)
		{
			urlRegexAction[regex] = action;
		}

		protected void AddAction(Uri url, Action action)
		{
			urlAction[url.AbsoluteUri] = action;
		}

		protected bool RemoveAction(String url)
		{
			return urlAction.Remove(url);
		}

		protected bool RemoveAction(Uri url)
		{
			return urlAction.Remove(url.AbsoluteUri);
		}

		protected bool RemoveAction(Regex regex)
		{
			return urlRegexAction.Remove(regex);
		}

		protected void ClearAction()
		{
			urlAction.Clear();
			urlRegexAction.Clear();
		}

		/// <summary>
		/// The child gets this add-on's browser, account and lookup, but its callback is wrapped so
		/// its final report reaches the host as a Notice and then runs success.
		/// </summary>
		protected void CallPlugin(String pluginId, Action success)
		{
			PluginStartInfo pluginStartInfo;

			CallPluginHelper helper = new CallPluginHelper(StartCallback, success);

			pluginStartInfo.Account = this.Account;
			pluginStartInfo.Browser = this.Browser;
			pluginStartInfo.GetPlugin = this.GetPlugin;
			pluginStartInfo.StartCallback = helper.GetStartCallback();

			GetPlugin(pluginId).Start(pluginStartInfo);
		}

		private class CallPluginHelper
		{
			private StartCallback startCallbackOriginal;
			private Action success;

			public CallPluginHelper(StartCallback callback, Action success)
			{
				startCallbackOriginal = callback;
				this.success = success;
			}

			public StartCallback GetStartCallback()
			{
				return new StartCallback(StartCallback);
			}

			/// <summary>
			/// Forwards a child add-on's reports to the caller's callback, downgrading End (or
			/// Success, which some add-ons end with) to Notice so the host does not see the whole
			/// run as finished; success runs only after that report, and only for End or Success.
			/// </summary>
			private void StartCallback(CallbackStatus status, String message)
			{
				bool isEnd = status == CallbackStatus.End || status == CallbackStatus.Success;
				if (isEnd)
				{
					status = CallbackStatus.Notice;
				}

				startCallbackOriginal(status, message);

				if (isEnd)
				{
					success();
				}
			}
		}

		protected void Notice(String message)
		{
			StartCallback(CallbackStatus.Notice, message);
		}

		protected void Warning(String message)
		{
			StartCallback(CallbackStatus.Warning, message);
		}

		protected void Error(String message)
		{
			StartCallback(CallbackStatus.Error, message);
		}

		/// <summary>
		/// Under CallPlugin this End is turned into a Notice and triggers the caller's success
		/// action.
		/// </summary>
		protected void EndPlugin(String message)
		{
			StartCallback(CallbackStatus.End, message);
		}

		private void OnDocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs arg)
		{
			// Matches are gathered before any run, so an action may add or remove actions without
			// changing a dictionary that is being enumerated.
			List<Action> actionList = new List<Action>();

			// The exact-URL action runs first, then every matching regex action; one page can fire
			// several.
			if (urlAction.ContainsKey(arg.Url.AbsoluteUri))
			{
				actionList.Add(urlAction[arg.Url.AbsoluteUri]);
			}

			foreach (var kvp in urlRegexAction)
			{
				if (kvp.Key.IsMatch(arg.Url.AbsoluteUri))
				{
					actionList.Add(kvp.Value);
				}
			}

			foreach (var item in actionList)
			{
				// A null stored action is skipped.
				if (item != null)
				{
					item();
				}
			}
		}
	}

	public abstract class OperationPluginBase : PluginBase, IOperationPlugin
	{
		protected OperationInfo OperationInfo { get; set; }

		public OperationInfo GetOperationInfo()
		{
			return OperationInfo;
		}
	}

	public abstract class GamePluginBase : PluginBase, IGamePlugin
	{
		protected GameInfo GameInfo { get; set; }

		public GameInfo GetGameInfo()
		{
			return GameInfo;
		}
	}
}
