/*
 * Logs in to the GameOn portal. It loads the relogin page, fills the account and password inputs
 * of the fo_login form, and runs the page's fo_finish script. The plugin ends once navigation
 * reaches the otkinfo page. The game plugins here call it by its GameOn id before their own steps.
 */
using System.ComponentModel.Composition;
using System.Linq;
using OGSNET.Plugin;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace OGSNET.Plugins.GameOn
{
    [Export(typeof(IOperationPlugin))]
    [Export(typeof(IPlugin))]
    [ExportMetadata("PluginId", "GameOn")]
    public class Operation : OperationPluginBase
    {
        public Operation()
        {
            PluginInfo = new PluginInfo("1.0.1.0", "ゲームオン運営プラグイン", "sample-author", "ゲームオンが運営しているゲームの開始に使用されます。");
            OperationInfo = new OperationInfo("ゲームオン", "http://www.gamechu.jp/");
        }

        protected override void StartPlugin()
        {
            LoadLoginPage();
        }

        void LoadLoginPage()
        {
            Notice("ゲームチューのログインページを読み込んでいます。");
            Navigate("http://www.gamechu.jp/top/relogin", Login);
        }

        void Login()
        {
            ClearAction();
            Notice("ゲームチューへログインしています。");
            var df_hes = Document.All.GetElementsByName("fo_login");
            // Uses the first element named fo_login. Its inputs are matched by name, and any other
            // inputs are left untouched.
            var hes = df_hes[0].GetElementsByTagName("input").Cast<HtmlElement>();
            foreach (var he in hes)
            {
                if (he.Name == "accountid")
                {
                    he.SetAttribute("value", UserName);
                }
                else if (he.Name == "passwd")
                {
                    he.SetAttribute("value", Password);
                }
            }
            // Registered before the script call, so the navigation the script triggers is already
            // watched. The pattern matches URLs that start with the otkinfo path.
            AddAction(new Regex(@"^http://www.gamechu.jp/immortal/login/otkinfo"), EndLogin);
            Document.InvokeScript("fo_finish", new object[] { false });
        }

        void EndLogin()
        {
            EndPlugin("ゲームチューへのログインに成功しました。");           
        }
    }
}
