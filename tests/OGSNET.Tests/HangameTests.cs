/*
 * Drives the Hangame game plugins through the operator's account with Sites.Start, waiting on
 * texts in the log box rather than on server lines. The second test relies on the server counting
 * failed logins in a row since Sites.Reset, so that the third attempt meets the picture check.
 */
using Xunit;

namespace OGSNET.Tests
{
    /// <summary>Hangame's games through the operator plugin, which ends with Success, from 開始.</summary>
    public class HangameTests
    {
        [Fact]
        public void StartsAradAndElswordLoggingOutFirstWhenLoggedIn()
        {
            Ui.Run(() =>
            {
                Sites.Reset();
                // the plugin sends the first 8 characters of the password
                var accounts = Sites.Operator("Hangame", "hangame-user", "hgpass12-and-more", "Hangame.Arad", "Hangame.Elsword");
                // Waits on the game's success message; the log box by then also holds the login
                // message checked next.
                var log = Sites.Start("Hangame.Arad", "hangame-user", "アラド戦記の起動に成功しました。", accounts);
                Assert.Contains("メッセージ : ログインに成功しました。", log);
                log = Sites.Start("Hangame.Elsword", "hangame-user", "ゲームの起動に成功しました。", accounts);
                Assert.Contains("メッセージ : ハンゲームからログアウトしました。", log);
                Assert.Equal(new[] { "login hangame hangame-user", "launch hangame arad hangame-user", "logout hangame hangame-user",
                    "login hangame hangame-user", "launch hangame elsword hangame-user" }, Sites.Log);
            });
        }

        [Fact]
        public void WrongPasswordFailsAndRepeatedOnesAskForThePictureCheck()
        {
            Ui.Run(() =>
            {
                Sites.Reset();
                var accounts = Sites.Operator("Hangame", "hangame-user", "wrong", "Hangame.Elsword");
                var log = Sites.Start("Hangame.Elsword", "hangame-user", "エラー : ログインに失敗しました。", accounts);
                Assert.DoesNotContain("画像認証", log);
                // the second wrong password in a row
                Sites.Start("Hangame.Elsword", "hangame-user", "login-failed hangame hangame-user\nlogin-failed", accounts);
                log = Sites.Start("Hangame.Elsword", "hangame-user", "エラー : 連続してログインに失敗したため、画像認証を要求されています。", accounts);
                // No attempt in this test gets past the login, so no launch line is in the
                // server's log.
                Assert.DoesNotContain("launch", string.Join("\n", Sites.Log));
            });
        }
    }
}
