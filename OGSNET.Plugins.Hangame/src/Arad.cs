/*
 * Launches the game as a chain of steps. StartPlugin first calls the "Hangame" plugin.
 * GameStartPage and GameStart then each report progress and navigate to a page, passing the next
 * step as the callback. Finish reports success.
 */
using System.ComponentModel.Composition;
using OGSNET.Plugin;

namespace OGSNET.Plugins.Hangame {
    [ExportMetadata("PluginId", "Hangame.Arad"), Export(typeof(IGamePlugin)), Export(typeof(IPlugin))]
    public class Arad : GamePluginBase {
        public Arad() {
            PluginInfo = new PluginInfo(new Version(1, 0, 0, 0), "アラド戦記 (ハンゲーム) 起動プラグイン", "kestrel", "アラド戦記 (ハンゲーム) の起動に使用されます。");
            GameInfo = new GameInfo("ハンゲーム", "Hangame", "アラド戦記", "http://arad.hangame.co.jp/");
        }

        protected override void StartPlugin() {
            // GameStartPage is handed over as the step to run after the "Hangame" plugin is
            // called.
            CallPlugin("Hangame", GameStartPage);
        }

        private void GameStartPage() {
            StartCallback(CallbackStatus.Progress, "ゲーム開始ページへ移動しています。");
            Navigate("http://arad.hangame.co.jp/externalStartGame.nhn", GameStart, "http://www.arad.jp/channeling/nhn/game_start.asp");
        }

        private void GameStart() {
            StartCallback(CallbackStatus.Progress, "ゲームを開始しています。");
            Navigate("http://www.arad.jp/channeling/launcher/game/game_start.asp", Finish, "http://www.arad.jp/module/common/_blank.asp");
        }

        private void Finish() {
            StartCallback(CallbackStatus.Success, "アラド戦記の起動に成功しました。");
        }
    }
}
