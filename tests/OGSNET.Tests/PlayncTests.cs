/*
 * Drives the Plaync game plugins through Sites.Start and checks both the log box messages and the
 * server's log lines. After the first start, reloading the portal page in the plugin's browser
 * must neither log in nor launch again. The second start then finds the user logged in and logs
 * out first.
 */
using System.IO;
using Xunit;

namespace OGSNET.Tests
{
    /// <summary>Plaync's games (one base class) through the operator plugin, from 開始.</summary>
    public class PlayncTests
    {
        [Fact]
        public void StartsGamesLoggingOutFirstWhenLoggedIn()
        {
            Ui.Run(() =>
            {
                Sites.Reset();
                var accounts = Sites.Operator("Plaync", "plaync-user", "plaync-pass", "Plaync.AION", "Plaync.Driftcity");
                var log = Sites.Start("Plaync.AION", "plaync-user", "launch plaync aion plaync-user", accounts);
                Assert.Contains("メッセージ : plaync へのログインに成功しました。", log);
                Assert.Contains(" : ゲームを開始します。", log);
                // the portal's page loaded again after the start logs in and starts nothing again
                Sites.Browser.Navigate("http://www.plaync.jp/index.nc");
                // Pumps messages for one second so that the reloaded page can run before the log
                // file is compared.
                Ui.WaitFor(() => false, 1000);
                Assert.Equal(Sites.Log, File.ReadAllLines(Sites.LogFile));
                // Waits on the launch line; the logout message checked next is already in the log
                // box by then.
                log = Sites.Start("Plaync.Driftcity", "plaync-user", "launch plaync driftcity plaync-user", accounts);
                Assert.Contains("メッセージ : plaync からのログアウトに成功しました。", log);
                Assert.Equal(new[] { "login plaync plaync-user", "launch plaync aion plaync-user", "logout plaync plaync-user",
                    "login plaync plaync-user", "launch plaync driftcity plaync-user" }, Sites.Log);
            });
        }

        [Fact]
        public void WrongPasswordIsAnError()
        {
            Ui.Run(() =>
            {
                Sites.Reset();
                Sites.Start("Plaync.AION", "plaync-user", "エラー : plaync へのログインに失敗しました。ユーザー名もしくはパスワードが間違っています。",
                    Sites.Operator("Plaync", "plaync-user", "wrong", "Plaync.AION"));
                // The wrong password gives just the one failed-login line and no launch.
                Assert.Equal(new[] { "login-failed plaync plaync-user" }, Sites.Log);
            });
        }
    }
}
