// GameYarou's sites for the sites server (see Server.cs), written from OGSNET.Plugins.GameYarou:
// the gameyarou.jp portal, its games, and the partner log-in of the nexon.co.jp games.
namespace SitesServer
{
	public static class GameYarou
	{
		private const string Site = "gameyarou", Domain = ".gameyarou.jp", Portal = "www.gameyarou.jp";

		public static void Add()
		{
			System.Func<Call, string> top = call => Server.User(call, Site) == null
				? Server.Html("ゲームヤロウ", @"
<form id=""LoginLeftForm"" method=""post"" action=""https://secure.gameyarou.jp/Member/Login/__Common_Login_Proc.asp"">
<input type=""text"" id=""ID_user_id"" name=""user_id""> <input type=""password"" id=""ID_user_pwd"" name=""user_pwd"">
</form>
<script>
var RBLoginControl = {
	ValidateLoginForm: function () {
		if (document.getElementById('ID_user_id').value == '' || document.getElementById('ID_user_pwd').value == '') return false;
		document.getElementById('LoginLeftForm').submit();
		return true;
	}
};
</script>")
				: Server.Html("ゲームヤロウ", "<p>" + Server.User(call, Site) + " さん</p>");
			Server.Add(Portal + "/", top);
			Server.Add(Portal + "/index.asp", top);
			Server.Add("secure.gameyarou.jp/Member/Login/__Common_Login_Proc.asp", call => Server.Redirect(call, Server.LogIn(call, Site, Domain, call.Form["user_id"], call.Form["user_pwd"])
				? "http://" + Portal + "/?d_url=http%3A%2F%2Fwww%2Egameyarou%2Ejp%2Findex%2Easp" : "http://" + Portal + "/index.asp?login=failed"));
			Server.Add("secure.gameyarou.jp/Member/Login/__Common_Logout_Proc.asp", call =>
			{
				Server.LogOut(call, Site);
				return Server.Redirect(call, "http://" + Portal + "/");
			});
			Server.Add(Portal + "/sso", call => Server.Hand(call, Site, call.Query["to"]));

			foreach (var game in new[] { "nostale.gameyarou.jp/", "sangokushi-hero.gameyarou.jp/main/index.asp", "transpee.gameyarou.jp/index.asp" })
			{
				string name = game.Split('.')[0];
				Server.Add(game, call => Server.Html(name, @"
<script>
var GameStartControl = { StartExecuteGame: function () { location.href = '/gamestart.asp'; } };
</script>"));
				Server.Add(name + ".gameyarou.jp/gamestart.asp", call => Server.Launch(call, Site, name));
			}

			// nexon.co.jp: the partner log-in takes the portal's session and leads to the game's page
			foreach (var game in new[] { "dekaron:dekaron", "sa:suddenattack", "tekki:tekki" })
			{
				string host = game.Split(':')[0] + ".nexon.co.jp", name = game.Split(':')[1];
				Server.Add(host + "/channel/login.aspx", call => Server.Take(call, Site, ".nexon.co.jp", Portal)
					?? Server.Redirect(call, "http://" + name + ".gameyarou.jp/"));
				Server.Add(name + ".gameyarou.jp/", call => Server.Html(name, "<p>" + name + "</p>"));
				Server.Add(host + "/channel/top.aspx", call => Server.Html(name, @"
<script>
function LaunchGame_" + name + @"() { location.href = '/channel/gamestart.aspx'; }
</script>"));
				Server.Add(host + "/channel/gamestart.aspx", call => Server.Launch(call, Site, name));
			}
		}
	}
}
