/*
 * Registers, through MEF, a game plugin under the id "Plaync.AION" as both IPlugin and
 * IGamePlugin. It reuses PlayncBase for login and launching and supplies only its metadata and
 * start script.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows.Forms;
using OGSNET.Plugin;

namespace OGSNET.Plugins.Plaync
{
    [Export(typeof(IPlugin))]
    [ExportMetadata("PluginId", "Plaync.AION")]
    [Export(typeof(IGamePlugin))]
    public class AION : PlayncBase
    {
        public AION()
        {
            PluginInfo = new PluginInfo(
                new OGSNET.Plugin.Version(1, 0, 0, 0),
                "The Tower of AION (plaync) 起動プラグイン",
                "kaede",
                "The Tower of AION (plaync) を起動するためのプラグインです。");

            GameInfo = new GameInfo(
                "plaync",
                "Plaync",
                "The Tower of AION",
                "http://aion.plaync.jp/");

            // No GameStartUrl is set, so PlayncBase opens the GameInfo URL and evaluates this
            // script there.
            GameStartScript = "FlashStartButton(\"27\")";
        }
    }
}
