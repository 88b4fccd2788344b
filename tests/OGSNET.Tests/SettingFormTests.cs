/*
 * Drives the settings dialog directly, with its own AccountDataControl whose list the tests read
 * through Accounts. Select checks the radio button for game or operator plugins before choosing in
 * the plugin combo box, because the box's items follow that choice. The comment label and the
 * buttons then follow the selection. PressEnterInPassword calls the key handler through
 * reflection, so that Enter is tested apart from btnAdd.
 */
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace OGSNET.Tests
{
    /// <summary>The settings dialog (設定) on the program's plugins and account storage.</summary>
    public class SettingFormTests
    {
        private static SettingForm Open(AccountDataControl accounts)
        {
            // The new PluginControl reads "plugins" from the current folder that Ui.Run set.
            var form = new SettingForm(new PluginControl("plugins"), accounts);
            form.Show();
            return form;
        }

        private static void Select(SettingForm form, string pluginId, bool game)
        {
            Ui.Find<RadioButton>(form, game ? "rdGame" : "rdOperation").Checked = true;
            var plugins = Ui.Find<ComboBox>(form, "cmbPlugin");
            // Single throws if the id is not among the listed plugins, so a wrong radio button
            // fails here.
            plugins.SelectedItem = plugins.Items.Cast<StringPair>().Single(p => p.First == pluginId);
        }

        private static void Type(SettingForm form, string userName, string password)
        {
            Ui.Find<TextBox>(form, "txtUserName").Text = userName;
            Ui.Find<TextBox>(form, "txtPassword").Text = password;
        }

        private static void PressEnterInPassword(SettingForm form)
        {
            typeof(SettingForm).GetMethod("txtPassword_KeyDown", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(form, new object[] { form, new KeyEventArgs(Keys.Enter) });
        }

        [Fact]
        public void AddsAndRemovesAccountsAndRefusesEmptyOrDuplicateInput()
        {
            Ui.Run(() =>
            {
                var accounts = new AccountDataControl("unused.dat", "key");
                var form = Open(accounts);
                Select(form, "GameOn", false);
                Assert.Contains("ゲームオンが運営", Ui.Find<Label>(form, "lbComment").Text);
                Assert.Contains("バージョン: 1.0.1.0", Ui.Find<Label>(form, "lbComment").Text);

                Type(form, "alice", "");
                Assert.False(Ui.Find<Button>(form, "btnAdd").Enabled);
                // btnAdd is disabled, yet Enter still reaches the handler, which refuses the empty
                // password with a message and adds nothing.
                PressEnterInPassword(form);
                Assert.Equal(new[] { "データを正しく入力してください。" }, Ui.Messages);
                Assert.Empty(accounts.Accounts);

                Type(form, "alice", "secret");
                Ui.Find<Button>(form, "btnAdd").PerformClick();
                // Same operator and user name with another password: refused as a duplicate, and
                // the first password stays.
                Type(form, "alice", "other");
                Ui.Find<Button>(form, "btnAdd").PerformClick();
                // Messages[0] is the empty-input message from Enter, [1] the first add and [2] the
                // refused duplicate.
                Assert.Equal("アカウントを追加しました。", Ui.Messages[1]);
                Assert.StartsWith("アカウントが既に存在します。", Ui.Messages[2]);
                Assert.Equal(new AccountData("GameOn", "alice", "secret"), accounts.Accounts.Single());
                Assert.Equal("secret", accounts.Accounts.Single().Password);
                Assert.True(Ui.Find<Button>(form, "btnRemove").Enabled);

                // Removing the only account empties the list and disables the button again.
                Ui.Find<Button>(form, "btnRemove").PerformClick();
                Assert.Empty(accounts.Accounts);
                Assert.False(Ui.Find<Button>(form, "btnRemove").Enabled);
            });
        }

        [Fact]
        public void AddsGamesToTheListAndRemovesThem()
        {
            Ui.Run(() =>
            {
                var accounts = new AccountDataControl("unused.dat", "key");
                var form = Open(accounts);
                Select(form, "GameOn", false);
                // An operator plugin cannot be put on the game list, so the list button is
                // disabled.
                Assert.False(Ui.Find<Button>(form, "btnAddList").Enabled);

                Select(form, "GameOn.Allods", true);
                Assert.Contains("運営: ゲームオン", Ui.Find<Label>(form, "lbComment").Text);
                Ui.Find<Button>(form, "btnAddList").PerformClick();
                Select(form, "GameOn.Prius", true);
                Ui.Find<Button>(form, "btnAddList").PerformClick();
                Assert.Equal(new[] { "GameOn.Allods", "GameOn.Prius" }, accounts.Accounts.Select(a => a.PluginId).OrderBy(a => a));
                // Prius is now on the list, so it cannot be added a second time, and it can be
                // deleted.
                Assert.False(Ui.Find<Button>(form, "btnAddList").Enabled);
                Assert.True(Ui.Find<Button>(form, "btnDeleteList").Enabled);

                // Deletes the game selected in cmbPlugin, Prius, leaving Allods on the list.
                Ui.Find<Button>(form, "btnDeleteList").PerformClick();
                Assert.Equal("GameOn.Allods", accounts.Accounts.Single().PluginId);
                Assert.True(Ui.Find<Button>(form, "btnAddList").Enabled);
            });
        }
    }
}
