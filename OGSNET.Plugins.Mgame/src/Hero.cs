/*
 * Exported through MEF as a game plugin with id Mgame.Hero, this class only fills in plugin and
 * game details; MgameBase loads the game's top page and invokes its LaunchHero script.
 */
using System;
using System.ComponentModel.Composition;
using OGSNET.Plugin;

namespace OGSNET.Plugins.Mgame
{
    [Export(typeof(IGamePlugin))]
    [Export(typeof(IPlugin))]
    [ExportMetadata("PluginId", "Mgame.Hero")]
    public class Hero : MgameBase
    {
        public Hero()
            : base()
        {
            PluginInfo = new PluginInfo(new OGSNET.Plugin.Version(1, 0, 0, 0), "英雄 (エムゲーム) 起動プラグイン", "plugin-author", "英雄 (エムゲーム) を起動するプラグインです。");
            GameInfo = new GameInfo("エムゲーム", "Mgame", "英雄", "http://hero.mgame.jp/");
            GameStartFunction = "LaunchHero";
        }
    }
}
