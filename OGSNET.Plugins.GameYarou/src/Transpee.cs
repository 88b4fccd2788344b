/*
 * Declares a launch plugin for one game that is exported for MEF discovery; its constructor sets
 * the plugin info, game info and start page after the base constructor has run.
 */
namespace OGSNET.Plugins.GameYarou
{
	using System;
	using OGSNET.Plugin;
	using System.ComponentModel.Composition;

	#region アセンブリ属性を表現する属性クラス
	// Exporting under both interfaces lets a container that resolves either one find this class.
	[Export(typeof(IGamePlugin))]
	[ExportMetadata("PluginId", "GameYarou.Transpee")]
	[Export(typeof(IPlugin))]
	#endregion
	#region プラグインを表すクラス
	class Transpee : GameYarouBase
	{
		public Transpee()
			: base()
		{
			PluginInfo = new PluginInfo(
				new OGSNET.Plugin.Version(1, 0, 0, 0),
				"トランスピー (ゲームヤロウ) 起動プラグイン",
				"sample_dev",
				"トランスピー (ゲームヤロウ) の起動プラグインです。");
			GameInfo = new GameInfo(
				"ゲームヤロウ",
				"GameYarou",
				"トランスピー",
				"http://transpee.gameyarou.jp/");

			GameStartUrl = "http://transpee.gameyarou.jp/index.asp";
		}
	}
	#endregion
}
