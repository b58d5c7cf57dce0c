namespace Evnevo.DSAM.Web
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.ServiceModel;

    /// <summary>
    /// IACCS.svc（SOAP）のサービスコントラクトです。IACCClient が呼ぶ操作をそのまま宣言します。
    /// 名前空間とアクションは WCF の既定値（http://tempuri.org/IIACC/操作名）です。
    /// 非同期版（Begin/End）は「操作名Async」の別操作です（同名の同期版と一組にすると Mono の WCF が要求を組み立てられない）。
    /// </summary>
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [ServiceContract(Namespace = "http://tempuri.org/", ConfigurationName = "IIACC")]
    public interface IIACC
    {
        [OperationContract(Action = "http://tempuri.org/IIACC/UploadStart", ReplyAction = "http://tempuri.org/IIACC/UploadStartResponse")]
        int UploadStart(out string ErrMessage, out string UploadId, int KikCd, string UserId, string Password, int UserClassification, long UniKCd, byte SyncMode, string PcName);
        [OperationContract(AsyncPattern = true, Name = "UploadStartAsync", Action = "http://tempuri.org/IIACC/UploadStartAsync", ReplyAction = "http://tempuri.org/IIACC/UploadStartAsyncResponse")]
        IAsyncResult BeginUploadStart(int KikCd, string UserId, string Password, int UserClassification, long UniKCd, byte SyncMode, string PcName, AsyncCallback callback, object asyncState);
        int EndUploadStart(out string ErrMessage, out string UploadId, IAsyncResult result);
        [OperationContract(Action = "http://tempuri.org/IIACC/KanyoDataUpdate", ReplyAction = "http://tempuri.org/IIACC/KanyoDataUpdateResponse")]
        int KanyoDataUpdate(out string ErrMessage, int KikCd, string UserId, string Password, int UserClassification, string UploadId, string KshCode, string KshName, long UniKCd, byte HojinKojinKubun, int KimatsuDate, string SchemaVersion, string Bikou);
        [OperationContract(AsyncPattern = true, Name = "KanyoDataUpdateAsync", Action = "http://tempuri.org/IIACC/KanyoDataUpdateAsync", ReplyAction = "http://tempuri.org/IIACC/KanyoDataUpdateAsyncResponse")]
        IAsyncResult BeginKanyoDataUpdate(int KikCd, string UserId, string Password, int UserClassification, string UploadId, string KshCode, string KshName, long UniKCd, byte HojinKojinKubun, int KimatsuDate, string SchemaVersion, string Bikou, AsyncCallback callback, object asyncState);
        int EndKanyoDataUpdate(out string ErrMessage, IAsyncResult result);
        [OperationContract(Action = "http://tempuri.org/IIACC/UploadEnd", ReplyAction = "http://tempuri.org/IIACC/UploadEndResponse")]
        int UploadEnd(out string ErrMessage, int KikCd, string UserId, string Password, int UserClassification, long UniKCd, string UploadId, int Mode);
        [OperationContract(AsyncPattern = true, Name = "UploadEndAsync", Action = "http://tempuri.org/IIACC/UploadEndAsync", ReplyAction = "http://tempuri.org/IIACC/UploadEndAsyncResponse")]
        IAsyncResult BeginUploadEnd(int KikCd, string UserId, string Password, int UserClassification, long UniKCd, string UploadId, int Mode, AsyncCallback callback, object asyncState);
        int EndUploadEnd(out string ErrMessage, IAsyncResult result);
        [OperationContract(Action = "http://tempuri.org/IIACC/SyncCancel", ReplyAction = "http://tempuri.org/IIACC/SyncCancelResponse")]
        int SyncCancel(out string ErrMessage, int KikCd, string UserId, string Password, int UserClassification, long UniKCd);
        [OperationContract(AsyncPattern = true, Name = "SyncCancelAsync", Action = "http://tempuri.org/IIACC/SyncCancelAsync", ReplyAction = "http://tempuri.org/IIACC/SyncCancelAsyncResponse")]
        IAsyncResult BeginSyncCancel(int KikCd, string UserId, string Password, int UserClassification, long UniKCd, AsyncCallback callback, object asyncState);
        int EndSyncCancel(out string ErrMessage, IAsyncResult result);
        [OperationContract(Action = "http://tempuri.org/IIACC/SendFile", ReplyAction = "http://tempuri.org/IIACC/SendFileResponse")]
        int SendFile(out string ErrMessage, int KikCd, string UserId, string Password, int UserClassification, long UniKCd, string UploadId, int IAccFileType, int FileLength, int ChunkFileCount, int ChunkFileIndex, int ChunkFileSize, byte[] ByteData);
        [OperationContract(AsyncPattern = true, Name = "SendFileAsync", Action = "http://tempuri.org/IIACC/SendFileAsync", ReplyAction = "http://tempuri.org/IIACC/SendFileAsyncResponse")]
        IAsyncResult BeginSendFile(int KikCd, string UserId, string Password, int UserClassification, long UniKCd, string UploadId, int IAccFileType, int FileLength, int ChunkFileCount, int ChunkFileIndex, int ChunkFileSize, byte[] ByteData, AsyncCallback callback, object asyncState);
        int EndSendFile(out string ErrMessage, IAsyncResult result);
        [OperationContract(Action = "http://tempuri.org/IIACC/GetFileList", ReplyAction = "http://tempuri.org/IIACC/GetFileListResponse")]
        int GetFileList(out string ErrMessage, out string FileList, int KikCd, string UserId, string Password, int UserClassification, long UniKCd, byte SyncMode, string PcName);
        [OperationContract(AsyncPattern = true, Name = "GetFileListAsync", Action = "http://tempuri.org/IIACC/GetFileListAsync", ReplyAction = "http://tempuri.org/IIACC/GetFileListAsyncResponse")]
        IAsyncResult BeginGetFileList(int KikCd, string UserId, string Password, int UserClassification, long UniKCd, byte SyncMode, string PcName, AsyncCallback callback, object asyncState);
        int EndGetFileList(out string ErrMessage, out string FileList, IAsyncResult result);
        [OperationContract(Action = "http://tempuri.org/IIACC/GetFileURLData", ReplyAction = "http://tempuri.org/IIACC/GetFileURLDataResponse")]
        int GetFileURLData(out string ErrMessage, out byte[] byteData, int KikCd, string UserId, string Password, int UserClassification, long UniKCd, string ChunkFileURL);
        [OperationContract(AsyncPattern = true, Name = "GetFileURLDataAsync", Action = "http://tempuri.org/IIACC/GetFileURLDataAsync", ReplyAction = "http://tempuri.org/IIACC/GetFileURLDataAsyncResponse")]
        IAsyncResult BeginGetFileURLData(int KikCd, string UserId, string Password, int UserClassification, long UniKCd, string ChunkFileURL, AsyncCallback callback, object asyncState);
        int EndGetFileURLData(out string ErrMessage, out byte[] byteData, IAsyncResult result);
        [OperationContract(Action = "http://tempuri.org/IIACC/FileSendStart", ReplyAction = "http://tempuri.org/IIACC/FileSendStartResponse")]
        int FileSendStart(out string ErrMessage, out string fsGuid, int KikCd, string UserId, string Password, long UniKCd);
        [OperationContract(AsyncPattern = true, Name = "FileSendStartAsync", Action = "http://tempuri.org/IIACC/FileSendStartAsync", ReplyAction = "http://tempuri.org/IIACC/FileSendStartAsyncResponse")]
        IAsyncResult BeginFileSendStart(int KikCd, string UserId, string Password, long UniKCd, AsyncCallback callback, object asyncState);
        int EndFileSendStart(out string ErrMessage, out string fsGuid, IAsyncResult result);
        [OperationContract(Action = "http://tempuri.org/IIACC/FileSendDoc", ReplyAction = "http://tempuri.org/IIACC/FileSendDocResponse")]
        int FileSendDoc(out string ErrMessage, string fsGuid, string fInfo, byte[] fData);
        [OperationContract(AsyncPattern = true, Name = "FileSendDocAsync", Action = "http://tempuri.org/IIACC/FileSendDocAsync", ReplyAction = "http://tempuri.org/IIACC/FileSendDocAsyncResponse")]
        IAsyncResult BeginFileSendDoc(string fsGuid, string fInfo, byte[] fData, AsyncCallback callback, object asyncState);
        int EndFileSendDoc(out string ErrMessage, IAsyncResult result);
        [OperationContract(Action = "http://tempuri.org/IIACC/FileSendEnd", ReplyAction = "http://tempuri.org/IIACC/FileSendEndResponse")]
        int FileSendEnd(out string ErrMessage, string fsGuid, int mode);
        [OperationContract(AsyncPattern = true, Name = "FileSendEndAsync", Action = "http://tempuri.org/IIACC/FileSendEndAsync", ReplyAction = "http://tempuri.org/IIACC/FileSendEndAsyncResponse")]
        IAsyncResult BeginFileSendEnd(string fsGuid, int mode, AsyncCallback callback, object asyncState);
        int EndFileSendEnd(out string ErrMessage, IAsyncResult result);
        [OperationContract(Action = "http://tempuri.org/IIACC/BatchPrintSendData", ReplyAction = "http://tempuri.org/IIACC/BatchPrintSendDataResponse")]
        int BatchPrintSendData(out string Errmsg, int Kikcd, string UserId, string Pass, byte[] ByteData, int Order_no, string Order_sub_no_list);
        [OperationContract(Action = "http://tempuri.org/IIACC/BatchPrintGetPdfList", ReplyAction = "http://tempuri.org/IIACC/BatchPrintGetPdfListResponse")]
        int BatchPrintGetPdfList(out string reslut, int kikcd, string userid, string pass, int targetkikcd, int order_no, int? order_sub_no);
        [OperationContract(Action = "http://tempuri.org/IIACC/BatchPrintDownloadData", ReplyAction = "http://tempuri.org/IIACC/BatchPrintDownloadDataResponse")]
        int BatchPrintDownloadData(out byte[] Bytedata, out string ErrMsg, int Kikcd, string UserId, string Pass, string FileUri);
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0"), DebuggerStepThrough]
    public partial class UploadStartCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        public UploadStartCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string ErrMessage
        {
            get
            {
                base.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
        public string UploadId
        {
            get
            {
                base.RaiseExceptionIfNecessary();
                return ((string)(this.results[1]));
            }
        }
        public int Result
        {
            get
            {
                base.RaiseExceptionIfNecessary();
                return ((int)(this.results[2]));
            }
        }
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0"), DebuggerStepThrough]
    public partial class KanyoDataUpdateCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        public KanyoDataUpdateCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string ErrMessage
        {
            get
            {
                base.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
        public int Result
        {
            get
            {
                base.RaiseExceptionIfNecessary();
                return ((int)(this.results[1]));
            }
        }
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0"), DebuggerStepThrough]
    public partial class UploadEndCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        public UploadEndCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string ErrMessage
        {
            get
            {
                base.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
        public int Result
        {
            get
            {
                base.RaiseExceptionIfNecessary();
                return ((int)(this.results[1]));
            }
        }
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0"), DebuggerStepThrough]
    public partial class SyncCancelCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        public SyncCancelCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string ErrMessage
        {
            get
            {
                base.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
        public int Result
        {
            get
            {
                base.RaiseExceptionIfNecessary();
                return ((int)(this.results[1]));
            }
        }
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0"), DebuggerStepThrough]
    public partial class SendFileCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        public SendFileCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string ErrMessage
        {
            get
            {
                base.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
        public int Result
        {
            get
            {
                base.RaiseExceptionIfNecessary();
                return ((int)(this.results[1]));
            }
        }
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0"), DebuggerStepThrough]
    public partial class GetFileListCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        public GetFileListCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string ErrMessage
        {
            get
            {
                base.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
        public string FileList
        {
            get
            {
                base.RaiseExceptionIfNecessary();
                return ((string)(this.results[1]));
            }
        }
        public int Result
        {
            get
            {
                base.RaiseExceptionIfNecessary();
                return ((int)(this.results[2]));
            }
        }
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0"), DebuggerStepThrough]
    public partial class GetFileURLDataCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        public GetFileURLDataCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string ErrMessage
        {
            get
            {
                base.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
        public byte[] ByteData
        {
            get
            {
                base.RaiseExceptionIfNecessary();
                return ((byte[])(this.results[1]));
            }
        }
        public int Result
        {
            get
            {
                base.RaiseExceptionIfNecessary();
                return ((int)(this.results[2]));
            }
        }
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0"), DebuggerStepThrough]
    public partial class FileSendStartCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        public FileSendStartCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string ErrMessage
        {
            get
            {
                base.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
        public string FsGuid
        {
            get
            {
                base.RaiseExceptionIfNecessary();
                return ((string)(this.results[1]));
            }
        }
        public int Result
        {
            get
            {
                base.RaiseExceptionIfNecessary();
                return ((int)(this.results[2]));
            }
        }
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0"), DebuggerStepThrough]
    public partial class FileSendDocCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        public FileSendDocCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string ErrMessage
        {
            get
            {
                base.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
        public int Result
        {
            get
            {
                base.RaiseExceptionIfNecessary();
                return ((int)(this.results[1]));
            }
        }
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0"), DebuggerStepThrough]
    public partial class FileSendEndCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        public FileSendEndCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string ErrMessage
        {
            get
            {
                base.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
        public int Result
        {
            get
            {
                base.RaiseExceptionIfNecessary();
                return ((int)(this.results[1]));
            }
        }
    }
}
