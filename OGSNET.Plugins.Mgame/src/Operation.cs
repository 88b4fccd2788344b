/*
 * Logs into the Mgame site as the operation plugin whose id, Mgame, the game plugins pass to
 * CallPlugin. StartPlugin loads the logout page with Login as its callback; Login writes the user
 * id and password into the page, registers which following page routes to LoginError or EndLogin,
 * and submits the form only when the page's goLogin script agrees.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows.Forms;
using OGSNET.Plugin;

namespace OGSNET.Plugins.Mgame
{
    [Export(typeof(IOperationPlugin))]
    [Export(typeof(IPlugin))]
    [ExportMetadata("PluginId", "Mgame")]
    public class Operation : OperationPluginBase
    {
        public Operation()
            : base()
        {
            PluginInfo = new PluginInfo(new OGSNET.Plugin.Version(1, 0, 0, 0), "エムゲーム 運営プラグイン", "plugin-author", "エムゲームが運営しているゲームを起動するために使われるプラグインです。");
            OperationInfo = new OGSNET.Plugin.OperationInfo("エムゲーム", "http://www.mgame.jp/");
        }

        protected override void StartPlugin()
        {
            LogoutAndLoadLoginPage();
        }

        private void LogoutAndLoadLoginPage()
        {
            Notice("エムゲームのログインページにアクセスしています。");
            // Login runs as the callback once this page loads, and expects the login form and both
            // input fields to be on it.
            Navigate("http://www.mgame.jp/logout.html", Login);
        }

        private void Login()
        {
            ClearAction();
            Notice("エムゲームにログインしています。");
            HtmlElementCollection forms = Document.All.GetElementsByName("login_form");
            HtmlElement userId = Document.GetElementById("userid");
            HtmlElement password = Document.GetElementById("password");
            // Any missing element ends the plugin with an error before credentials are written or
            // actions added.
            if (userId == null || password == null || forms.Count == 0)
            {
                Error("エムゲームへのログインに失敗しました。");
                return;
            }
            userId.SetAttribute("value", UserName);
            password.SetAttribute("value", Password);
            // Registered before submitting so that the page reached after the post picks the
            // handler: the error page reports bad credentials, the top page finishes the plugin.
            AddAction("http://www.mgame.jp/login_error.html", LoginError);
            AddAction("http://www.mgame.jp/", EndLogin);
            // Submits only when the page's goLogin script returns true: a boolean from IE, the text
            // "true" or "false" from Mono's InvokeScript; Convert reads both.
            if (Convert.ToBoolean(Document.InvokeScript("goLogin")))
                forms[0].InvokeMember("submit");
            else
                Error("エムゲームへのログインに失敗しました。");
        }

        private void LoginError()
        {
            Error("エムゲームへのログインに失敗しました。ユーザー名もしくはパスワードが間違っています。");
        }

        private void EndLogin()
        {
            ClearAction();
            EndPlugin("エムゲームへのログインに成功しました。");
        }
    }
}
