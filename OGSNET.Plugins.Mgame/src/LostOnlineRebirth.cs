/*
 * Configures MgameBase for LOST ONLINE REBIRTH and exports it under Mgame.LostOnlineRebirth; the
 * script invoked on its top page is LaunchLostOnline, so the function name does not follow the
 * class name.
 */
using System;
using System.ComponentModel.Composition;
using OGSNET.Plugin;

namespace OGSNET.Plugins.Mgame
{
    [Export(typeof(IGamePlugin))]
    [Export(typeof(IPlugin))]
    [ExportMetadata("PluginId", "Mgame.LostOnlineRebirth")]
    public class LostOnlineRebirth : MgameBase
    {
        public LostOnlineRebirth()
            : base()
        {
            PluginInfo = new PluginInfo(new OGSNET.Plugin.Version(1, 0, 0, 0), "LOST ONLINE REBIRTH (エムゲーム) 起動プラグイン", "plugin-author", "LOST ONLINE REBIRTH (エムゲーム) を起動するプラグインです。");
            GameInfo = new GameInfo("エムゲーム", "Mgame", "LOST ONLINE REBIRTH", "http://lostonline.mgame.jp/");
            GameStartFunction = "LaunchLostOnline";
        }
    }
}
