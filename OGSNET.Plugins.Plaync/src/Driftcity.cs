/*
 * Registers, through MEF, a game plugin under the id "Plaync.Driftcity" on top of PlayncBase.
 * Unlike most sibling plugins, it launches from a separate start URL rather than from the GameInfo
 * page.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows.Forms;
using OGSNET.Plugin;

namespace OGSNET.Plugins.Plaync
{
    [Export(typeof(IPlugin))]
    [Export(typeof(IGamePlugin))]
    [ExportMetadata("PluginId", "Plaync.Driftcity")]
    public class Driftcity : PlayncBase
    {
        public Driftcity()
        {
            PluginInfo = new PluginInfo(
                new OGSNET.Plugin.Version(1, 0, 0, 0),
                "ドリフトシティ・ブースト (plaync) 起動プラグイン",
                "kaede",
                "ドリフトシティ・ブースト (plaync) を起動するためのプラグインです。");

            GameInfo = new GameInfo(
                "plaync",
                "Plaync",
                "ドリフトシティ・ブースト",
                "http://driftcity.plaync.jp/Main.aspx");
            // Setting this overrides the GameInfo fallback in PlayncBase, so the start script runs
            // on this page instead.
            GameStartUrl = "http://driftcity.arario.jp/goPage.action?pageName=goMainPower&carName=puma&refer=null&cpd=arario&s=2";
            GameStartScript = "startGame()";
        }
    }
}
