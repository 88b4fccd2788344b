/*
 * Logs the account into Hangame through the shared browser, always starting from a signed-out
 * state. StartPlugin loads the top page. If that page has no login form, a session is taken to be
 * open, so the plugin logs out and loads the top page again. If the form is there, it fills in the
 * credentials, registers handlers for the two pages the submit can lead to, and submits; the
 * handler that runs reports the result through StartCallback.
 */
using System.ComponentModel.Composition;
using System.Windows.Forms;
using OGSNET.Plugin;

namespace OGSNET.Plugins.Hangame {
    [Export(typeof(IPlugin)), Export(typeof(IOperationPlugin)), ExportMetadata("PluginId", "Hangame")]
    public class Operation : OperationPluginBase {
        public Operation() {
            PluginInfo = new PluginInfo(new Version(1, 0, 0, 0), "ハンゲーム運営プラグイン", "kestrel", "ハンゲームが運営しているゲームの開始に使用されます。");
            OperationInfo = new OperationInfo("ハンゲーム", "http://www.hangame.co.jp/");
        }

        protected override void StartPlugin() {
            LoadTopPage();
        }

        private void LoadTopPage() {
            StartCallback(CallbackStatus.Progress, "ハンゲームのトップページを読み込みます。");
            Navigate(OperationInfo.Url, LoginOrLogout);
        }

        private void LoginOrLogout() {
            // Drops the top-page handler that led here, so that when the submit returns to the
            // same URL, EndLogin (added below) runs instead of this method.
            RemoveAction(OperationInfo.Url);
            var document = Browser.Document;
            var loginform = document.GetElementById("loginform");

            if (loginform == null) {
                StartCallback(CallbackStatus.Progress, "ハンゲームからログアウトしています。");
                Navigate("http://ctrad.hangame.co.jp/go?loc=clate.logout&ad=AD1138864266428", EndLogout, "http://top.hangame.co.jp/logout/index.nhn");
            } else {
                StartCallback(CallbackStatus.Progress, "ハンゲームにログインしています。");
                AddAction(OperationInfo.Url, EndLogin);
                AddAction("http://top.hangame.co.jp/login/loginfailed.nhn?type=lfc", Captcha);
                document.GetElementById("strmemberid").SetAttribute("value", Account.UserName);
                var password = Account.Password;
                // Only the first eight characters are sent, so a ten-character password
                // "abcdefghij" is entered as "abcdefgh".
                document.GetElementById("strpassword").SetAttribute("value", password.Length > 8 ? password.Substring(0, 8) : password);
                loginform.InvokeMember("submit");
            }
        }

        private void EndLogin() {
            var document = Browser.Document;
            var loginform = document.GetElementById("loginform");
            ClearAction();

            // The page content decides the result: a top page with no login form means the session
            // is open.
            if (loginform == null) {
                StartCallback(CallbackStatus.Success, "ログインに成功しました。");
            } else {
                StartCallback(CallbackStatus.Failure, "ログインに失敗しました。");
            }
        }

        private void EndLogout() {
            StartCallback(CallbackStatus.Progress, "ハンゲームからログアウトしました。");
            LoadTopPage();
        }

        private void Captcha() {
            StartCallback(CallbackStatus.Failure, "連続してログインに失敗したため、画像認証を要求されています。ブラウザから正常にログインできることを確かめた後、正しいユーザー名とパスワードでもう一度お試しください。");
        }
    }
}
