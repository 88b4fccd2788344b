using System;
using System.Linq;
using System.Windows.Forms;
using CommandLine;
using CommandLine.Text;

namespace OGSNET
{
    static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Parser.Default.ParseArguments(args, CommandLineOption.GetInstance());
            Application.Run(new MainForm());
        }
    }

    /// <summary>
    /// Class to hold the configuration from the command line options
    /// </summary>
    public class CommandLineOption
    {
        private static CommandLineOption Instance = null;

        /// <summary>
        /// No short name, so this switch is given only in its long form.
        /// </summary>
        [Option("PluginDebug")]
        public bool PluginDebug { get; set; }

        [Option('i', "PluginId")]
        public string PluginId { get; set; }

        [Option('u', "UserName")]
        public string UserName { get; set; }

        [Option('p', "Password")]
        public string Password { get; set; }
        /// <summary>
        /// Private so GetInstance is the only way to get an object, keeping one shared copy for the
        /// whole program.
        /// </summary>
        private CommandLineOption(){}
        /// <summary>
        /// Returns instance of CommandLineOption, singleton object.
        /// </summary>
        /// <returns>Singleton instance of CommandLineOption</returns>
        public static CommandLineOption GetInstance()
        {
            if (Instance == null)
            {
                Instance = new CommandLineOption();
            }

            return Instance;
        }
    }
}
