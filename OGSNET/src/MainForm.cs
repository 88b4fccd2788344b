/*
 * Main window of the launcher. It loads saved accounts and plugins, groups plugin ids by operation
 * name, and fills three cascaded combo boxes: operation, then game, then account. Starting a game
 * builds a hidden browser and a PluginStarter for the chosen account. A timer set from the
 * PluginTimeout setting disposes the starter and removes the browser when it fires. Selection
 * handlers are attached only after each full reload, so lower lists are filled by direct calls to
 * ChangeOperation and ChangeGame.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using OGSNET.Plugin;

namespace OGSNET
{
    public partial class MainForm : Form
    {
        #region コンストラクタ

        public MainForm()
        {
            this.InitializeComponent();

            this.AddSystemMenu();

            this.InitTimer();

            // Accounts must load first: LoadPlugin only considers plugin ids that have saved
            // accounts, and UpdateGameList reads the table LoadPlugin builds.
            this.LoadAccountData();
            this.LoadPlugin();
            this.UpdateGameList();

            // Attached after the initial fill so that setting SelectedIndex inside UpdateGameList
            // does not also fire the handlers.
            this.AddEvent();

            this.PluginDebug();
        }

        #endregion

        #region timer

        private void InitTimer()
        {
            // Created stopped; GameStart starts it, and a tick tears the current start down.
            this.Timer = new Timer();
            this.Timer.Interval = Properties.Settings.Default.PluginTimeout;
            this.Timer.Tick += new EventHandler(this.Timer_Tick);
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            this.PluginTimeout();
        }

        /// <summary>
        /// Runs on a timer tick and also from GameStart when a previous start is still timed;
        /// stopping the timer first means one tick does the teardown.
        /// </summary>
        private void PluginTimeout()
        {
            this.Timer.Stop();
            if (this.PluginStarter != null)
            {
                this.PluginStarter.Dispose();
                this.PluginStarter = null;
            }
            if (this.Browser != null)
            {
                this.Controls.Remove(this.Browser);
                this.Browser = null;
            }
        }

        #endregion

        #region PluginControl

        public PluginControl PluginControl { get; private set; }
        private Dictionary<string, List<string>> OperationNameTable { get; set; }

        /// <summary>
        /// Rebuilds OperationNameTable, which maps an operation name to the ids of plugins that
        /// have saved accounts; saved ids with no loaded plugin are skipped. E.g. an operation
        /// plugin "op" and a game plugin "g1" whose GameInfo names operation "Foo" both land in
        /// table["Foo"].
        /// </summary>
        private void LoadPlugin()
        {
            this.PluginControl = new PluginControl("plugins");
            this.OperationNameTable = new Dictionary<string, List<string>>();

            var plugins = this.PluginControl.GetPlugins();
            foreach (var pair in this.AccountData)
            {
                var plugin = PluginControl.GetPlugin(plugins, pair.Key);

                if (plugin != null)
                {
                    string operationName = null;
                    if (plugin.Value is IOperationPlugin)
                    {
                        var operation = plugin.Value as IOperationPlugin;
                        operationName = operation.GetOperationInfo().OperationName;
                    }
                    else if (plugin.Value is IGamePlugin)
                    {
                        var game = plugin.Value as IGamePlugin;
                        operationName = game.GetGameInfo().OperationName;
                    }
                    // Each matched plugin is expected to implement IOperationPlugin or
                    // IGamePlugin; otherwise operationName stays null and the dictionary does not
                    // accept a null key.
                    if (!this.OperationNameTable.ContainsKey(operationName))
                    {
                        this.OperationNameTable[operationName] = new List<string>();
                    }
                    this.OperationNameTable[operationName].Add(plugin.Metadata.PluginId);
                }
            }
        }
        #endregion

        #region AccountData

        public AccountDataControl AccountDataControl { get; private set; }
        private Dictionary<string, List<AccountData>> AccountData { get; set; }

        /// <summary>
        /// Reads Account.dat from the save folder with the current user's SID and regroups its
        /// accounts by PluginId into a fresh dictionary, so a repeat call drops stale groups.
        /// </summary>
        private void LoadAccountData()
        {
            var folder = AccountUtility.GetSaveFolderPath();

            this.AccountDataControl = new AccountDataControl(folder + @"\Account.dat", AccountUtility.GetCurrentUserSid());
            this.AccountDataControl.Load();
            this.AccountData = new Dictionary<string, List<AccountData>>();

            foreach (var account in this.AccountDataControl.Accounts)
            {
                if (!this.AccountData.ContainsKey(account.PluginId))
                {
                    this.AccountData[account.PluginId] = new List<AccountData>();
                }
                this.AccountData[account.PluginId].Add(account);
            }
        }
        #endregion

        #region Control

        /// <summary>
        /// Lists only operation names with at least one loaded IGamePlugin among their plugin ids,
        /// sorted. It then selects the first and calls ChangeOperation itself, because the handlers
        /// are detached whenever this runs.
        /// </summary>
        private void UpdateGameList()
        {
            this.cmbOperation.Items.Clear();
            this.cmbGame.Items.Clear();
            this.cmbAccount.Items.Clear();

            var operationNames = new List<string>();

            foreach (var pair in this.OperationNameTable)
            {
                bool hasGame = false;
                foreach (var pluginId in pair.Value)
                {
                    if (this.PluginControl.GetPlugin<IGamePlugin>(pluginId) != null)
                    {
                        hasGame = true;
                        break;
                    }
                }
                if (hasGame)
                {
                    operationNames.Add(pair.Key);
                }
            }
            operationNames.Sort();

            foreach (var operationName in operationNames)
            {
                this.cmbOperation.Items.Add(operationName);
            }
            if (this.cmbOperation.Items.Count > 0)
            {
                this.cmbOperation.SelectedIndex = 0;
                this.ChangeOperation();
            }
        }

        private void ChangeOperation()
        {
            this.cmbGame.Items.Clear();
            this.cmbAccount.Items.Clear();

            // The selected text is the key into OperationNameTable; it exists there because the
            // list was built from that table's keys.
            var operationName = this.cmbOperation.Text;
            var games = this.PluginControl.GetPlugins<IGamePlugin>();
            // Each entry pairs the plugin id (First) with the displayed game name.
            var gameNames = new List<StringPair>();

            foreach (var pluginId in this.OperationNameTable[operationName])
            {
                var game = PluginControl.GetPlugin<IGamePlugin>(games, pluginId);
                if (game != null)
                {
                    gameNames.Add(new StringPair(pluginId, game.Value.GetGameInfo().GameName));
                }
            }
            gameNames.Sort();

            foreach (var gameName in gameNames)
            {
                this.cmbGame.Items.Add(gameName);
            }
            if (this.cmbGame.Items.Count > 0)
            {
                this.cmbGame.SelectedIndex = 0;
                // Called directly so the account list fills even while handlers are detached; when
                // they are attached, the index change also runs ChangeGame through its handler.
                this.ChangeGame();
            }
        }

        /// <summary>
        /// Builds the selected game's account list from its own enabled accounts plus the enabled
        /// accounts saved under the game's OperationId, relabelled with the game's plugin id. E.g.
        /// if g1 has bob and op has bob and carol, the list is bob and carol, both with PluginId
        /// g1.
        /// </summary>
        private void ChangeGame()
        {
            this.cmbAccount.Items.Clear();

            var selectedGame = (StringPair)this.cmbGame.SelectedItem;
            List<AccountData> accounts = new List<AccountData>();

            // The key exists because only plugin ids with saved accounts reach the game list.
            foreach (var account in this.AccountData[selectedGame.First])
            {
                if (account.IsEnable)
                {
                    accounts.Add(account);
                }
            }

            var game = this.PluginControl.GetPlugin<IGamePlugin>(selectedGame.First);
            var operationId = game.Value.GetGameInfo().OperationId;
            if (operationId != null && this.AccountData.ContainsKey(operationId))
            {
                foreach (var account in this.AccountData[operationId])
                {
                    // AccountData is a struct, so this is a copy and the operation's stored entry
                    // keeps its own PluginId.
                    var newAccount = account;
                    newAccount.PluginId = selectedGame.First;
                    // Contains uses Equals, which compares only UserName and PluginId, so an
                    // operation account is skipped when the game already holds that user name,
                    // even disabled or with another password.
                    if (account.IsEnable && (!this.AccountData[selectedGame.First].Contains(newAccount)))
                    {
                        accounts.Add(newAccount);
                    }
                }
            }
            accounts.Sort();

            foreach (var account in accounts)
            {
                this.cmbAccount.Items.Add(account);
            }
            if (this.cmbAccount.Items.Count > 0)
            {
                this.cmbAccount.SelectedIndex = 0;
            }
        }

        private void GameStartSelected()
        {
            // There is nothing to start when the selected game has no enabled accounts.
            if (this.cmbAccount.Items.Count == 0)
            {
                return;
            }

            var account = (AccountData)this.cmbAccount.SelectedItem;
            GameStart(account);
        }

        /// <summary>
        /// Starts the plugin for the account with a new hidden WebBrowserEx. Only the credentials
        /// pass through the explicit Account conversion, together with callbacks for logging and
        /// plugin lookup. Debug mode instead shows the browser in place of every other control at
        /// 1024 by 768.
        /// </summary>
        private void GameStart(AccountData account, bool isDebugMode = false)
        {
            var plugin = this.PluginControl.GetPlugin(account.PluginId);
            if (plugin == null)
            {
                MessageBox.Show("プラグインが見つかりません。");
                return;
            }
            var webBrowser = new Browser.WebBrowserEx();
            webBrowser.Visible = false;

            PluginStartInfo pluginStartInfo = new PluginStartInfo();
            pluginStartInfo.Account = (Account)account;
            pluginStartInfo.Browser = webBrowser;
            pluginStartInfo.GetPlugin = new GetPlugin(GetPlugin);
            pluginStartInfo.StartCallback = new StartCallback(StartCallback);

            if (isDebugMode)
            {
                webBrowser.Visible = true;
                this.Controls.Clear();
                pluginStartInfo.Browser.Width = 1024;
                pluginStartInfo.Browser.Height = 768;
                this.Width = 1024;
                this.Height = 768;
            }
            this.Controls.Add(webBrowser);

            // A start still inside its timeout is torn down first, so at most one starter and
            // browser are held.
            if (this.Timer.Enabled)
            {
                this.PluginTimeout();
            }
            this.Browser = webBrowser;
            this.Timer.Start();
            this.PluginStarter = new PluginStarter(plugin.Value, pluginStartInfo);
        }

        /// <summary>
        /// Starts in debug mode only when the PluginDebug flag is set and plugin id, user name and
        /// password are all given; the account is built from those values, not from saved data.
        /// </summary>
        private void PluginDebug()
        {
            var commandLine = CommandLineOption.GetInstance();
            if (!commandLine.PluginDebug)
            {
                return;
            }
            if (commandLine.PluginId == null || commandLine.UserName == null || commandLine.Password == null)
            {
                return;
            }

            var account = new AccountData();
            account.PluginId = commandLine.PluginId;
            account.UserName = commandLine.UserName;
            account.Password = commandLine.Password;

            this.GameStart(account, true);
        }

        /// <summary>
        /// Callback handed to the plugin; appends a line made of the status label, " : " and the
        /// message.
        /// </summary>
        private void StartCallback(CallbackStatus status, string message)
        {
            this.AddLog(this.CallbackStatusToString(status) + " : " + message + "\r\n");
        }

        /// <summary>
        /// Delegate handed to the plugin so it can look up other plugins by id; it returns null
        /// when the id is not loaded.
        /// </summary>
        private IPlugin GetPlugin(string pluginId)
        {
            var plugin = this.PluginControl.GetPlugin(pluginId);
            return plugin == null ? null : plugin.Value;
        }

        private void AddLog(string message)
        {
            this.txtLog.AppendText(message);
        }

        private string CallbackStatusToString(OGSNET.Plugin.CallbackStatus status)
        {
            switch (status)
            {
                case OGSNET.Plugin.CallbackStatus.Message:
                case OGSNET.Plugin.CallbackStatus.GameMessage:
                case OGSNET.Plugin.CallbackStatus.Notice:
                case OGSNET.Plugin.CallbackStatus.Progress:
                    return "メッセージ";
                case OGSNET.Plugin.CallbackStatus.Warning:
                    return "警告";
                case OGSNET.Plugin.CallbackStatus.Error:
                case OGSNET.Plugin.CallbackStatus.Failure:
                    return "エラー";
                default:
                    return "";
            }
        }

        private void AddEvent()
        {
            this.cmbGame.SelectedIndexChanged += new EventHandler(this.cmbGame_SelectedIndexChanged);
            this.cmbOperation.SelectedIndexChanged += new EventHandler(this.cmbOperation_SelectedIndexChanged);
        }

        /// <summary>
        /// Fresh delegates with the same target and method still remove the ones AddEvent attached,
        /// because delegate removal matches by equality.
        /// </summary>
        private void RemoveEvent()
        {
            this.cmbGame.SelectedIndexChanged -= new EventHandler(this.cmbGame_SelectedIndexChanged);
            this.cmbOperation.SelectedIndexChanged -= new EventHandler(this.cmbOperation_SelectedIndexChanged);
        }
        #endregion

        #region 操作イベント

        private void cmbOperation_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.ChangeOperation();
        }

        private void cmbGame_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.ChangeGame();
        }

        private void btnStart_Click(object sender, EventArgs e)
        {
            this.GameStartSelected();
        }

        private void btnSetting_Click(object sender, EventArgs e)
        {
            // After the dialog closes, accounts are saved whatever its result. Accounts, plugins
            // and lists are then rebuilt with handlers detached, so the programmatic selections do
            // not fire them.
            using (Form setting = new SettingForm(this.PluginControl, this.AccountDataControl))
            {
                setting.ShowDialog();
                this.AccountDataControl.Save();
                this.RemoveEvent();
                this.LoadAccountData();
                this.LoadPlugin();
                this.UpdateGameList();
                this.AddEvent();
            }
        }
        #endregion

        #region SystemMenu

        /// <summary>
        /// Command ids for the added system-menu items, matched against WParam in WndProc.
        /// </summary>
        private const int IDM_VERSION = 1000;
        private const int IDM_OFFICIAL_PAGE = 1001;

        private void AddSystemMenu()
        {
            var handle = Win32API.GetSystemMenu(this.Handle, false);
            int count = Win32API.GetMenuItemCount(handle);
            // Items go at the end of the existing system menu; count++ places each one after the
            // previous.
            Win32API.InsertMenu(handle, count++, Win32API.MF_BYPOSITION | Win32API.MF_SEPARATOR, 0, string.Empty);
            Win32API.InsertMenu(handle, count++, Win32API.MF_BYPOSITION | Win32API.MF_STRING, IDM_VERSION, "バージョン情報 (&V)");
            Win32API.InsertMenu(handle, count++, Win32API.MF_BYPOSITION | Win32API.MF_STRING, IDM_OFFICIAL_PAGE, "公式サイトを開く (&O)");
        }

        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case Win32API.WM_SYSCOMMAND:
                    switch ((int)m.WParam)
                    {
                        case IDM_VERSION:
                            MessageBox.Show(Application.ProductName + " v" + Application.ProductVersion, "バージョン情報", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            break;
                        case IDM_OFFICIAL_PAGE:
                            try
                            {
                                // A failure to open the page is ignored so the window keeps
                                // running.
                                System.Diagnostics.Process.Start(Properties.Resources.OfficialPageUrl);
                            }
                            catch (System.ComponentModel.Win32Exception)
                            {
                            }
                            break;
                    }
                    break;
            }

            // Every message, including the handled system commands, still goes to the base
            // handler, so standard system-menu commands keep working.
            base.WndProc(ref m);
        }
        #endregion

    }
}
