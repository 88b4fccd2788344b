/*
 * Starts a game by first running the GameOn login plugin, then loading a start page and reading a
 * launch URL out of a flash element's flashvars parameter. Subclasses set FlashId and
 * FlashvarsName. The start page is the game info URL unless GameStartUrl is set.
 */
using System.Linq;
using OGSNET.Plugin;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace OGSNET.Plugins.GameOn
{
    public class GameOnFlashvarsBase : GamePluginBase
    {
        /// <summary>
        /// Sealed, so subclasses change the flow only through the properties. Control passes to the
        /// plugin with id GameOn, and LoadGameStartPage is the next step.
        /// </summary>
        protected sealed override void StartPlugin()
        {
            CallPlugin("GameOn", LoadGameStartPage);
        }

        private void LoadGameStartPage()
        {
            Notice("ゲームを開始するページを読み込んでいます。");
            Navigate(GameStartUrl, GameStart);
        }

        private void GameStart()
        {
            var flash = Document.GetElementById(FlashId);
            if (flash == null)
            {
                Error("ゲーム開始パラメーターが見つかりませんでした。");
                return;
            }
            var hes = flash.GetElementsByTagName("param").Cast<HtmlElement>();
            var flashvars = hes.Where(A => A.Name == "flashvars").Select(A => A.GetAttribute("value"));
            var found = false;
            foreach (var value in flashvars)
            {
                // FlashvarsName is inserted as regex text. The group captures up to the next
                // ampersand, so naviURL3=abc&x=1 yields abc. Only the first matching value is
                // used.
                var r = new Regex(FlashvarsName + "=([^&]+)");
                var m = r.Match(value);
                if (m.Success)
                {
                    Navigate(m.Groups[1].Value);
                    found = true;
                    break;
                }
            }
            if (found)
            {
                Notice("ゲームの起動に成功しました。");
            }
            else
            {
                Notice("ゲーム開始に必要なパラメーターが見つかりません。");
            }
        }

        protected string FlashId { get; set; }
        protected string FlashvarsName { get; set; }
        private string GameStartUrl_;
        protected string GameStartUrl
        {
            get
            {
                // Falls back to the game's URL when no explicit start page was set.
                return GameStartUrl_ ?? GameInfo.Url.AbsoluteUri;
            }
            set
            {
                GameStartUrl_ = value;
            }
        }
    }
}
