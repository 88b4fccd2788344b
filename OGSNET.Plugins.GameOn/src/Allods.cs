/*
 * Configures the flashvars-based launch for ALLODS ONLINE: the constructor sets the plugin and
 * game info, and names the flash element and flashvars key that the base class reads.
 */
using System.ComponentModel.Composition;
using OGSNET.Plugin;
using System.Windows.Forms;

namespace OGSNET.Plugins.GameOn
{
    [Export(typeof(IGamePlugin))]
    [Export(typeof(IPlugin))]
    [ExportMetadata("PluginId", "GameOn.Allods")]
    public class Allods : GameOnFlashvarsBase
    {
        public Allods()
        {
            PluginInfo = new PluginInfo("1", "ALLODS ONLINE (GameOn) プラグイン ",
                "sample-author", "ALLODS ONLINE (GameOn) を起動するプラグインです。");
            GameInfo = new GameInfo("ゲームオン", "GameOn", "ALLODS ONLINE",
                "http://allods.gamechu.jp/");
            FlashId = "flash_navi";
            FlashvarsName = "naviURL3";
        }
    }
}
