/*
 * Registers, through MEF, a game plugin under the id "Plaync.Lineage" that inherits the PlayncBase
 * login and launch flow and supplies only its metadata and start script.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows.Forms;
using OGSNET.Plugin;

namespace OGSNET.Plugins.Plaync
{
    [Export(typeof(IPlugin))]
    [ExportMetadata("PluginId", "Plaync.Lineage")]
    [Export(typeof(IGamePlugin))]
    public class Lineage : PlayncBase
    {
        public Lineage()
        {
            PluginInfo = new PluginInfo(
                new OGSNET.Plugin.Version(1, 0, 0, 0),
                "リネージュ (plaync) 起動プラグイン",
                "kaede",
                "リネージュ (plaync) を起動するためのプラグインです。");

            GameInfo = new GameInfo(
                "plaync",
                "Plaync",
                "リネージュ",
                "http://lineage.plaync.jp/");

            // With no GameStartUrl set, this script is evaluated on the GameInfo page.
            GameStartScript = "launcherStart()";
        }
    }
}
