/*
 * Runs the launch sequence shared by the Mgame game plugins: StartPlugin calls the plugin with id
 * Mgame, which is Operation, passing LoadTopPage as callback, which navigates to GameInfo.Url and
 * then runs GameStart.
 */
using System;
using System.ComponentModel.Composition;
using OGSNET.Plugin;

namespace OGSNET.Plugins.Mgame
{
    public class MgameBase : GamePluginBase
    {
        protected override void StartPlugin()
        {
            CallPlugin("Mgame", LoadTopPage);
        }

        private void LoadTopPage()
        {
            Notice("トップページを読み込んでいます。");
            Navigate(GameInfo.Url, GameStart);
        }

        private void GameStart()
        {
            ClearAction();
            EndPlugin("ゲームを開始します。");
            Document.InvokeScript(GameStartFunction);
        }

        /// <summary>
        /// Set by each subclass constructor; GameStart invokes it by name on the loaded page.
        /// </summary>
        protected String GameStartFunction { get; set; }
    }
}
