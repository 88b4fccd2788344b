/*
 * Configures the channeling launch flow for one game. The constructor fills in the metadata, the
 * login and post-login pages, the start page and the launch function that GameYarouChannelingBase
 * evaluates.
 */
using System.ComponentModel.Composition;
using OGSNET.Plugin;

namespace OGSNET.Plugins.GameYarou
{
    [Export(typeof(IGamePlugin))]
    [Export(typeof(IPlugin))]
    [ExportMetadata("PluginId", "GameYarou.Dekaron")]
    class Dekaron : GameYarouChannelingBase
    {
        public Dekaron()
        {
            PluginInfo = new PluginInfo("1.1", "デカロン (ゲームヤロウ) 起動プラグイン", "hinoki", "デカロン (ゲームヤロウ) の起動プラグインです。");
            GameInfo = new GameInfo("ゲームヤロウ", "GameYarou", "デカロン", "http://dekaron.gameyarou.jp/");
            LoginUrl = "http://dekaron.nexon.co.jp/channel/login.aspx";
            LoginAfterUrl = "http://dekaron.gameyarou.jp/";

            GameStartUrl = "http://dekaron.nexon.co.jp/channel/top.aspx";
            // This is passed to eval inside the page loaded from GameStartUrl, so the function
            // must be defined on that page.
            GameStartScript = " LaunchGame_dekaron()";
        }
    }
}
