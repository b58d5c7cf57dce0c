/*
 * Declares the dual COM interface through which a host product signs a user in to the filing
 * service and keeps its settings, plus a struct of check values for each function. A host first
 * sets properties such as the parent window handle, serial number and password. It then calls
 * Authenticate or IsExistUser, which are documented to read those properties and return
 * pipe-separated result strings like those in MsgDef. SaveSettings and LoadSettings move the state
 * to and from a file. ResetUserLoggedIn is documented to change a stored user_logged_in value of 1
 * to 0, so the next start shows the sign-in screen.
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Runtime.InteropServices;

using Evnevo.Wrt.Client.Common;
using System.Web;

namespace Evnevo.Wrt.Client
{
    /// <summary>
    /// みんなの確定申告クラウド連動用のインタフェース
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IWrtCSAccess
    {
        /// <summary>
        /// 親画面のウィンドウハンドルを一括設定
        /// </summary>
        long ParentWnd { get; set; }

        /// <summary>
        /// シリアルナンバー（ハイフンあり）
        /// </summary>
        string SerialKey { get; set; }

        /// <summary>
        /// 品番情報
        /// </summary>
        string ProductInfo { get; set; }

        /// <summary>
        /// パスワード
        /// </summary>
        string Password { get; set; }

        /// <summary>
        /// SADBパスワード
        /// </summary>
        string SADBPassword { get; set; }

        /// <summary>
        /// 認証後に発行されるROWKEY
        /// </summary>
        string RowKey { get; set; }

        /// <summary>
        /// 処理完了後の実行の可否
        /// </summary>
        bool IsUserLoggedIn { get; set; }

        /// <summary>
        /// 8桁認証の方法
        /// （True:ローカル認証,False:ｗｅｂ認証）
        /// ※Microsoft製品との認証で使用。
        /// </summary>
        int Auth_Mode { get; set; }

		/// <summary>みんなの確定申告クラウド固有データ（アカウント情報等）</summary>
		string SettingFilePath { get; set; }

        /// <summary>
        /// みんなの確定申告クラウドの実画面表示バージョン
        /// </summary>
        string CurrVersion { get; set; }

        /// <summary>
        /// 新規ユーザー登録画面表示フラグ
        /// </summary>
        int ShowAddUser { get; set; }

        /// <summary>
        /// 認証処理
        /// </summary>
        /// <returns>
        /// 認証結果
        /// "OK|
        ///  NG|
        ///  "
        /// </returns>
        /// <remarks>
        /// プロパティのシリアルナンバーとパスワードを使用し、サーバーへ認証を行い、結果を返却する。
        /// </remarks>
        string Authenticate();

		/// <summary>
		/// 利用者が既に存在しているかを判断する
		/// </summary>
		/// <returns>OK|利用者データあり|s000
		///			 NG|利用者データなし|s001</returns>
		string IsExistUser();

		/// <summary>
		/// 必要な情報すべてをファイルへシリアライズする
		/// </summary>
		/// <param name="szFilePath">ファイル保存先</param>
		/// <returns>True Or False</returns>
		/// <reamrks>スタンドアロン用</reamrks>
		string SaveSettings(string szFilePath);

		/// <summary>
		/// ファイルから情報をデシリアライズする。
		/// </summary>
		/// <param name="szFilePath">ファイル格納場所</param>
		/// <returns>True Or False</returns>
		/// <reamrks>スタンドアロン用</reamrks>
		string LoadSettings(string szFilePath);

        /// <summary>
        /// ユーザーが利用する会計製品を切り替えた際、
        /// みんなの確定申告クラウドを挟む製品（23YDDなど）がみんなの確定申告を閉じることなく
        /// そこから切り替わってしまうと、次回がみんなの確定申告クラウドになってしまう。
        /// このメソッドは設定ファイルにuser_logged_in = 1となっていた場合これを
        /// 0に変更する動きにより、次回の起動を認証画面開始にする
        /// </summary>
        /// <param name="szFilePath"></param>
        /// <returns></returns>
        string ResetUserLoggedIn(string szFilePath);

		/// <summary>
		/// プロキシ情報設定
		/// </summary>
		/// <param name="IniFilePath"></param>
		void SetProxyInfo(string IniFilePath);
	}

	/// <summary>
	/// 機能情報の項目郡
	/// </summary>
	public struct FunctionInfo
	{
		/// <summary>
		/// As a struct, FunctionInfo is copied on assignment, so changing a copy's fields leaves
		/// the original unchanged. A default instance has a null FunctionID and both check values
		/// at zero.
		/// </summary>
		public string FunctionID;           // 機能ID
        public Int64 SadbCheck;              // SADBチェック用
        public Int64 SadbPdfCheck;           // SADBチェック用（最新バージョンデータのみウィザードを経由してPDFの確定申告書を起動出来るようにする際に必要になる項目です）
    }

}
