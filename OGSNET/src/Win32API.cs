using System;
using System.Runtime.InteropServices;

namespace OGSNET {
	/// <summary>
	/// Win32APIクラス
	/// </summary>
	public static class Win32API {
		/// <summary>
		/// システムメニュー通知キー
		/// </summary>
		public const int WM_SYSCOMMAND = 0x112;
		/// <summary>
		/// メニュー項目をコマンドパラメータで追加する
		/// </summary>
		public const int MF_BYCOMMAND = 0x00000000;
		/// <summary>
		/// メニュー項目を位置パラメータで追加する
		/// </summary>
		public const int MF_BYPOSITION = 0x00000400;
		/// <summary>
		/// メニュー項目は、ビットマップ
		/// </summary>
		public const int MF_BITMAP = 0x00000004;
		/// <summary>
		/// メニュー項目は、チェックマークの付いた状態で表示
		/// </summary>
		public const int MF_CHECKED = 0x00000008;
		/// <summary>
		/// メニュー アイテムは利用不可
		/// </summary>
		public const int MF_DISABLED = 0x00000002;
		/// <summary>
		/// メニュー項目は、有効であるか、または、利用可能
		/// </summary>
		public const int MF_ENABLED = 0x00000000;
		/// <summary>
		/// メニュー アイテムは、グレーと表示
		/// </summary>
		public const int MF_GRAYED = 0x00000001;
		/// <summary>
		/// 後続のメニュー項目は、同じ段ではなく、新しい段に出現する
		/// </summary>
		public const int MF_MENUBARBREAK = 0x00000020;
		/// <summary>
		/// 後続のメニュー項目は、同じ段ではなく、新しい段に出現する
		/// </summary>
		public const int MF_MENUBREAK = 0x00000040;
		/// <summary>
		/// メニュー項目はオーナー描
		/// </summary>
		public const int MF_OWNERDRAW = 0x00000100;
		/// <summary>
		/// メニュー項目は下位 (子) メニューを開く
		/// </summary>
		public const int MF_POPUP = 0x00000010;
		/// <summary>
		/// メニュー項目は区分線だけ
		/// </summary>
		public const int MF_SEPARATOR = 0x00000800;
		/// <summary>
		/// メニュー項目は、文字列項目
		/// </summary>
		public const int MF_STRING = 0x00000000;
		/// <summary>
		/// メニュー項目は、チェックマークの付いていない状態で表示
		/// </summary>
		public const int MF_UNCHECKED = 0x00000000;

		/// <summary>
		/// シェルが使用できるメニューハンドルを返す
		/// </summary>
		/// <param name="hWnd">wndプロシージャを所有するウィンドウへのハンドル</param>
		/// <param name="bRevert">元の状態に戻すかどうか</param>
		/// <returns>IntPtr</returns>
		[DllImport("user32.dll")]
		public static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);

		/// <summary>
		/// メニュー項目の数を返す
		/// </summary>
		/// <param name="hMenu">メニューへのハンドル</param>
		/// <returns>0より大きい整数/正常終了/-1エラー</returns>
		[DllImport("user32.dll")]
		public static extern int GetMenuItemCount(IntPtr hMenu);

		/// <summary>
		/// 指定した位置に新しいメニュー項目を挿入し、他のメニュー項目を下方に移動する
		/// </summary>
		/// <param name="hMenu">メニューへのハンドル</param>
		/// <param name="uPosition">メニュー項目が挿入される前の位置</param>
		/// <param name="uFlags">挿入動作の動作フラグ</param>
		/// <param name="uIDNewItem">新たに挿入されるメニュー項目の識別子、またはメニュー項目がポップアップメニューならば、ポップアップメニューの項目ハンドル</param>
		/// <param name="lpNewItem">挿入される項目内容</param>
		/// <returns>true/正常終了/false/エラー</returns>
		[DllImport("user32.dll")]
		public static extern bool InsertMenu(IntPtr hMenu, int uPosition, int uFlags, int uIDNewItem, string lpNewItem);
	}
}
