/*
 * Drives the TetrisOnline game plugin, which needs no operator account, through Sites.Start and
 * Sites.Debug. The first test follows one main window. After the start, opening and closing the
 * settings dialog must add no server line, and a second 開始 while the first browser stands replaces
 * that browser. The timer's tick, called through reflection, then disposes the browser. The debug
 * test runs the plugin twice without Reset, so the second run finds the user logged in.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace OGSNET.Tests
{
    /// <summary>TetrisOnline through the main window and the IE stand-in, against the sites server.</summary>
    public class TetrisOnlineTests
    {
        private const string Id = "TetrisOnline.TetrisOnline";

        [Fact]
        public void LogsInAndStartsTheGame()
        {
            Ui.Run(() =>
            {
                Sites.Reset();
                var log = Sites.Start(Id, "tetris-user", "ゲームを開始します。", new AccountData(Id, "tetris-user", "tetris-pass"));
                Assert.Contains("メッセージ : ログインに成功しました。", log);
                Assert.DoesNotContain("ログアウト", log);
                Assert.Equal(new[] { "login tetrisonline tetris-user", "launch tetrisonline tetrisonline tetris-user" }, Sites.Log);

                // 設定 opened and closed while the plugin's browser still stands does not run its page again
                Ui.OnDialog<SettingForm>(form => Ui.Find<Button>(form, "btnOK").PerformClick());
                Ui.Find<Button>(Sites.Main, "btnSetting").PerformClick();
                // Pumps messages for one second, so that a page run again would have time to reach
                // the server's log.
                Ui.WaitFor(() => false, 1000);
                Assert.Equal(Sites.Log, System.IO.File.ReadAllLines(Sites.LogFile));

                // 開始 again before the timer ends: the first start's browser goes, the new one stays in the window
                var first = Sites.Browser;
                Ui.Find<Button>(Sites.Main, "btnStart").PerformClick();
                // Two lines from before plus logout, login and launch make five, because the
                // second start finds the user logged in.
                Assert.True(Ui.WaitFor(() => System.IO.File.ReadAllLines(Sites.LogFile).Length == 5));
                var browser = Sites.Browser;
                Assert.True(first.IsDisposed);
                Assert.Contains(browser, Sites.Main.Controls.Cast<Control>());

                // PluginTimeout ms after 開始, the timer disposes the plugin's browser
                var flags = BindingFlags.NonPublic | BindingFlags.Instance;
                var timer = (Timer)typeof(MainForm).GetField("Timer", flags).GetValue(Sites.Main);
                Assert.True(timer.Enabled);
                // One minute between 開始 and the tick.
                Assert.Equal(60000, timer.Interval);
                // Calling Timer_Tick directly avoids waiting the full minute.
                typeof(MainForm).GetMethod("Timer_Tick", flags).Invoke(Sites.Main, new object[] { timer, EventArgs.Empty });
                Assert.True(browser.IsDisposed);
                // The tick also stops the timer, so it does not fire again on the disposed
                // browser.
                Assert.False(timer.Enabled);
                Assert.DoesNotContain(browser, Sites.Main.Controls.Cast<Control>());
            });
        }

        [Fact]
        public void WrongPasswordIsAnError()
        {
            Ui.Run(() =>
            {
                Sites.Reset();
                Sites.Start(Id, "tetris-user", "エラー : ログインに失敗しました。ユーザー名もしくはパスワードが違います。", new AccountData(Id, "tetris-user", "wrong"));
                Assert.Equal(new[] { "login-failed tetrisonline tetris-user" }, Sites.Log);
            });
        }

        [Fact]
        public void LoggedInUserIsLoggedOutFirstInDebugStart()
        {
            Ui.Run(() =>
            {
                Sites.Reset();
                Sites.Debug(Id, "tetris-user", "tetris-pass", "ゲームを開始します。");
                // No Reset between the runs, so this run logs out the session the first run left
                // before logging in.
                var log = Sites.Debug(Id, "tetris-user", "tetris-pass", "ゲームを開始します。");
                Assert.Contains("ログアウトに成功しました。", log);
                Assert.Equal(new[] { "login tetrisonline tetris-user", "launch tetrisonline tetrisonline tetris-user",
                    "logout tetrisonline tetris-user", "login tetrisonline tetris-user", "launch tetrisonline tetrisonline tetris-user" }, Sites.Log);
            });
        }
    }
}
