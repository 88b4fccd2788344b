/*
 * Starts the game named in GameInfo. After the GameOn login plugin runs, it opens the member page
 * and clicks the image inside the first div whose class is gamestart. An error is reported if
 * either the div or the image is missing.
 */
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows.Forms;
using OGSNET.Plugin;

namespace OGSNET.Plugins.GameOn
{
    [Export(typeof(IGamePlugin))]
    [Export(typeof(IPlugin))]
    [ExportMetadata("PluginId", "GameOn.Tenjouhi")]
    public class Tenjouhi : GamePluginBase
    {
        public Tenjouhi()
        {
            PluginInfo = new OGSNET.Plugin.PluginInfo("1", "新・天上碑 (GameOn) プラグイン ",
                "sample-author", "新・天上碑 (GameOn) を起動するプラグインです。");
            GameInfo = new GameInfo("ゲームオン", "GameOn", "新・天上碑",
                "http://tenjouhi.gamechu.jp/member/");
        }

        protected override void StartPlugin()
        {
            CallPlugin("GameOn", LoadGameStartPage);
        }

        void LoadGameStartPage()
        {
            Notice("ゲーム開始ページに接続しています。");
            Navigate(GameInfo.Url, GameStart);
        }

        void GameStart()
        {
            Notice("ゲームを開始しています。");
            var hes = Document.GetElementsByTagName("div").Cast<HtmlElement>();
            // className is the attribute name the WebBrowser DOM uses for the HTML class
            // attribute. The comparison is exact, so a div with several classes does not match.
            var ges = hes.Where(A => A.GetAttribute("className") == "gamestart");
            if (!ges.Any())
            {
                Error("ゲーム開始パラメーターが取得できませんでした。");
                return;
            }
            var he = ges.First().GetElementsByTagName("img");
            if (he.Count==0)
            {
                Error("ゲーム開始パラメーターが取得できませんでした。");
                return;
            }
            // Only the first image in the first matching div is clicked.
            he[0].InvokeMember("click");
        }
    }
}
