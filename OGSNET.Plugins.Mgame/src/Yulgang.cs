/*
 * Yulgang launcher, exported as Mgame.Yulgang, whose constructor sets its info, the top-page URL
 * and the script name LaunchYulgang; MgameBase uses the last two to load the page and start the
 * game.
 */
using OGSNET.Plugin;
using System;
using System.ComponentModel.Composition;

namespace OGSNET.Plugins.Mgame
{
    [Export(typeof(IGamePlugin))]
    [Export(typeof(IPlugin))]
    [ExportMetadata("PluginId", "Mgame.Yulgang")]
    public class Yulgang : MgameBase
    {
        public Yulgang()
            : base()
        {
            PluginInfo = new PluginInfo(new OGSNET.Plugin.Version(1, 0, 0, 0), "熱血江湖オンライン (エムゲーム) 起動プラグイン", "plugin-author", "熱血江湖オンライン (エムゲーム) を起動するプラグインです。");
            GameInfo = new GameInfo("エムゲーム", "Mgame", "熱血江湖オンライン", "http://nkonline.mgame.jp/");
            GameStartFunction = "LaunchYulgang";
        }
    }
}
