// Hangame's sites for the sites server (see Server.cs), written from OGSNET.Plugins.Hangame:
// the hangame.co.jp portal, エルソード, and アラド戦記 on arad.jp.
using System.Collections.Generic;

namespace SitesServer
{
	public static class Hangame
	{
		private const string Site = "hangame", Domain = ".hangame.co.jp", Portal = "www.hangame.co.jp";

		/// <summary>Wrong passwords in a row for each user; from the third on, a picture check is asked.</summary>
		private static readonly Dictionary<string, int> failures = new Dictionary<string, int>();

		public static void Add()
		{
			Server.Add(Portal + "/", call => Server.User(call, Site) == null
				? Server.Html("ハンゲーム", @"
<form id=""loginform"" method=""post"" action=""http://top.hangame.co.jp/login/login.nhn"">
<input type=""text"" id=""strmemberid"" name=""strmemberid""> <input type=""password"" id=""strpassword"" name=""strpassword"" maxlength=""8"">
<input type=""submit"" value=""ログイン"">
</form>")
				: Server.Html("ハンゲーム", "<p>" + Server.User(call, Site) + " さん <a href=\"http://ctrad.hangame.co.jp/go?loc=clate.logout\">ログアウト</a></p>"));
			Server.Add("top.hangame.co.jp/login/login.nhn", call =>
			{
				string user = call.Form["strmemberid"];
				if (Server.LogIn(call, Site, Domain, user, call.Form["strpassword"]))
					failures.Remove(user);
				else if ((failures[user] = failures.ContainsKey(user) ? failures[user] + 1 : 1) >= 3)
					return Server.Redirect(call, "http://top.hangame.co.jp/login/loginfailed.nhn?type=lfc");
				return Server.Redirect(call, "http://" + Portal + "/");
			});
			Server.Add("top.hangame.co.jp/login/loginfailed.nhn", call => Server.Html("ハンゲーム", "<p>画像に表示されている文字を入力してください。</p>"));
			Server.Add("ctrad.hangame.co.jp/go", call => Server.Redirect(call, "http://top.hangame.co.jp/logout/index.nhn"));
			Server.Add("top.hangame.co.jp/logout/index.nhn", call =>
			{
				Server.LogOut(call, Site);
				return Server.Html("ハンゲーム", "<p>ログアウトしました。</p>");
			});
			Server.Reset += failures.Clear;

			Server.Add("elsword.hangame.co.jp/gamestart.nhn", call => Server.Launch(call, Site, "elsword"));

			// アラド戦記: the portal hands its session on to arad.jp
			Server.Add("arad.hangame.co.jp/externalStartGame.nhn", call => Server.Hand(call, Site, "http://www.arad.jp/channeling/nhn/game_start.asp"));
			Server.Add("www.arad.jp/channeling/nhn/game_start.asp", call => Server.Take(call, Site, ".arad.jp", null) ?? Server.Html("アラド戦記", "<p>アラド戦記</p>"));
			Server.Add("www.arad.jp/channeling/launcher/game/game_start.asp", call =>
			{
				Server.Launch(call, Site, "arad");
				return Server.Redirect(call, "http://www.arad.jp/module/common/_blank.asp");
			});
			Server.Add("www.arad.jp/module/common/_blank.asp", call => Server.Html("", ""));
		}
	}
}
