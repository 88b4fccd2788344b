/*
 * Sets up MgameBase for OPERATION 7 under plugin id Mgame.Operation7; the GameInfo URL is loaded
 * after the Mgame operation plugin is called, and LaunchOP7 is then invoked as a page script.
 */
using System;
using System.ComponentModel.Composition;
using OGSNET.Plugin;

namespace OGSNET.Plugins.Mgame
{
    [Export(typeof(IGamePlugin))]
    [Export(typeof(IPlugin))]
    [ExportMetadata("PluginId", "Mgame.Operation7")]
    public class Operation7 : MgameBase
    {
        public Operation7()
            : base()
        {
            PluginInfo = new PluginInfo(new OGSNET.Plugin.Version(1, 0, 0, 0), "OPERATION 7 (エムゲーム) 起動プラグイン", "plugin-author", "OPERATION 7 (エムゲーム) を起動するプラグインです。");
            GameInfo = new GameInfo("エムゲーム", "Mgame", "OPERATION 7", "http://op7.mgame.jp/");
            GameStartFunction = "LaunchOP7";
        }
    }
}
