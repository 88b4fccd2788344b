/*
 * Launch flow for games whose start page sits on a separate login domain. After the "GameYarou"
 * operation plugin runs, LoadLoginPage opens LoginUrl and hands LoginAfterUrl to Navigate
 * alongside its callback. LoadTopPage then opens GameStartUrl, and GameStart evaluates
 * GameStartScript there before ending the plugin.
 */
using OGSNET.Plugin;

namespace OGSNET.Plugins.GameYarou
{
    class GameYarouChannelingBase : GamePluginBase
    {
        protected override void StartPlugin()
        {
            CallPlugin("GameYarou", LoadLoginPage);
        }

        private void LoadLoginPage()
        {
            Notice("ログインページを読み込んでいます。");
            Navigate(LoginUrl, LoadTopPage, LoginAfterUrl);
        }

        private void LoadTopPage()
        {
            ClearAction();
            Notice(GameInfo.GameName + "のトップページを読み込んでいます。");
            Navigate(GameStartUrl, GameStart);
        }

        private void GameStart()
        {
            ClearAction();
            Document.InvokeScript("eval", new object[] { GameStartScript });
            EndPlugin(GameInfo.GameName + "のクライアントを起動します。");
        }

        /// <summary>
        /// Subclass constructors set all four properties. They are read only as the StartPlugin
        /// chain runs, so they must be set beforehand.
        /// </summary>
        protected string GameStartUrl { get; set; }
        protected string LoginUrl { get; set; }
        protected string LoginAfterUrl { get; set; }
        protected string GameStartScript { get; set; }
    }
}
