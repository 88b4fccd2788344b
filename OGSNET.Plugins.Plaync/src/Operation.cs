/*
 * Logs the user in through the embedded browser as a chain of page-load callbacks. It loads the
 * top page and logs out first if a session is open. It then fills and submits the login form and
 * reports success or failure depending on which URL loads next. Its id "Plaync" is the one
 * PlayncBase passes to CallPlugin.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows.Forms;
using OGSNET.Plugin;

namespace OGSNET.Plugins.Plaync
{
    [Export(typeof(IPlugin))]
    [ExportMetadata("PluginId", "Plaync")]
    [Export(typeof(IOperationPlugin))]
    public class Operation : OperationPluginBase
    {
        public Operation()
        {
            PluginInfo = new PluginInfo(
                new OGSNET.Plugin.Version(1, 0, 0, 0),
                "plaync 運営プラグイン",
                "kaede",
                "plaync が運営するゲームの起動に利用されます。");

            OperationInfo = new OGSNET.Plugin.OperationInfo(
                "plaync",
                "http://www.plaync.jp/");
        }

        protected override void StartPlugin()
        {
            LoadTopPage();
        }

        void LoadTopPage()
        {
            Notice("トップページを読み込んでいます。");
            Navigate("http://www.plaync.jp/index.nc", LoginOrLogout);
        }

        void LoginOrLogout()
        {
            // This clears URL actions left over from a previous pass, since this method runs again
            // after a logout.
            ClearAction();
            var login = Document.GetElementById("LoginFrm");
            // No login form means a session is already open, so it logs out and returns here
            // through EndLogout before logging in with the configured account.
            if (login == null)
            {
                Notice("plaync からログアウトしています。");
                AddAction("http://www.plaync.jp/index.nc", EndLogout);
                Document.InvokeScript("eval", new object[] { "playncLogin.goLogout()" });
                return;
            }

            Notice("plaync へログインしています。");
            var id = Document.GetElementById("account");
            var pass = Document.GetElementById("password");
            if (id == null || pass == null)
            {
                Error("plaync へのログインに失敗しました。");
                return;
            }
            
            id.SetAttribute("value", UserName);
            pass.SetAttribute("value", Password);

            // These are registered before submitting: landing on the top page counts as success,
            // and staying on the login page counts as wrong credentials.
            AddAction("http://www.plaync.jp/index.nc", EndLogin);
            AddAction("https://ssl.plaync.jp/login/login.aspx", LoginError);
            login.InvokeMember("submit");
        }

        void EndLogin()
        {
            ClearAction();
            EndPlugin("plaync へのログインに成功しました。");
        }

        void LoginError()
        {
            Error("plaync へのログインに失敗しました。ユーザー名もしくはパスワードが間違っています。");
        }

        void EndLogout()
        {
            ClearAction();
            Notice("plaync からのログアウトに成功しました。");
            // This re-checks the freshly loaded page, which now has no open session.
            LoginOrLogout();
        }
    }
}
