using System.Linq;
using OGSNET.Plugin;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace OGSNET.Plugins.GameOn
{
    public class GameOnFlashvarsBase : GamePluginBase
    {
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
            var fdvs = Document.GetElementById(FlashId);
            if (fdvs == null)
            {
                Error("ゲーム開始パラメーターが見つかりませんでした。");
                return;
            }
            var hes = fdvs.GetElementsByTagName("param").Cast<HtmlElement>();
            var flashvars = hes.Where(A => A.Name == "flashvars").Select(A => A.GetAttribute("value"));
            var flag = false;
            foreach (var ft in flashvars)
            {
                var r = new Regex(FlashvarsName + "=([^&]+)");
                var m = r.Match(ft);
                if (m.Success)
                {
                    Navigate(m.Groups[1].Value);
                    flag = true;
                    break;
                }
            }
            if (flag)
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
                return GameStartUrl_ ?? GameInfo.Url.AbsoluteUri;
            }
            set
            {
                GameStartUrl_ = value;
            }
        }
    }
}
