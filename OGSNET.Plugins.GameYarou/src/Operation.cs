/*
 * Signs in to the GameYarou portal for game plugins that call it by this PluginId. It loads the
 * top page and branches on whether the login form is present. Without the form, a session is
 * assumed, so it logs out and re-enters LoginOrLogout through EndLogout. With the form, it fills
 * both fields, registers EndLogin for the post-login redirect and submits through the page's
 * validation script.
 */
using System;
using System.ComponentModel.Composition;
using OGSNET.Plugin;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace OGSNET.Plugins.GameYarou
{
    [Export(typeof(IPlugin))]
    [Export(typeof(IOperationPlugin))]
    [ExportMetadata("PluginId", "GameYarou")]
    public class Operation : OperationPluginBase
    {
        public Operation()
        {
            PluginInfo = new PluginInfo(new OGSNET.Plugin.Version(1, 0, 0, 0), "ゲームヤロウ 運営プラグイン", "hinoki", "ゲームヤロウのゲームを起動する際に利用されるプラグインです。");
            OperationInfo = new OperationInfo("ゲームヤロウ", "http://www.gameyarou.jp/");
        }

        protected override void StartPlugin()
        {
            LoadTopPage();
        }

        private void LoadTopPage()
        {
            Notice("ゲームヤロウのトップページを読み込んでいます。");
            Navigate("http://www.gameyarou.jp/index.asp", LoginOrLogout);
        }

        private void LoginOrLogout()
        {
            ClearAction();
            Notice("トップページのロードに成功しました。");

            // A missing login form is taken to mean an existing session, which is logged out
            // first.
            var form = Document.GetElementById("LoginLeftForm");
            if (form == null)
            {
                Notice("ゲームヤロウからログアウトしています。");
                Navigate("https://secure.gameyarou.jp/Member/Login/__Common_Logout_Proc.asp?r_dmn=http://www.gameyarou.jp/?d_url=http%3A%2F%2Fwww%2Egameyarou%2Ejp%2Findex%2Easp", EndLogout, "http://www.gameyarou.jp/");
            }
            else
            {
                Notice("ゲームヤロウへログインしています。");
                var userName = Document.GetElementById("ID_user_id");
                var password = Document.GetElementById("ID_user_pwd");
                // If either field is missing, the plugin reports an error and returns without
                // submitting anything.
                if (userName == null || password == null)
                {
                    Error("ゲームヤロウへのログインに失敗しました。");
                    return;
                }

                userName.SetAttribute("value", UserName);
                password.SetAttribute("value", Password);
                // This must be registered before the script submits. The redirect back to the top
                // page carries a d_url query, and that address is what reaches EndLogin.
                AddAction(new Regex(@"^http://www.gameyarou.jp/\?d_url="), EndLogin);
                Document.InvokeScript("eval", new object[] { "RBLoginControl.ValidateLoginForm()" });
            }
        }

        private void EndLogin()
        {
            EndPlugin("ゲームヤロウへのログインに成功しました。");
        }

        private void EndLogout()
        {
            ClearAction();
            Notice("ゲームヤロウからログアウトしました。");
            // Re-enters the check after logging out. With the form now present, this call is
            // expected to take the login branch.
            LoginOrLogout();
        }
    }
}
