// Mgame's sites for the sites server (see Server.cs), written from OGSNET.Plugins.Mgame:
// the mgame.jp portal and its eight games.
namespace SitesServer
{
	public static class Mgame
	{
		private const string Site = "mgame", Domain = ".mgame.jp", Portal = "www.mgame.jp";

		public static void Add()
		{
			// the log-out page ends any session and holds the log-in form
			Server.Add(Portal + "/logout.html", call =>
			{
				Server.LogOut(call, Site);
				return Server.Html("エムゲーム", @"
<form name=""login_form"" id=""login_form"" method=""post"" action=""/login.php"">
<input type=""text"" id=""userid"" name=""userid""> <input type=""password"" id=""password"" name=""password"">
<input type=""submit"" value=""ログイン"" onclick=""return goLogin();"">
</form>
<script>
function goLogin() { return document.getElementById('userid').value != '' && document.getElementById('password').value != ''; }
</script>");
			});
			Server.Add(Portal + "/login.php", call => Server.Redirect(call, Server.LogIn(call, Site, Domain, call.Form["userid"], call.Form["password"])
				? "http://" + Portal + "/" : "http://" + Portal + "/login_error.html"));
			Server.Add(Portal + "/", call => Server.Html("エムゲーム", "<p>" + Server.User(call, Site) + " さん</p>"));
			Server.Add(Portal + "/login_error.html", call => Server.Html("エムゲーム", "<p>ユーザー名もしくはパスワードが間違っています。</p>"));

			foreach (var game in new[] { "hero.mgame.jp/:LaunchHero", "knight.mgame.jp/member/:LaunchKnight", "lapis.mgame.jp/:LaunchLapis",
				"lostonline.mgame.jp/:LaunchLostOnline", "lunatia.mgame.jp/:LaunchLunatia", "onidama.mgame.jp/:LaunchOnidama",
				"op7.mgame.jp/:LaunchOP7", "nkonline.mgame.jp/:LaunchYulgang" })
			{
				string page = game.Split(':')[0], function = game.Split(':')[1], host = page.Split('/')[0];
				Server.Add(page, call => Server.Html(host, @"
<script>
function " + function + @"() { location.href = '/gamestart.php'; }
</script>"));
				Server.Add(host + "/gamestart.php", call => Server.Launch(call, Site, host.Split('.')[0]));
			}
		}
	}
}
