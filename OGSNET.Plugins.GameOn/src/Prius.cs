/*
 * Starts PRIUS ONLINE. After the GameOn login plugin runs, it loads the member page from the game
 * info and invokes that page's ajaxReq script.
 */
using System.ComponentModel.Composition;
using System.Windows.Forms;
using OGSNET.Plugin;

namespace OGSNET.Plugins.GameOn
{
    [ExportMetadata("PluginId", "GameOn.Prius")]
    [Export(typeof(IPlugin))]
    [Export(typeof(IGamePlugin))]
    public class Prius : GamePluginBase
    {
        public Prius()
        {
            PluginInfo = new OGSNET.Plugin.PluginInfo("1", "PRIUS ONLINE (GameOn) プラグイン ",
                "sample-author", "PRIUS ONLINE (GameOn) を起動するプラグインです。");
            GameInfo = new GameInfo("ゲームオン", "GameOn", "PRIUS ONLINE",
                "https://secure.priusonline.jp/member/");
        }

        protected override void StartPlugin()
        {
            CallPlugin("GameOn", LoadGameStartPage);
        }

        void LoadGameStartPage()
        {
            Notice("ゲーム開始ページへ接続しています。");
            Navigate(GameInfo.Url, GameStart);
        }

        void GameStart()
        {
            // EndPlugin is called before the script, so the completion notice is issued first and
            // ajaxReq runs afterwards.
            EndPlugin("ゲームを開始しています。");
            Document.InvokeScript("ajaxReq");
        }
    }
}
