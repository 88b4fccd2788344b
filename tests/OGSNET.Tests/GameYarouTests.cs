/*
 * Drives the GameYarou game plugins through Sites.Start, which saves the accounts, presses 開始 in a
 * new main window and waits for a text in the log box or in the server's log. Each test first
 * calls Sites.Reset so that no session is left on the server. It then checks both the log box text
 * and the server's log lines in order.
 */
using Xunit;

namespace OGSNET.Tests
{
    /// <summary>GameYarou's games, straight from the portal and through the partner log-in, from 開始.</summary>
    public class GameYarouTests
    {
        /// <summary>
        /// One operator account with two games on the list; Sites.Operator puts the game entries
        /// first and the operator's account last.
        /// </summary>
        private static readonly AccountData[] Accounts = Sites.Operator("GameYarou", "yarou-user", "yarou-pass", "GameYarou.Nostale", "GameYarou.Dekaron");

        [Fact]
        public void StartsPortalAndPartnerGamesLoggingOutFirstWhenLoggedIn()
        {
            Ui.Run(() =>
            {
                Sites.Reset();
                var log = Sites.Start("GameYarou.Nostale", "yarou-user", "launch gameyarou nostale yarou-user", Accounts);
                Assert.Contains("メッセージ : ゲームヤロウへのログインに成功しました。", log);
                Assert.DoesNotContain("ログアウト", log);
                // The Nostale start left the user logged in, so this start must log out before
                // logging in again, which gives the five server lines below in that order.
                log = Sites.Start("GameYarou.Dekaron", "yarou-user", "launch gameyarou dekaron yarou-user", Accounts);
                Assert.Contains("ゲームヤロウからログアウトしました。", log);
                Assert.Contains(" : デカロンのクライアントを起動します。", log);
                Assert.Equal(new[] { "login gameyarou yarou-user", "launch gameyarou nostale yarou-user", "logout gameyarou yarou-user",
                    "login gameyarou yarou-user", "launch gameyarou dekaron yarou-user" }, Sites.Log);
            });
        }

        [Fact]
        public void WrongPasswordStopsAtTheLogInPage()
        {
            Ui.Run(() =>
            {
                Sites.Reset();
                var log = Sites.Start("GameYarou.Nostale", "yarou-user", "login-failed gameyarou yarou-user", Sites.Operator("GameYarou", "yarou-user", "wrong", "GameYarou.Nostale"));
                Assert.DoesNotContain("ログインに成功", log);
                // Only the failed login reaches the server, so no launch line follows it.
                Assert.Single(Sites.Log);
            });
        }
    }
}
