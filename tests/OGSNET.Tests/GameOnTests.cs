/*
 * Runs GameOn's three games through the operator plugin against the sites server, and checks the
 * lines that server logs for a right and a wrong password.
 */
using System.Linq;
using Xunit;

namespace OGSNET.Tests
{
    /// <summary>GameOn's games through the operator plugin (CallPlugin), from 開始.</summary>
    public class GameOnTests
    {
        private static readonly AccountData[] Accounts = Sites.Operator("GameOn", "gameon-user", "gameon-pass", "GameOn.Allods", "GameOn.Prius", "GameOn.Tenjouhi");

        [Fact]
        public void LogsInAndStartsEachGameAlsoWhenLoggedInAlready()
        {
            Ui.Run(() =>
            {
                Sites.Reset();
                foreach (var game in new[] { "Allods:allods", "Prius:prius", "Tenjouhi:tenjouhi" })
                {
                    // The expected line has Server.Launch's format: launch, site, game and user,
                    // with the game's short name from after the colon.
                    var log = Sites.Start("GameOn." + game.Split(':')[0], "gameon-user", "launch gamechu " + game.Split(':')[1] + " gameon-user", Accounts);
                    Assert.Contains("メッセージ : ゲームチューへのログインに成功しました。", log);
                }
                // A login line comes before every launch, because GameOn's relogin page shows the
                // form even to a logged-in user and each LogIn logs again.
                Assert.Equal(new[] { "login gamechu gameon-user", "launch gamechu allods gameon-user", "login gamechu gameon-user",
                    "launch gamechu prius gameon-user", "login gamechu gameon-user", "launch gamechu tenjouhi gameon-user" }, Sites.Log);
            });
        }

        [Fact]
        public void WrongPasswordStopsAtTheLogInPage()
        {
            Ui.Run(() =>
            {
                Sites.Reset();
                var log = Sites.Start("GameOn.Allods", "gameon-user", "login-failed gamechu gameon-user", Sites.Operator("GameOn", "gameon-user", "wrong", "GameOn.Allods"));
                Assert.DoesNotContain("ログインに成功", log);
                // A wrong password makes /top/login redirect to /top/relogin, which logs nothing,
                // so only the login-failed line is expected.
                Assert.Single(Sites.Log);
            });
        }
    }
}
