/*
 * Declares the KNIGHT ONLINE Xross launcher, exported to MEF as both IGamePlugin and IPlugin under
 * Mgame.KnightOnline; MgameBase navigates to the game's URL, then calls the page script
 * LaunchKnight.
 */
using System;
using System.ComponentModel.Composition;
using OGSNET.Plugin;

namespace OGSNET.Plugins.Mgame
{
    [Export(typeof(IGamePlugin))]
    [Export(typeof(IPlugin))]
    [ExportMetadata("PluginId", "Mgame.KnightOnline")]
    public class KnightOnline : MgameBase
    {
        public KnightOnline()
            : base()
        {
            PluginInfo = new PluginInfo(new OGSNET.Plugin.Version(1, 0, 0, 0), "KNIGHT ONLINE Xross (エムゲーム) 起動プラグイン", "plugin-author", "KNIGHT ONLINE Xross (エムゲーム) を起動するプラグインです。");
            GameInfo = new GameInfo("エムゲーム", "Mgame", "KNIGHT ONLINE Xross", "http://knight.mgame.jp/member/");
            GameStartFunction = "LaunchKnight";
        }
    }
}
