/*
 * Launches the game in a shorter chain. StartPlugin calls the "Hangame" plugin with GameStart as
 * the next step. GameStart reports progress, navigates to the start page and hands on Finish,
 * which reports success.
 */
using System.ComponentModel.Composition;
using OGSNET.Plugin;

namespace OGSNET.Plugins.Hangame {
    [Export(typeof(IPlugin)), ExportMetadata("PluginId", "Hangame.Elsword"), Export(typeof(IGamePlugin))]
    public class Elsword : GamePluginBase {
        public Elsword() {
            PluginInfo = new PluginInfo(new Version(1, 0, 0, 0), "エルソード 起動プラグイン", "kestrel", "エルソードの起動に使用されます。");
            GameInfo = new GameInfo("ハンゲーム", "Hangame", "エルソード", "http://elsword.hangame.co.jp/");
        }

        protected override void StartPlugin() {
            CallPlugin("Hangame", GameStart);
        }

        private void GameStart() {
            StartCallback(CallbackStatus.Progress, "ゲームを開始しています。");
            // This Navigate call passes only two arguments, with no third URL.
            Navigate("http://elsword.hangame.co.jp/gamestart.nhn", Finish);
        }

        private void Finish() {
            StartCallback(CallbackStatus.Success, "ゲームの起動に成功しました。");
        }
    }
}
