using System;

using OGSNET.Plugin;

namespace OGSNET {
	/// <summary>
	/// プラグイン起動クラス
	/// </summary>
	public class PluginStarter : IDisposable {
		/// <summary>
		/// プラグイン読み込み情報
		/// </summary>
		protected PluginStartInfo PluginStartInfo;

		/// <summary>
		/// 破棄済みか
		/// </summary>
		private bool IsDispose = false;

		/// <summary>
		/// プラグイン起動クラスのインスタンスを生成する
		/// </summary>
		/// <param name="plugin">プラグインのIPluginインターフェース</param>
		/// <param name="psi">プラグイン読み込み情報</param>
		public PluginStarter(IPlugin plugin, PluginStartInfo psi) {
			PluginStartInfo = psi;
			// Start runs in the constructor, so a PluginStarter only exists for a plugin that has
			// been started.
			plugin.Start(psi);
		}

		/// <summary>
		/// プラグインブラウザを破棄する
		/// </summary>
		public void Dispose() {
			if (!IsDispose) {
				try {
					// The flag is set only after the browser is disposed successfully, so a call
					// that failed is tried again by a later Dispose or by the finalizer.
					PluginStartInfo.Browser.Dispose();
					IsDispose = true;
				} catch (Exception) { /* nothing */ }
			}
		}

		~PluginStarter() {
			if (!IsDispose)
				Dispose();
		}
	}
}
