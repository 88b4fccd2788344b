/*
 * Onidama launcher exported as Mgame.Onidama: its constructor supplies the descriptions, the
 * top-page URL that MgameBase navigates to, and LaunchOnidama, the page function MgameBase invokes
 * once that page loads.
 */
using System;
using System.ComponentModel.Composition;
using OGSNET.Plugin;

namespace OGSNET.Plugins.Mgame
{
    [Export(typeof(IGamePlugin))]
    [Export(typeof(IPlugin))]
    [ExportMetadata("PluginId", "Mgame.Onidama")]
    public class Onidama : MgameBase
    {
        public Onidama()
            : base()
        {
            PluginInfo = new PluginInfo(new OGSNET.Plugin.Version(1, 0, 0, 0), "鬼魂 (エムゲーム) 起動プラグイン", "plugin-author", "鬼魂 (エムゲーム) を起動するプラグインです。");
            GameInfo = new GameInfo("エムゲーム", "Mgame", "鬼魂", "http://onidama.mgame.jp/");
            GameStartFunction = "LaunchOnidama";
        }
    }
}
