using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using OGSNET.Plugin;

namespace OGSNET {
	/// <summary>
	/// プラグイン操作クラス
	/// </summary>
	public class PluginControl {
		/// <summary>
		/// プラグインが格納されているディレクトリのカタログ
		/// </summary>
		private DirectoryCatalog catalog;
		/// <summary>
		/// プラグインのコンテナ
		/// </summary>
		private CompositionContainer container;

		/// <summary>
		/// プラグインコントロールクラスのインスタンスを生成する
		/// </summary>
		/// <param name="directory">プラグインが格納されているディレクトリ</param>
		public PluginControl(string directory) {
			// The catalog loads the assemblies found in this folder, and the container builds
			// plugin exports from them.
			catalog = new DirectoryCatalog(directory);
			container = new CompositionContainer(catalog);
		}

		/// <summary>
		/// 指定したプラグインのIPluginインターフェースのインスタンスを取得する。
		/// </summary>
		/// <typeparam name="T">プラグインのIPluginインターフェースの型</typeparam>
		/// <param name="plugins">プラグインのコンテナ</param>
		/// <param name="pluginId">プラグインのプラグインID</param>
		/// <returns>プラグインのIPluginインターフェース</returns>
		public static Lazy<T, IPluginMetaData> GetPlugin<T>(Lazy<T, IPluginMetaData>[] plugins, string pluginId) where T : IPlugin {
			// Plugin IDs are compared with string equality, which is exact and case-sensitive.
			List<Lazy<T, IPluginMetaData>> pluginList = new List<Lazy<T, IPluginMetaData>>();

			foreach (Lazy<T, IPluginMetaData> plugin in plugins) {
				if (plugin.Metadata.PluginId == pluginId)
					pluginList.Add(plugin);
			}

			// なし
			if (pluginList.Count == 0)
				return null;

			// あり
			pluginList.Sort((x, y) => new System.Version(x.Value.GetPluginInfo().Version.ToString())
				.CompareTo(new System.Version(y.Value.GetPluginInfo().Version.ToString())));
			// Returns null when no plugin has this ID; otherwise the one of the highest version.
			return pluginList.Last();
		}

		/// <summary>
		/// 指定したプラグインのIPluginインターフェースのインスタンスを取得する。
		/// </summary>
		/// <param name="plugins">プラグインのコンテナ</param>
		/// <param name="pluginId">プラグインのプラグインID</param>
		/// <returns>プラグインのIPluginインターフェース</returns>
		public static Lazy<IPlugin, IPluginMetaData> GetPlugin(Lazy<IPlugin, IPluginMetaData>[] plugins, string pluginId) {
			return GetPlugin<IPlugin>(plugins, pluginId);
		}


		/// <summary>
		/// 全てのプラグインのIPluginインターフェースのインスタンスを取得する。
		/// </summary>
		/// <typeparam name="T">プラグインのIPluginインターフェースの型</typeparam>
		/// <returns>すべてのプラグインのIPluginインターフェース</returns>
		public Lazy<T, IPluginMetaData>[] GetPlugins<T>() where T : IPlugin {
			// Exports are lazy, so a plugin object is created only when its Value is first read.
			// Metadata can be read without creating it.
			return container.GetExports<T, IPluginMetaData>().ToArray();
		}

		/// <summary>
		/// 全てのプラグインのIPluginインターフェースのインスタンスを取得する。
		/// </summary>
		/// <returns>すべてのプラグインのIPluginインターフェース</returns>
		public Lazy<IPlugin, IPluginMetaData>[] GetPlugins() {
			return GetPlugins<IPlugin>();
		}

		/// <summary>
		/// 指定したプラグインのIPluginインターフェースのインスタンスを取得する
		/// </summary>
		/// <typeparam name="T">プラグインのIPluginインターフェースの型</typeparam>
		/// <param name="pluginId">プラグインのプラグインID</param>
		/// <returns>指定したプラグインのIPluginインターフェース</returns>
		public Lazy<T, IPluginMetaData> GetPlugin<T>(string pluginId) where T : IPlugin {
			// Each call enumerates the container's exports again and then filters them by ID.
			return GetPlugin<T>(GetPlugins<T>(), pluginId);
		}

		/// <summary>
		/// 指定したプラグインのIPluginインターフェースのインスタンスを取得する
		/// </summary>
		/// <param name="pluginId">プラグインのプラグインID</param>
		/// <returns>指定したプラグインのIPluginインターフェース</returns>
		public Lazy<IPlugin, IPluginMetaData> GetPlugin(string pluginId) {
			return GetPlugin<IPlugin>(pluginId);
		}
	}
}
