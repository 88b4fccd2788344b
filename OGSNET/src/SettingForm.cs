/*
 * Lets the user manage stored accounts per plugin. The constructor splits the loaded plugins into
 * sorted operation and game lists, and the radio buttons choose which one fills cmbPlugin. For the
 * selected plugin, ChangePlugin rebuilds the account combo from AccountDataControl.Accounts, sets
 * the button states and writes the plugin details into lbComment. Every add or remove edits
 * Accounts directly and then calls ChangePlugin to rebuild the view from scratch. The OK button
 * closes the form with DialogResult.OK, so callers read the edited Accounts afterwards.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using OGSNET.Plugin;

namespace OGSNET
{
    /// <summary>
    /// アカウント設定フォーム
    /// </summary>
    public partial class SettingForm : Form
    {
        /// <summary>
        /// プラグインコントロール
        /// </summary>
        protected PluginControl PluginControl;
        /// <summary>
        /// アカウント情報コントロール
        /// </summary>
        protected AccountDataControl AccountDataControl;

        /// <summary>
        /// 一覧表示用の運営プラグイン
        /// </summary>
        protected List<StringPair> OperationPlugin;
        /// <summary>
        /// 一覧描写用のゲームプラグイン
        /// </summary>
        protected List<StringPair> GamePlugin;

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="pluginControl">プラグインコントロール</param>
        /// <param name="accountDataControl"> アカウント情報コントロール</param>
        public SettingForm(PluginControl pluginControl, AccountDataControl accountDataControl)
        {
            // Controls must exist before anything below fills cmbPlugin or cmbAccount.
            InitializeComponent();

            // Both fields are assigned before CreatePluginList and ChangePluginClass, which read
            // them.
            PluginControl = pluginControl;
            AccountDataControl = accountDataControl;

            CreatePluginList();
            // The operation list is shown first, matching rdOperation being checked in the
            // designer.
            ChangePluginClass(OperationPlugin);

            // Initial focus goes to OK instead of the first input control.
            ActiveControl = btnOK;
        }

        /// <summary>
        /// プラグインリストを作成する
        /// </summary>
        protected void CreatePluginList()
        {
            // Both lists are rebuilt fresh on each call, so calling again never duplicates
            // entries.
            OperationPlugin = new List<StringPair>();
            GamePlugin = new List<StringPair>();

            // Reading item.Value below creates each plugin instance through Lazy; Metadata alone
            // only supplies the id.
            Lazy<IPlugin, IPluginMetaData>[] plugins = PluginControl.GetPlugins();

            foreach (var item in plugins)
            {
                // The plugin id is stored as First, which ChangePlugin and the add methods later
                // compare against AccountData.PluginId.
                StringPair pair = new StringPair(item.Metadata.PluginId, item.Value.GetPluginInfo().PluginName);

                // A plugin implementing both interfaces lands only in OperationPlugin; one
                // implementing neither is left out of both lists.
                if (item.Value is IOperationPlugin)
                {
                    OperationPlugin.Add(pair);
                }
                else if (item.Value is IGamePlugin)
                {
                    GamePlugin.Add(pair);
                }
            }

            // Ordering comes from StringPair's own comparison, since Sort is called without a
            // comparer.
            OperationPlugin.Sort();
            GamePlugin.Sort();
        }

        /// <summary>
        /// プラグイン分類を切替える
        /// </summary>
        /// <param name="pairs">リストボックスへ格納する文字列</param>
        private void ChangePluginClass(List<StringPair> pairs)
        {
            lock (cmbPlugin)
            {
                cmbPlugin.Items.Clear();
                foreach (var item in pairs)
                {
                    // Pairs whose ToString gives null are skipped and never appear in the combo
                    // box.
                    if (item.ToString() != null)
                    {
                        cmbPlugin.Items.Add(item);
                    }
                }

                if (cmbPlugin.Items.Count > 0)
                {
                    // Clear left SelectedIndex at -1, so this assignment raises
                    // SelectedIndexChanged, which already runs ChangePlugin once.
                    cmbPlugin.SelectedIndex = 0;
                }
            }

            // ChangePlugin runs a second time here; it rebuilds everything from Accounts, so
            // repeating it gives the same result. With an empty list, the accounts, comment and
            // buttons keep their previous state.
            if (cmbPlugin.Items.Count > 0)
            {
                ChangePlugin();
            }
        }

        /// <summary>
        /// プラグイン選択を切替える
        /// </summary>
        private void ChangePlugin()
        {
            // Guards the SelectedItem cast below when no plugin is listed.
            if (cmbPlugin.Items.Count == 0)
            {
                return;
            }

            // Default button state; the account loop and the operation-plugin check below may
            // override it.
            btnDeleteList.Enabled = false;
            btnAddList.Enabled = true;
            btnRemove.Enabled = false;

            StringPair pair = (StringPair)cmbPlugin.SelectedItem;

            lock (cmbAccount)
            {
                cmbAccount.Items.Clear();

                // Only records for the selected plugin id are considered. Enabled ones are listed.
                // Any disabled one marks the plugin as already in the list. Example: one disabled
                // and two enabled records show two accounts, with Remove and Delete-from-list on
                // and Add-to-list off.
                foreach (AccountData item in AccountDataControl.Accounts)
                {
                    if (item.PluginId == pair.First)
                    {
                        if (item.IsEnable)
                        {
                            cmbAccount.Items.Add(item);
                        }
                        else
                        {
                            btnDeleteList.Enabled = true;
                            btnAddList.Enabled = false;
                        }
                    }
                }
                // Remove is enabled only when at least one account is shown, and the first account
                // is preselected.
                if (cmbAccount.Items.Count > 0)
                {
                    btnRemove.Enabled = true;
                    cmbAccount.SelectedIndex = 0;
                }
            }

            Lazy<IPlugin, IPluginMetaData> plugin = PluginControl.GetPlugin(pair.First);

            // Operation plugins never offer Add-to-list, whatever the loop above decided.
            if (plugin.Value is IOperationPlugin)
            {
                btnAddList.Enabled = false;
            }

            PluginInfo info = plugin.Value.GetPluginInfo();

            // The text is the comment, a blank line, then version and author lines; game plugins
            // also get the operation name from GetGameInfo.
            string str = info.Comment + "\r\n\r\n";
            str += "バージョン: " + info.Version + "\r\n";
            str += "制作者: " + info.AuthorName + "\r\n";

            if (plugin.Value is IGamePlugin)
            {
                IGamePlugin game = plugin.Value as IGamePlugin;
                GameInfo gameInfo = game.GetGameInfo();

                str += "運営: " + gameInfo.OperationName;
            }

            lbComment.Text = str;
        }

        /// <summary>
        /// アカウントを追加する
        /// </summary>
        /// <param name="account">アカウント</param>
        private void AddAccount(AccountData account)
        {
            // The duplicate check relies on AccountData's equality. On a hit nothing changes, so a
            // password change needs the old entry removed first.
            if (AccountDataControl.Accounts.Contains(account))
            {
                MessageBox.Show("アカウントが既に存在します。パスワードを変更する場合は既にあるものを先に削除してください。");
                return;
            }

            // The confirmation is modal, so the account is added only after the user dismisses it.
            MessageBox.Show("アカウントを追加しました。");

            AccountDataControl.Accounts.Add(account);

            ChangePlugin();

            // Clearing the boxes raises TextChanged, so CheckInput disables btnAdd again.
            txtUserName.Clear();
            txtPassword.Clear();

            btnOK.Focus();
        }

        /// <summary>
        /// アカウントを入力から追加する
        /// </summary>
        private void AddInputAccount(bool isList = false)
        {
            if (cmbPlugin.Items.Count == 0)
            {
                return;
            }

            StringPair pair = (StringPair)cmbPlugin.SelectedItem;

            string userName = txtUserName.Text;
            string password = txtPassword.Text;

            // List mode ignores the text boxes and builds an entry from the plugin id alone. It
            // passes the same duplicate check, so adding the same plugin twice is refused.
            if (isList)
            {
                AddAccount(new AccountData(pair.First));
                return;
            }

            // Re-checked here because Enter in the password box reaches this method even while
            // btnAdd is disabled.
            if ((userName.Length > 0) && (password.Length > 0))
            {
                AddAccount(new AccountData(pair.First, userName, password));
            }
            else
            {
                MessageBox.Show("データを正しく入力してください。");
            }
        }

        /// <summary>
        /// 入力を正しくチェックする
        /// </summary>
        private void CheckInput()
        {

            // Mirrors the non-empty rule in AddInputAccount so the button state matches what
            // adding would accept.
            if (txtUserName.Text.Length > 0 && txtPassword.Text.Length > 0)
            {
                btnAdd.Enabled = true;
            }
            else
            {
                btnAdd.Enabled = false;
            }

        }

        /// <summary>
        /// 選択しているアカウントを削除する
        /// </summary>
        private void RemoveAccountSelected()
        {
            if (cmbAccount.Items.Count == 0)
            {
                return;
            }

            AccountData account ;

            lock (cmbAccount)
            {
                // The item is taken out of the combo box, then out of Accounts; ChangePlugin then
                // rebuilds the combo box anyway.
                account = (AccountData)cmbAccount.SelectedItem;
                cmbAccount.Items.Remove(account);
            }

            // Removal matches by AccountData equality, like the duplicate check in AddAccount.
            AccountDataControl.Accounts.Remove(account);

            ChangePlugin();
        }

        /// <summary>
        /// リスト追加している情報を削除する
        /// </summary>
        private void RemoveAccountList()
        {
            if (cmbPlugin.Items.Count == 0)
            {
                return;
            }

            StringPair pair = (StringPair)cmbPlugin.SelectedItem;

            // Only game plugins have list entries. For an operation plugin the button is disabled,
            // and nothing happens here.
            if (GamePlugin.Contains(pair))
            {
                // A newly built entry is removed, so the match depends on AccountData equality,
                // not on the stored instance.
                AccountData account = new AccountData(pair.First);

                AccountDataControl.Accounts.Remove(account);

                ChangePlugin();
            }
        }
       
        /// <summary>
        /// OKボタンを押したとき
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            lock (this)
            {
                // DialogResult is set before Close so the caller sees OK.
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        /// <summary>
        /// ゲームプラグイン選択イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rdGame_CheckedChanged(object sender, System.EventArgs e)
        {
            // CheckedChanged fires on both checking and unchecking, so switching radios raises
            // this and the operation handler.
            ChangePluginClass(GamePlugin);
        }

        /// <summary>
        /// 運営プラグイン選択イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rdOperation_CheckedChanged(object sender, System.EventArgs e)
        {
            ChangePluginClass(OperationPlugin);
        }

        /// <summary>
        /// パスワード入力箇所でEnter押下時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtPassword_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // Bypasses btnAdd.Enabled, leaving validation to AddInputAccount.
                AddInputAccount();
            }
        }

        /// <summary>
        /// 追加ボタン押下時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAdd_Click(object sender, System.EventArgs e)
        {
            AddInputAccount();
        }

        /// <summary>
        /// プラグイン選択イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbPlugin_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Also raised when ChangePluginClass preselects the first plugin.
            ChangePlugin();
        }

        /// <summary>
        /// ユーザー名変更イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtUserName_TextChanged(object sender, System.EventArgs e)
        {
            // Keeps btnAdd in step with both text boxes.
            CheckInput();
        }

        /// <summary>
        /// パスワード変更イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtPassword_TextChanged(object sender, System.EventArgs e)
        {
            CheckInput();
        }

        /// <summary>
        /// 一覧へ追加ボタン押下時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAddList_Click(object sender, System.EventArgs e)
        {
            // Adds the selected game plugin to the list instead of a named account.
            AddInputAccount(true);
        }

        /// <summary>
        /// 一覧から削除ボタン押下時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDeleteList_Click(object sender, System.EventArgs e)
        {
            RemoveAccountList();
        }

        /// <summary>
        /// 削除ボタン押下時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRemove_Click(object sender, System.EventArgs e)
        {
            // Deletes the account currently shown in cmbAccount.
            RemoveAccountSelected();
        }
    }
}
