/*
 * Registers, through MEF, a game plugin under the id "Plaync.Janryumon" that inherits the
 * PlayncBase login and launch flow and supplies only its metadata and start script.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows.Forms;
using OGSNET.Plugin;

namespace OGSNET.Plugins.Plaync
{
    [Export(typeof(IPlugin))]
    [ExportMetadata("PluginId", "Plaync.Janryumon")]
    [Export(typeof(IGamePlugin))]
    public class Janryumon : PlayncBase
    {
        public Janryumon()
        {
            PluginInfo = new PluginInfo(
                new OGSNET.Plugin.Version(1, 0, 0, 0),
                "雀龍門 (plaync) 起動プラグイン",
                "kaede",
                "雀龍門 (plaync) を起動するためのプラグインです。");

            GameInfo = new GameInfo(
                "plaync",
                "Plaync",
                "雀龍門",
                "http://janryumon.plaync.jp/");

            // With no GameStartUrl set, this script is evaluated on the GameInfo page.
            GameStartScript = "launcherStart()";
        }
    }
}
