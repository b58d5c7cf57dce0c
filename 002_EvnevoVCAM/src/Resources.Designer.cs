#pragma warning disable 1591

namespace Evnevo.VCAM {
    
    
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder というクラスを ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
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
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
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
        ///   現在のスレッドの CurrentUICulture プロパティをオーバーライドします。
        ///   現在のスレッドの CurrentUICulture プロパティをすべてのリソース参照に対してオーバーライドします。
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
        ///   {0}: Not exists.  に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string LogMsgFileNotExists {
            get {
                return ResourceManager.GetString("LogMsgFileNotExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: Load completed.  に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string LogMsgLoadFileCompleted {
            get {
                return ResourceManager.GetString("LogMsgLoadFileCompleted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: Operation cancelled.  に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string LogMsgOperationCancelled {
            get {
                return ResourceManager.GetString("LogMsgOperationCancelled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: Operation completed.  に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string LogMsgOperationCompleted {
            get {
                return ResourceManager.GetString("LogMsgOperationCompleted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: Operation completed with error.  に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string LogMsgOperationCompletedWithError {
            get {
                return ResourceManager.GetString("LogMsgOperationCompletedWithError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: Operation failed.  に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string LogMsgOperationFailed {
            get {
                return ResourceManager.GetString("LogMsgOperationFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: Get worker cancel when get image.  に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string LogMsgProgressDialogRunWorkerCancel {
            get {
                return ResourceManager.GetString("LogMsgProgressDialogRunWorkerCancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: Get worker has error when get image.  に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string LogMsgProgressDialogRunWorkerError {
            get {
                return ResourceManager.GetString("LogMsgProgressDialogRunWorkerError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: Get worker start when get image.  に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string LogMsgProgressDialogRunWorkerStart {
            get {
                return ResourceManager.GetString("LogMsgProgressDialogRunWorkerStart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: Get worker success when get image.  に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string LogMsgProgressDialogRunWorkerSuccess {
            get {
                return ResourceManager.GetString("LogMsgProgressDialogRunWorkerSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}: Starting operation.  に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string LogMsgStartingOperation {
            get {
                return ResourceManager.GetString("LogMsgStartingOperation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Auth に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string OperationNameAuth {
            get {
                return ResourceManager.GetString("OperationNameAuth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ConnectID に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string OperationNameConnectID {
            get {
                return ResourceManager.GetString("OperationNameConnectID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   DeAuth に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string OperationNameDeAuth {
            get {
                return ResourceManager.GetString("OperationNameDeAuth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Download に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string OperationNameDownload {
            get {
                return ResourceManager.GetString("OperationNameDownload", resourceCulture);
            }
        }
        
        /// <summary>
        ///   FeedbackShiwake に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string OperationNameFeedbackShiwake {
            get {
                return ResourceManager.GetString("OperationNameFeedbackShiwake", resourceCulture);
            }
        }
        
        /// <summary>
        ///   GetKnyList に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string OperationNameGetKnyList {
            get {
                return ResourceManager.GetString("OperationNameGetKnyList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   GetNendoLink に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string OperationNameGetNendoLink {
            get {
                return ResourceManager.GetString("OperationNameGetNendoLink", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Invoice に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string OperationNameInvoice {
            get {
                return ResourceManager.GetString("OperationNameInvoice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ReplaceDattID に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string OperationNameReplaceDattID {
            get {
                return ResourceManager.GetString("OperationNameReplaceDattID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Store に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string OperationNameStore {
            get {
                return ResourceManager.GetString("OperationNameStore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Upload に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string OperationNameUpload {
            get {
                return ResourceManager.GetString("OperationNameUpload", resourceCulture);
            }
        }
        
        /// <summary>
        ///   KCAMAccess.Initialize に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string ProcNameKCAMAccessInit {
            get {
                return ResourceManager.GetString("ProcNameKCAMAccessInit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   処理を途中でやめます。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string ProgressDialogMsgAbort {
            get {
                return ResourceManager.GetString("ProgressDialogMsgAbort", resourceCulture);
            }
        }
    }
}
