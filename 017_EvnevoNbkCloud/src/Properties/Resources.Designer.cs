namespace Evnevo.Nbk.Cloud.Properties {
    using System;
    
    
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Evnevo.Nbk.Cloud.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、すべての検索リソースに対し、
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
        ///   継続利用時の開始画面の HTML 文字列を検索します。
        /// </summary>
        internal static string BtnStartContinue {
            get {
                return ResourceManager.GetString("BtnStartContinue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   新規登録時の開始画面の HTML 文字列を検索します。
        /// </summary>
        internal static string BtnStartNew {
            get {
                return ResourceManager.GetString("BtnStartNew", resourceCulture);
            }
        }

        /// <summary>
        ///   chiphelp に類似した System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap chiphelp {
            get {
                object obj = ResourceManager.GetObject("chiphelp", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Download.ico に類似した System.Drawing.Icon 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Icon DownloadIcon {
            get {
                object obj = ResourceManager.GetObject("DownloadIcon", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Cab.png に類似した System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap IconCAB {
            get {
                object obj = ResourceManager.GetObject("IconCAB", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   none.png に類似した System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap IconNone {
            get {
                object obj = ResourceManager.GetObject("IconNone", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Pdf.png に類似した System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap IconPDF {
            get {
                object obj = ResourceManager.GetObject("IconPDF", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   継続利用時の利用規約の HTML 文字列を検索します。
        /// </summary>
        internal static string LicenseContinue {
            get {
                return ResourceManager.GetString("LicenseContinue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   新規登録時の利用規約の HTML 文字列を検索します。
        /// </summary>
        internal static string LicenseNew {
            get {
                return ResourceManager.GetString("LicenseNew", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Progress.gif に類似した System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap Progress {
            get {
                object obj = ResourceManager.GetObject("Progress", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   処理中止時のメッセージ文字列を検索します。
        /// </summary>
        internal static string ProgressDialogMsgAbort {
            get {
                return ResourceManager.GetString("ProgressDialogMsgAbort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ダウンロード中の解説文字列を検索します。
        /// </summary>
        internal static string ProgressExplainReceive {
            get {
                return ResourceManager.GetString("ProgressExplainReceive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   保存中の解説文字列を検索します。
        /// </summary>
        internal static string ProgressExplainSend {
            get {
                return ResourceManager.GetString("ProgressExplainSend", resourceCulture);
            }
        }
        
        /// <summary>
        ///   sadblogo に類似した System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap sadblogo {
            get {
                object obj = ResourceManager.GetObject("sadblogo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   SdicLogo9.ico に類似した System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap SadbLogoImg {
            get {
                object obj = ResourceManager.GetObject("SadbLogoImg", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   sadbTitle.png に類似した System.Drawing.Bitmap 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Bitmap SadbTitleImg {
            get {
                object obj = ResourceManager.GetObject("SadbTitleImg", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Upload.ico に類似した System.Drawing.Icon 型のローカライズされたリソースを検索します。
        /// </summary>
        internal static System.Drawing.Icon UploadIcon {
            get {
                object obj = ResourceManager.GetObject("UploadIcon", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
    }
}
