/*
 * Configures the channeling flow for one game. The base class logs in on the login page, loads the
 * start page on the same domain and then evaluates the launch function set here.
 */
using System.ComponentModel.Composition;
using OGSNET.Plugin;

namespace OGSNET.Plugins.GameYarou
{
    [Export(typeof(IPlugin))]
    [Export(typeof(IGamePlugin))]
    [ExportMetadata("PluginId", "GameYarou.Tekki")]
    class Tekki : GameYarouChannelingBase
    {
        public Tekki()
        {
            PluginInfo = new PluginInfo("1.1", "鉄鬼 (ゲームヤロウ) 起動プラグイン", "hinoki", "鉄鬼 (ゲームヤロウ) の起動プラグインです。");
            GameInfo = new GameInfo("ゲームヤロウ", "GameYarou", "鉄鬼", "http://tekki.gameyarou.jp/");
            // LoginAfterUrl repeats the portal address given in GameInfo and is handed to Navigate
            // together with the login page.
            LoginUrl = "http://tekki.nexon.co.jp/channel/login.aspx";
            LoginAfterUrl = "http://tekki.gameyarou.jp/";

            GameStartUrl = "http://tekki.nexon.co.jp/channel/top.aspx";
            GameStartScript = "LaunchGame_tekki()";
        }
    }
}
