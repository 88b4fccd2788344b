/*
 * Declares the contract between the host and its plugins. A plugin is started with a
 * PluginStartInfo that holds the account, the shared WebBrowser, a GetPlugin lookup by id and a
 * StartCallback. It reports progress and outcome through that callback as CallbackStatus values.
 * It describes itself through PluginInfo, and operation and game plugins add OperationInfo or
 * GameInfo.
 */
using System.Windows.Forms;

namespace OGSNET.Plugin
{
    /// <summary>
    /// プラグインのインターフェース
    /// </summary>
    public interface IPlugin
    {
        void Start(PluginStartInfo pluginStartInfo);

        PluginInfo GetPluginInfo();
    }

    /// <summary>
    /// 運営プラグインのインターフェース
    /// </summary>
    public interface IOperationPlugin : IPlugin
    {
        OperationInfo GetOperationInfo();
    }

    /// <summary>
    /// ゲームプラグインのインターフェース
    /// </summary>
    public interface IGamePlugin : IPlugin
    {
        GameInfo GetGameInfo();
    }

    /// <summary>
    /// MEF のメタデータ (ExportMetadata("PluginId", ...))
    /// </summary>
    public interface IPluginMetaData
    {
        /// <summary>
        /// MEF fills this from the value given to ExportMetadata("PluginId", ...) on a plugin
        /// class, for example "Hangame".
        /// </summary>
        string PluginId { get; }
    }

    /// <summary>
    /// プラグインIDからプラグインを取得する
    /// </summary>
    public delegate IPlugin GetPlugin(string pluginId);

    /// <summary>
    /// プラグインから本体への通知
    /// </summary>
    public delegate void StartCallback(CallbackStatus status, string message);

    /// <summary>
    /// 通知の種類
    /// </summary>
    public enum CallbackStatus
    {
        Message,
        GameMessage,
        Notice,
        Warning,
        Error,
        End,
        Progress,
        Success,
        Failure
    }

    /// <summary>
    /// プラグイン起動情報
    /// </summary>
    public struct PluginStartInfo
    {
        public Account Account;
        public WebBrowser Browser;
        public GetPlugin GetPlugin;
        public StartCallback StartCallback;
    }
}
