/*
 * Gives MgameBase what it needs to start Lapis Online: the plugin info, the game's top-page URL
 * and the script name LaunchLapis, all exported to MEF under the id Mgame.Lapis.
 */
using System;
using System.ComponentModel.Composition;
using OGSNET.Plugin;

namespace OGSNET.Plugins.Mgame
{
    [Export(typeof(IGamePlugin))]
    [Export(typeof(IPlugin))]
    [ExportMetadata("PluginId", "Mgame.Lapis")]
    public class Lapis : MgameBase
    {
        public Lapis()
            : base()
        {
            PluginInfo = new PluginInfo(new OGSNET.Plugin.Version(1, 0, 0, 0), "ラピスオンライン (エムゲーム) 起動プラグイン", "plugin-author", "ラピスオンライン (エムゲーム) を起動するプラグインです。");
            GameInfo = new GameInfo("エムゲーム", "Mgame", "ラピスオンライン", "http://lapis.mgame.jp/");
            GameStartFunction = "LaunchLapis";
        }
    }
}
