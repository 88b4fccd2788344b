/*
 * Launches a game in two steps. StartPlugin first runs the plugin exported as "GameYarou"
 * (Operation) and passes LoadTopPage as the follow-up. LoadTopPage opens GameStartUrl, and once
 * that page loads, GameStart evaluates the page's fixed start call and ends the plugin.
 */
using OGSNET.Plugin;

namespace OGSNET.Plugins.GameYarou
{
    class GameYarouBase : GamePluginBase
    {
        protected override void StartPlugin()
        {
            CallPlugin("GameYarou", LoadTopPage);
        }

        private void LoadTopPage()
        {
            Notice(GameInfo.GameName + "のトップページを読み込んでいます。");
            Navigate(GameStartUrl, GameStart);
        }

        private void GameStart()
        {
            ClearAction();
            Document.InvokeScript("eval", new object[] { "GameStartControl.StartExecuteGame()" });
            EndPlugin(GameInfo.GameName + "のクライアントを起動します。");
        }

        /// <summary>
        /// Each subclass sets this in its constructor. It must be set before StartPlugin's chain
        /// reaches LoadTopPage.
        /// </summary>
        protected string GameStartUrl { get; set; }
    }
}
