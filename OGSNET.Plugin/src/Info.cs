/*
 * Value classes passed between the host and its plugins; each property is set in a constructor and
 * has a private setter. Version keeps four numeric parts and can be built from numbers or from a
 * dotted string. PluginInfo wraps a Version. OperationInfo and GameInfo turn their url strings
 * into Uri values when they are constructed.
 */
using System;

namespace OGSNET.Plugin
{
    /// <summary>
    /// アカウント
    /// </summary>
    public class Account
    {
        public Account(string userName, string password)
        {
            this.UserName = userName;
            this.Password = password;
        }

        public string UserName { get; private set; }
        public string Password { get; private set; }
    }

    /// <summary>
    /// プラグインのバージョン ("1", "1.1", "1.0.1.0" のように省略した部分は 0)
    /// </summary>
    public class Version
    {
        /// <summary>
        /// Starts as four zeros, so any parts a dotted string leaves out stay 0; the int
        /// constructor replaces the whole array.
        /// </summary>
        private readonly int[] parts = new int[4];

        public Version(int major, int minor, int build, int revision)
        {
            this.parts = new int[] { major, minor, build, revision };
        }

        public Version(string version)
        {
            var items = version.Split('.');
            for (int i = 0; i < items.Length && i < this.parts.Length; i++)
            {
                this.parts[i] = int.Parse(items[i]);
            }
        }

        public override string ToString()
        {
            return string.Join(".", this.parts);
        }
    }

    /// <summary>
    /// プラグイン情報
    /// </summary>
    public class PluginInfo
    {
        public PluginInfo(Version version, string pluginName, string authorName, string comment)
        {
            this.Version = version;
            this.PluginName = pluginName;
            this.AuthorName = authorName;
            this.Comment = comment;
        }

        public PluginInfo(string version, string pluginName, string authorName, string comment)
            : this(new Version(version), pluginName, authorName, comment)
        {
        }

        public Version Version { get; private set; }
        public string PluginName { get; private set; }
        public string AuthorName { get; private set; }
        public string Comment { get; private set; }
    }

    /// <summary>
    /// 運営情報
    /// </summary>
    public class OperationInfo
    {
        public OperationInfo(string operationName, string url)
        {
            this.OperationName = operationName;
            // new Uri accepts only an absolute, well-formed url, so anything else throws
            // UriFormatException while the object is being constructed.
            this.Url = new Uri(url);
        }

        public string OperationName { get; private set; }
        public Uri Url { get; private set; }
    }

    /// <summary>
    /// ゲーム情報 (OperationId は運営プラグインのID、なければ null)
    /// </summary>
    public class GameInfo
    {
        public GameInfo(string operationName, string operationId, string gameName, string url)
        {
            this.OperationName = operationName;
            this.OperationId = operationId;
            this.GameName = gameName;
            this.Url = new Uri(url);
        }

        public string OperationName { get; private set; }
        public string OperationId { get; private set; }
        public string GameName { get; private set; }
        public Uri Url { get; private set; }
    }
}
