/*
 * Exports the Lunatia launcher as Mgame.Lunatia; the constructor sets the values MgameBase reads
 * later, GameInfo for the page to load and GameStartFunction, LaunchLunatia, for the script to
 * run.
 */
using System;
using System.ComponentModel.Composition;
using OGSNET.Plugin;

namespace OGSNET.Plugins.Mgame
{
    [Export(typeof(IGamePlugin))]
    [Export(typeof(IPlugin))]
    [ExportMetadata("PluginId", "Mgame.Lunatia")]
    public class Lunatia : MgameBase
    {
        public Lunatia()
            : base()
        {
            PluginInfo = new PluginInfo(new OGSNET.Plugin.Version(1, 0, 0, 0), "ルナティア (エムゲーム) 起動プラグイン", "plugin-author", "ルナティア (エムゲーム) を起動するプラグインです。");
            GameInfo = new GameInfo("エムゲーム", "Mgame", "ルナティア", "http://lunatia.mgame.jp/");
            GameStartFunction = "LaunchLunatia";
        }
    }
}
