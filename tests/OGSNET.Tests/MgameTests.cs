/*
 * Drives the Mgame game plugins through Sites.Start and compares the server's log lines. Reloading
 * the portal page in the plugin's browser after a start must add no server line. So the log file,
 * read after a one-second wait, must equal the lines that Sites.Start kept.
 */
using System.IO;
using Xunit;

namespace OGSNET.Tests
{
    /// <summary>Mgame's games (one base class) through the operator plugin, from 開始.</summary>
    public class MgameTests
    {
        [Fact]
        public void StartsGamesLoggingOutFirstEachTime()
        {
            Ui.Run(() =>
            {
                Sites.Reset();
                var accounts = Sites.Operator("Mgame", "mgame-user", "mgame-pass", "Mgame.Hero", "Mgame.Yulgang");
                var log = Sites.Start("Mgame.Hero", "mgame-user", "launch mgame hero mgame-user", accounts);
                Assert.Contains("メッセージ : エムゲームへのログインに成功しました。", log);
                // the portal's top page loaded again after the start starts nothing again
                Sites.Browser.Navigate("http://www.mgame.jp/");
                // A condition that never holds makes WaitFor pump messages for the full second, so
                // that the navigation can run.
                Ui.WaitFor(() => false, 1000);
                Assert.Equal(Sites.Log, File.ReadAllLines(Sites.LogFile));
                // The first start left the user logged in, so this one logs out first; Yulgang
                // launches as nkonline on the server.
                Sites.Start("Mgame.Yulgang", "mgame-user", "launch mgame nkonline mgame-user", accounts);
                Assert.Equal(new[] { "login mgame mgame-user", "launch mgame hero mgame-user", "logout mgame mgame-user",
                    "login mgame mgame-user", "launch mgame nkonline mgame-user" }, Sites.Log);
            });
        }

        [Fact]
        public void WrongPasswordIsAnError()
        {
            Ui.Run(() =>
            {
                Sites.Reset();
                Sites.Start("Mgame.Hero", "mgame-user", "エラー : エムゲームへのログインに失敗しました。ユーザー名もしくはパスワードが間違っています。",
                    Sites.Operator("Mgame", "mgame-user", "wrong", "Mgame.Hero"));
                // The wrong password gives just the one failed-login line.
                Assert.Equal(new[] { "login-failed mgame mgame-user" }, Sites.Log);
            });
        }
    }
}
