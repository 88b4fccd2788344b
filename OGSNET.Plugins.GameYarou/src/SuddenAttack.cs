/*
 * Configures the channeling flow for one game. Login happens on a separate login domain, then the
 * start page on that domain is loaded and the launch function below is evaluated there.
 */
using System.ComponentModel.Composition;
using OGSNET.Plugin;

namespace OGSNET.Plugins.GameYarou
{
    [Export(typeof(IGamePlugin))]
    [Export(typeof(IPlugin))]
    [ExportMetadata("PluginId", "GameYarou.SuddenAttack")]
    class SuddenAttack : GameYarouChannelingBase
    {
        public SuddenAttack()
        {
            PluginInfo = new PluginInfo("1.1", "サドンアタック (ゲームヤロウ) 起動プラグイン", "hinoki", "サドンアタック (ゲームヤロウ) の起動プラグインです。");
            GameInfo = new GameInfo("ゲームヤロウ", "GameYarou", "サドンアタック", "http://suddenattack.gameyarou.jp/");
            // The login page and GameStartUrl share one domain, while LoginAfterUrl points back to
            // the game's portal page.
            LoginUrl = "http://sa.nexon.co.jp/channel/login.aspx";
            LoginAfterUrl = "http://suddenattack.gameyarou.jp/";

            GameStartUrl = "http://sa.nexon.co.jp/channel/top.aspx";
            GameStartScript = "LaunchGame_suddenattack()";
        }
    }
}
