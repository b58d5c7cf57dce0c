namespace Evnevo.VCAM {
    /// <summary>
    ///   文字列テーブル、ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直してください。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   このクラスによって使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Evnevo.VCAM.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、すべての検索リソースの
        ///   現在のスレッドの CurrentUICulture プロパティをオーバーライドします。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   {0} が見つかりません に類似した文字列を検索します。
        /// </summary>
        internal static string LogMsgFileNotExists {
            get {
                return ResourceManager.GetString("LogMsgFileNotExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ファイルの読み込みが完了 に類似した文字列を検索します。
        /// </summary>
        internal static string LogMsgLoadFileCompleted {
            get {
                return ResourceManager.GetString("LogMsgLoadFileCompleted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0} の完了 に類似した文字列を検索します。
        /// </summary>
        internal static string LogMsgOperationCancelled {
            get {
                return ResourceManager.GetString("LogMsgOperationCancelled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0} の完了 に類似した文字列を検索します。
        /// </summary>
        internal static string LogMsgOperationCompleted {
            get {
                return ResourceManager.GetString("LogMsgOperationCompleted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0} の完了（異常終了） に類似した文字列を検索します。
        /// </summary>
        internal static string LogMsgOperationCompletedWithError {
            get {
                return ResourceManager.GetString("LogMsgOperationCompletedWithError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0} の失敗 に類似した文字列を検索します。
        /// </summary>
        internal static string LogMsgOperationFailed {
            get {
                return ResourceManager.GetString("LogMsgOperationFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   [プログレスダイアログ::実行関数] 中止されました に類似した文字列を検索します。
        /// </summary>
        internal static string LogMsgProgressDialogRunWorkerCancel {
            get {
                return ResourceManager.GetString("LogMsgProgressDialogRunWorkerCancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   [プログレスダイアログ::実行関数] 失敗
        ///                            エラー({0}): [{1}]
        ///
        /// [スタック情報] に類似した文字列を検索します。
        /// </summary>
        internal static string LogMsgProgressDialogRunWorkerError {
            get {
                return ResourceManager.GetString("LogMsgProgressDialogRunWorkerError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   [プログレスダイアログ::実行関数] 開始 に類似した文字列を検索します。
        /// </summary>
        internal static string LogMsgProgressDialogRunWorkerStart {
            get {
                return ResourceManager.GetString("LogMsgProgressDialogRunWorkerStart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   [プログレスダイアログ::実行関数] 完了 に類似した文字列を検索します。
        /// </summary>
        internal static string LogMsgProgressDialogRunWorkerSuccess {
            get {
                return ResourceManager.GetString("LogMsgProgressDialogRunWorkerSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0} の開始 に類似した文字列を検索します。
        /// </summary>
        internal static string LogMsgStartingOperation {
            get {
                return ResourceManager.GetString("LogMsgStartingOperation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   [KCAM認証] に類似した文字列を検索します。
        /// </summary>
        internal static string OperationNameAuth {
            get {
                return ResourceManager.GetString("OperationNameAuth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   [KCAM認証解除] に類似した文字列を検索します。
        /// </summary>
        internal static string OperationNameDeAuth {
            get {
                return ResourceManager.GetString("OperationNameDeAuth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   [破棄要求] に類似した文字列を検索します。
        /// </summary>
        internal static string OperationNameDiscard {
            get {
                return ResourceManager.GetString("OperationNameDiscard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   [文書取得] に類似した文字列を検索します。
        /// </summary>
        internal static string OperationNameDownload {
            get {
                return ResourceManager.GetString("OperationNameDownload", resourceCulture);
            }
        }
        
        /// <summary>
        ///   [分類結果フィードバック] に類似した文字列を検索します。
        /// </summary>
        internal static string OperationNameFeedbackShiwake {
            get {
                return ResourceManager.GetString("OperationNameFeedbackShiwake", resourceCulture);
            }
        }
        
        /// <summary>
        ///   [顧問先一覧取得] に類似した文字列を検索します。
        /// </summary>
        internal static string OperationNameGetKnyList {
            get {
                return ResourceManager.GetString("OperationNameGetKnyList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   [請求状況連携] に類似した文字列を検索します。
        /// </summary>
        internal static string OperationNameInvoice {
            get {
                return ResourceManager.GetString("OperationNameInvoice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   [状態確定] に類似した文字列を検索します。
        /// </summary>
        internal static string OperationNameStore {
            get {
                return ResourceManager.GetString("OperationNameStore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   [文書登録] に類似した文字列を検索します。
        /// </summary>
        internal static string OperationNameUpload {
            get {
                return ResourceManager.GetString("OperationNameUpload", resourceCulture);
            }
        }
        
        /// <summary>
        ///   KCAMAccess_Init に類似した文字列を検索します。
        /// </summary>
        internal static string ProcNameKCAMAccessInit {
            get {
                return ResourceManager.GetString("ProcNameKCAMAccessInit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   中止しますか に類似した文字列を検索します。
        /// </summary>
        internal static string ProgressDialogMsgAbort {
            get {
                return ResourceManager.GetString("ProgressDialogMsgAbort", resourceCulture);
            }
        }
    }
}
