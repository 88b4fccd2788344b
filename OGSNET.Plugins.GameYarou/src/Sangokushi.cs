/*
 * Declares one game on the single-step GameYarouBase flow. Its start page is a main page under the
 * game's portal rather than the portal's top page.
 */
using System;
using System.ComponentModel.Composition;
using OGSNET.Plugin;

namespace OGSNET.Plugins.GameYarou
{
    [Export(typeof(IPlugin))]
    [Export(typeof(IGamePlugin))]
    [ExportMetadata("PluginId", "GameYarou.Sangokushi")]
    class Sangokushi : GameYarouBase
    {
        public Sangokushi()
        {
            // The namespace is written out because System is also imported, and an unqualified
            // Version would be ambiguous.
            PluginInfo = new PluginInfo(new OGSNET.Plugin.Version(1, 0, 0, 0), "三国志豪傑伝 (ゲームヤロウ) 起動プラグイン", "hinoki", "三国志豪傑伝 (ゲームヤロウ) の起動プラグインです。");
            GameInfo = new GameInfo("ゲームヤロウ", "GameYarou", "三国志豪傑伝", "http://sangokushi-hero.gameyarou.jp/");

            GameStartUrl = "http://sangokushi-hero.gameyarou.jp/main/index.asp";
        }
    }
}
