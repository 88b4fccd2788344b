using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace OGSNET.Tests
{
    /// <summary>
    /// Starts plugins as a user does (accounts saved, 開始 in the main window) against the sites
    /// server that test.sh starts, and reads what the server logged.
    /// </summary>
    public static class Sites
    {
        public static string LogFile { get { return Environment.GetEnvironmentVariable("OGSNET_SITES_LOG"); } }

        /// <summary>The main window of the last Start.</summary>
        public static MainForm Main { get; private set; }

        /// <summary>The plugin's browser in the main window of the last Start.</summary>
        public static WebBrowser Browser
        {
            get { return (WebBrowser)typeof(MainForm).GetField("Browser", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Main); }
        }

        /// <summary>The server's log lines since the last Reset.</summary>
        public static string[] Log { get; private set; }

        /// <summary>Ends every session on the server, so that no user is logged in.</summary>
        public static void Reset()
        {
            Assert.Equal("webkit", Environment.GetEnvironmentVariable("MONO_BROWSER_ENGINE"));
            new WebClient().DownloadString(Environment.GetEnvironmentVariable("OGSNET_SITES") + "__reset");
            File.WriteAllText(LogFile, "");
        }

        /// <summary>
        /// Saves the accounts, opens the main window, picks the game and the user, presses 開始 and
        /// waits until the log box or the server's log shows the text. The log box is returned.
        /// </summary>
        public static string Start(string gameId, string userName, string until, params AccountData[] accounts)
        {
            var sid = (string)typeof(MainForm).Assembly.GetType("OGSNET.AccountUtility").GetMethod("GetCurrentUserSid").Invoke(null, null);
            var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "OGSNET");
            Directory.CreateDirectory(folder);
            var storage = new AccountDataControl(Path.Combine(folder, "Account.dat"), sid);
            storage.Accounts.AddRange(accounts);
            storage.Save();

            var main = Main = new MainForm();
            main.Show();
            var games = Ui.Find<ComboBox>(main, "cmbGame");
            var operations = Ui.Find<ComboBox>(main, "cmbOperation");
            for (int i = 0; i < operations.Items.Count && !games.Items.Cast<StringPair>().Any(g => g.First == gameId); i++)
                operations.SelectedIndex = i;
            games.SelectedItem = games.Items.Cast<StringPair>().Single(g => g.First == gameId);
            var users = Ui.Find<ComboBox>(main, "cmbAccount");
            users.SelectedItem = users.Items.Cast<AccountData>().Single(a => a.UserName == userName);
            Ui.Find<Button>(main, "btnStart").PerformClick();

            var log = Ui.Find<TextBox>(main, "txtLog");
            bool done = Ui.WaitFor(() => log.Text.Contains(until) || File.ReadAllText(LogFile).Contains(until));
            Ui.WaitFor(() => false, 500);
            Log = File.ReadAllLines(LogFile);
            Assert.True(done, "no 「" + until + "」 in the log box or the server's log:\n" + log.Text);
            return log.Text;
        }

        /// <summary>An operator's account, and games put on the list, which are offered that account.</summary>
        public static AccountData[] Operator(string operatorId, string userName, string password, params string[] games)
        {
            return games.Select(g => new AccountData(g)).Concat(new[] { new AccountData(operatorId, userName, password) }).ToArray();
        }

        /// <summary>Runs a plugin as --PluginDebug does, and waits until the log box shows the text.</summary>
        public static string Debug(string pluginId, string userName, string password, string until)
        {
            var option = CommandLineOption.GetInstance();
            option.PluginDebug = true;
            option.PluginId = pluginId;
            option.UserName = userName;
            option.Password = password;
            var main = new MainForm();
            main.Show();
            var log = (TextBox)typeof(MainForm).GetField("txtLog", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main);
            bool done = Ui.WaitFor(() => log.Text.Contains(until));
            Assert.Equal(new System.Drawing.Size(1024, 768), main.Controls.Cast<Control>().Single().Size);
            Log = File.ReadAllLines(LogFile);
            Assert.True(done, "no 「" + until + "」 in the log box:\n" + log.Text);
            return log.Text;
        }
    }
}
