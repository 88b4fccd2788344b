// TetrisOnline's site for the sites server (see Server.cs), written from OGSNET.Plugins.TetrisOnline.
namespace SitesServer
{
	public static class TetrisOnline
	{
		private const string Site = "tetrisonline", Host = "www.tetrisonline.jp";

		public static void Add()
		{
			Server.Add(Host + "/toj/gmain/teco_top.aspx", call => Server.User(call, Site) == null
				? Server.Html("テトリスオンライン", @"
<form id=""LoginForm"" method=""post"" action=""/toj/acc/tacc_login.aspx"">
<input type=""text"" id=""LoginID"" name=""LoginID""> <input type=""password"" id=""LoginPW"" name=""LoginPW"">
<input type=""submit"" value=""ログイン"" onclick=""return loginCheck();"">
</form>
<script>
function loginCheck() {
	if (document.getElementById('LoginID').value == '' || document.getElementById('LoginPW').value == '') return false;
	document.getElementById('LoginForm').submit();
	return false;
}
</script>")
				: Server.Html("テトリスオンライン", @"
<p>" + Server.User(call, Site) + @" さん <a href=""/toj/acc/tacc_logout.aspx"">ログアウト</a></p>
<a href=""javascript:LcGame()"">ゲームスタート</a>
<script>
function LcGame() { location.href = '/toj/gmain/launch.aspx'; }
</script>"));
			Server.Add(Host + "/toj/acc/tacc_login.aspx", call => Server.LogIn(call, Site, Host, call.Form["LoginID"], call.Form["LoginPW"])
				? Server.Redirect(call, "http://" + Host + "/toj/gmain/teco_top.aspx")
				: Server.Html("ログインエラー", "<p>ログインIDまたはパスワードが違います。</p><a href=\"/toj/gmain/teco_top.aspx\">戻る</a>"));
			Server.Add(Host + "/toj/acc/tacc_logout.aspx", call =>
			{
				Server.LogOut(call, Site);
				return Server.Redirect(call, "http://" + Host + "/toj/gmain/teco_top.aspx");
			});
			Server.Add(Host + "/toj/gmain/launch.aspx", call => Server.Launch(call, Site, "tetrisonline"));
		}
	}
}
