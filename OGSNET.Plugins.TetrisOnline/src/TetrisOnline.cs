/*
 * Drives an embedded browser through the site's login to launch the game. StartPlugin loads the
 * top page, and once that page has loaded, LoginOrLogout fills in the login form and runs the
 * page's own login script. Before the script runs, it registers handlers keyed by URL, so the page
 * the browser ends up on decides whether GameStart or LoginError follows. If the login field is
 * absent, the code logs out first and then retries. Each handler calls ClearAction before doing
 * its own work.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows;

using OGSNET.Plugin;
using System.Windows.Forms;

namespace OGSNET.Plugins.TetrisOnline
{
    /// <summary>
    /// The two exports and the PluginId metadata let MEF discover this class as both a game plugin
    /// and a general plugin.
    /// </summary>
    [Export(typeof(IGamePlugin))]
    [Export(typeof(IPlugin))]
    [ExportMetadata("PluginId", "TetrisOnline.TetrisOnline")]
    public class TetrisOnline : GamePluginBase
    {
        public TetrisOnline()
        {
            PluginInfo = new PluginInfo(
                                        new Plugin.Version(1, 0, 0, 0),
                                        "テトリスオンライン 起動プラグイン",
                                        "sample-author",
                                        "テトリスオンラインを起動するためのプラグインです");
            GameInfo = new GameInfo("テトリスオンライン", null,
                                    "テトリスオンライン",
                                    "http://www.tetrisonline.jp/toj/gmain/teco_top.aspx");
        }

        protected override void StartPlugin()
        {
            LoadTopPage();
        }

        private void LoadTopPage()
        {
            Notice("トップページを読み込んでいます。");
            Navigate("http://www.tetrisonline.jp/toj/gmain/teco_top.aspx",
                     new Action(LoginOrLogout));
        }

        /// <summary>
        /// A missing LoginID field is taken to mean a session is already open, so the code logs out
        /// and comes back here through EndLogout to log in again.
        /// </summary>
        private void LoginOrLogout()
        {
            ClearAction();

            HtmlElement loginIDElement = Document.GetElementById("LoginID");
            if (loginIDElement == null)
            {
                Notice("ログアウトしています。");
                Navigate("http://www.tetrisonline.jp/toj/acc/tacc_logout.aspx",
                         new Action(EndLogout),
                         "http://www.tetrisonline.jp/toj/gmain/teco_top.aspx");
                return;
            }

            Notice("ログインしています。");

            HtmlElement loginPWElement = Document.GetElementById("LoginPW");
            if (loginPWElement == null)
            {
                Error("ログインに失敗しました。");
                return;
            }

            loginIDElement.SetAttribute("value", UserName);
            loginPWElement.SetAttribute("value", Password);

            // These handlers are registered before loginCheck runs so the page it lands on picks
            // the outcome: the top page means success, while the login page means rejected
            // credentials.
            AddAction("http://www.tetrisonline.jp/toj/gmain/teco_top.aspx",
                      new Action(GameStart));
            AddAction("http://www.tetrisonline.jp/toj/acc/tacc_login.aspx",
                      new Action(LoginError));

            Document.InvokeScript("loginCheck");
        }

        private void GameStart()
        {
            ClearAction();
            Notice("ログインに成功しました。");
            EndPlugin("ゲームを開始します。");
            Document.InvokeScript("LcGame");
        }

        private void LoginError()
        {
            Error("ログインに失敗しました。ユーザー名もしくはパスワードが違います。");
        }

        private void EndLogout()
        {
            ClearAction();
            Notice("ログアウトに成功しました。");
            // This re-enters LoginOrLogout, so if the LoginID field is still missing, another
            // logout round follows.
            LoginOrLogout();
        }
    }
}
