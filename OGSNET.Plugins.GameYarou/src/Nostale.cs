/*
 * Declares one game on the single-step GameYarouBase flow. Its start page is the game's own portal
 * top page, where the base class evaluates its fixed start call.
 */
using System.ComponentModel.Composition;
using OGSNET.Plugin;

namespace OGSNET.Plugins.GameYarou
{
    [Export(typeof(IGamePlugin))]
    [Export(typeof(IPlugin))]
    [ExportMetadata("PluginId", "GameYarou.Nostale")]
    class Nostale : GameYarouBase
    {
        public Nostale()
        {
            PluginInfo = new PluginInfo(new Version(1, 0, 0, 0), "ノーステイル (ゲームヤロウ) 起動プラグイン", "hinoki", "ノーステイル (ゲームヤロウ) の起動プラグインです。");
            GameInfo = new GameInfo("ゲームヤロウ", "GameYarou", "ノーステイル", "http://nostale.gameyarou.jp/");

            GameStartUrl = "http://nostale.gameyarou.jp/";
        }
    }
}
