// GameOn's sites for the sites server (see Server.cs), written from OGSNET.Plugins.GameOn:
// the gamechu.jp portal, ALLODS ONLINE, 新・天上碑, and PRIUS ONLINE on its own domain.
namespace SitesServer
{
	public static class GameOn
	{
		private const string Site = "gamechu", Domain = ".gamechu.jp", Portal = "www.gamechu.jp";

		public static void Add()
		{
			// the log-in page is shown with or without a session: logging in again starts a new one
			Server.Add(Portal + "/top/relogin", call => Server.Html("ゲームチュー ログイン", @"
<form name=""fo_login"" id=""fo_login"" method=""post"" action=""/top/login"">
<input type=""text"" name=""accountid"" id=""accountid""> <input type=""password"" name=""passwd"" id=""passwd"">
<a href=""javascript:fo_finish(true)"">ログイン</a>
</form>
<script>
function fo_finish(flag) { document.getElementById('fo_login').submit(); }
</script>"));
			Server.Add(Portal + "/top/login", call => Server.Redirect(call, Server.LogIn(call, Site, Domain, call.Form["accountid"], call.Form["passwd"])
				? "http://" + Portal + "/immortal/login/otkinfo?ret=top" : "http://" + Portal + "/top/relogin"));
			Server.Add(Portal + "/immortal/login/otkinfo", call => Server.Html("ゲームチュー", "<p>" + Server.User(call, Site) + " さん、ようこそ。</p>"));
			Server.Add(Portal + "/sso", call => Server.Hand(call, Site, call.Query["to"]));

			// the start address is in the navigation's flashvars only for a logged-in user
			Server.Add("allods.gamechu.jp/", call => Server.Html("ALLODS ONLINE", @"
<object id=""flash_navi"" type=""application/x-shockwave-flash"" data=""/swf/navi.swf"">
<param name=""movie"" value=""/swf/navi.swf"">
<param name=""flashvars"" value=""naviURL1=http://allods.gamechu.jp/guide/" +
				(Server.User(call, Site) == null ? "" : "&naviURL3=http://allods.gamechu.jp/gamestart/launch.asp") + @"&naviURL4=http://allods.gamechu.jp/faq/"">
</object>"));
			Server.Add("allods.gamechu.jp/gamestart/launch.asp", call => Server.Launch(call, Site, "allods"));

			Server.Add("tenjouhi.gamechu.jp/member/", call => Server.Html("新・天上碑", @"
<div class=""news"">お知らせ</div>
<div class=""gamestart""><a href=""/member/gamestart.asp""><img src=""/img/gamestart.gif"" alt=""ゲームスタート""></a></div>"));
			Server.Add("tenjouhi.gamechu.jp/member/gamestart.asp", call => Server.Launch(call, Site, "tenjouhi"));

			// PRIUS ONLINE takes the portal's session through the portal's /sso
			Server.Add("secure.priusonline.jp/member/", call => Server.Take(call, Site, "secure.priusonline.jp", Portal) ?? Server.Html("PRIUS ONLINE", @"
<script>
function ajaxReq() { location.href = '/member/gamestart.php'; }
</script>"));
			Server.Add("secure.priusonline.jp/member/gamestart.php", call => Server.Launch(call, Site, "prius"));
		}
	}
}
