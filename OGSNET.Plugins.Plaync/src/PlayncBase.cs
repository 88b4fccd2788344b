/*
 * Shared base for the game plugins. It first calls the plugin with id "Plaync", passing
 * LoadTopPage as the continuation, then opens the start URL and evaluates the game's script in
 * that page. Subclasses set PluginInfo, GameInfo, GameStartScript and optionally GameStartUrl in
 * their constructors.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows.Forms;
using OGSNET.Plugin;

namespace OGSNET.Plugins.Plaync
{
    public class PlayncBase : GamePluginBase
    {
        private String GameStartUrl_;

        protected override void StartPlugin()
        {
            CallPlugin("Plaync", LoadTopPage);
        }

        void LoadTopPage()
        {
            Notice("ゲームのトップページを読み込んでいます。");
            Navigate(GameStartUrl, GameStart);
        }

        void GameStart()
        {
            Notice("ゲームを開始しています。");
            // EndPlugin follows immediately and does not wait for the script's effect.
            Document.InvokeScript("eval", new object[] { GameStartScript });
            EndPlugin("ゲームを開始します。");
        }

        protected string GameStartScript { get; set; }

        protected String GameStartUrl
        {
            // This falls back to the GameInfo page when no subclass sets a URL: Driftcity sets
            // one, AION does not.
            get { return GameStartUrl_ ?? GameInfo.Url.AbsoluteUri; }
            set { GameStartUrl_ = value; }
        }
    }
}
