/*
 * Checks the main window against saved accounts and plugin metadata. AddInSettings fills the
 * settings dialog as a user does, and the window's lists are then read back. They are read again
 * after a new window loads Account.dat from the application-data folder, which Ui.Run makes fresh
 * for each test. The system-menu test sends a command to the window procedure through reflection
 * and reads the message box text that Ui collects.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace OGSNET.Tests
{
    /// <summary>The main window: its start, its lists, the settings dialog and the system menu.</summary>
    public class MainFormTests
    {
        /// <summary>
        /// Display texts of a combo box's items, in list order.
        /// </summary>
        private static string[] Items(Form form, string name)
        {
            return Ui.Find<ComboBox>(form, name).Items.Cast<object>().Select(i => i.ToString()).ToArray();
        }

        /// <summary>Adds accounts in 設定 as a user does, and presses OK.</summary>
        private static void AddInSettings(MainForm main, params string[][] accounts)
        {
            // Registers the handler before the click below, because the dialog is modal and
            // PerformClick returns only after it closes; Ui's timer drives the dialog once it
            // shows.
            Ui.OnDialog<SettingForm>(form =>
            {
                foreach (var account in accounts)
                {
                    // An id with a dot is a game plugin and goes under rdGame, and one without is
                    // an operator: "GameOn.Allods" gives rdGame, and "GameOn" gives rdOperation.
                    Ui.Find<RadioButton>(form, account[0].Contains(".") ? "rdGame" : "rdOperation").Checked = true;
                    var plugins = Ui.Find<ComboBox>(form, "cmbPlugin");
                    plugins.SelectedItem = plugins.Items.Cast<StringPair>().Single(p => p.First == account[0]);
                    // A one-element entry such as { "GameOn.Allods" } only puts the game on the
                    // list, without an account.
                    if (account.Length == 1)
                    {
                        Ui.Find<Button>(form, "btnAddList").PerformClick();
                        continue;
                    }
                    Ui.Find<TextBox>(form, "txtUserName").Text = account[1];
                    Ui.Find<TextBox>(form, "txtPassword").Text = account[2];
                    Ui.Find<Button>(form, "btnAdd").PerformClick();
                }
                Ui.Find<Button>(form, "btnOK").PerformClick();
            });
            Ui.Find<Button>(main, "btnSetting").PerformClick();
        }

        [Fact]
        public void ListsOperatorsGamesAndAccountsSavedInSettingsAfterARestart()
        {
            Ui.Run(() =>
            {
                var main = new MainForm();
                main.Show();
                Assert.Empty(Items(main, "cmbOperation"));

                // GameOn gets an account and two listed games, and Allods also gets its own alice;
                // Mgame has an account but no listed game; TetrisOnline has a game account only.
                AddInSettings(main,
                    new[] { "GameOn", "alice", "pw1" },
                    new[] { "GameOn.Allods" },
                    new[] { "GameOn.Allods", "alice", "pw1" },
                    new[] { "GameOn.Tenjouhi" },
                    new[] { "Mgame", "carol", "pw3" },
                    new[] { "TetrisOnline.TetrisOnline", "bob", "pw2" });
                // reloaded after OK: Mgame has no game on the list, so it is not offered
                Assert.Equal(new[] { "ゲームオン", "テトリスオンライン" }, Items(main, "cmbOperation"));
                main.Dispose();

                main = new MainForm();
                main.Show();
                Assert.Equal(new[] { "ゲームオン", "テトリスオンライン" }, Items(main, "cmbOperation"));
                Assert.Equal(new[] { "ALLODS ONLINE", "新・天上碑" }, Items(main, "cmbGame"));
                // the game's own alice, and not the operator's alice a second time
                Assert.Equal(new[] { "alice" }, Items(main, "cmbAccount"));
                var account = (AccountData)Ui.Find<ComboBox>(main, "cmbAccount").SelectedItem;
                Assert.Equal(new AccountData("GameOn.Allods", "alice", "pw1"), account);

                // Index 1 is テトリスオンライン, so the game and account lists switch to that operator's
                // entries.
                Ui.Find<ComboBox>(main, "cmbOperation").SelectedIndex = 1;
                Assert.Equal(new[] { "テトリスオンライン" }, Items(main, "cmbGame"));
                Assert.Equal(new[] { "bob" }, Items(main, "cmbAccount"));
                // The account file lies under the application-data folder that Ui.Run set for this
                // test.
                Assert.True(File.Exists(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "OGSNET", "Account.dat")));
            });
        }

        [Fact]
        public void SystemMenuHoldsTheProgramsItemsAndShowsTheVersion()
        {
            Ui.Run(() =>
            {
                var main = new MainForm();
                var menu = Win32API.GetSystemMenu(main.Handle, false);
                Assert.Equal(3, Win32API.GetMenuItemCount(menu));

                // WM_SYSCOMMAND with wParam 1000 makes the window show a message box with the
                // program's version, which Ui records in Messages.
                var message = Message.Create(main.Handle, Win32API.WM_SYSCOMMAND, (IntPtr)1000, IntPtr.Zero);
                typeof(MainForm).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, new object[] { message });
                Assert.Equal(new[] { "OGSNET v1.0.0.0" }, Ui.Messages);
            });
        }
    }
}
