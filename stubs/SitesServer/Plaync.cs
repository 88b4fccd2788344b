// Plaync's sites for the sites server (see Server.cs), written from OGSNET.Plugins.Plaync:
// the plaync.jp portal, its games, and ドリフトシティ・ブースト on arario.jp.
namespace SitesServer
{
	public static class Plaync
	{
		private const string Site = "plaync", Domain = ".plaync.jp", Portal = "www.plaync.jp";

		public static void Add()
		{
			Server.Add(Portal + "/index.nc", call => Server.User(call, Site) == null
				? Server.Html("plaync", @"
<form id=""LoginFrm"" method=""post"" action=""https://ssl.plaync.jp/login/login.aspx"">
<input type=""text"" id=""account"" name=""account""> <input type=""password"" id=""password"" name=""password"">
<input type=""submit"" value=""ログイン"">
</form>")
				: Server.Html("plaync", "<p>" + Server.User(call, Site) + @" さん</p>
<script>
var playncLogin = { goLogout: function () { location.href = 'https://ssl.plaync.jp/login/logout.aspx'; } };
</script>"));
			Server.Add("ssl.plaync.jp/login/login.aspx", call => Server.LogIn(call, Site, Domain, call.Form["account"], call.Form["password"])
				? Server.Redirect(call, "http://" + Portal + "/index.nc")
				: Server.Html("plaync ログイン", "<p>アカウントまたはパスワードが間違っています。</p>"));
			Server.Add("ssl.plaync.jp/login/logout.aspx", call =>
			{
				Server.LogOut(call, Site);
				return Server.Redirect(call, "http://" + Portal + "/index.nc");
			});
			Server.Add(Portal + "/sso", call => Server.Hand(call, Site, call.Query["to"]));

			foreach (var game in new[] { "aion.plaync.jp/:function FlashStartButton(id)", "janryumon.plaync.jp/:function launcherStart()",
				"lineage.plaync.jp/:function launcherStart()", "driftcity.arario.jp/goPage.action:function startGame()" })
			{
				string page = game.Split(':')[0], function = game.Split(':')[1], host = page.Split('/')[0], name = host.Split('.')[0];
				Server.Add(page, call => (host.EndsWith(Domain) ? null : Server.Take(call, Site, ".arario.jp", Portal)) ?? Server.Html(name, @"
<script>
" + function + @" { location.href = '/gamestart.nc'; }
</script>"));
				Server.Add(host + "/gamestart.nc", call => Server.Launch(call, Site, name));
			}
		}
	}
}
