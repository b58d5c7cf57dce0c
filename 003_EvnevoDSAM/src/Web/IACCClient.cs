namespace Evnevo.DSAM.Web
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using System.Threading;
    using Evnevo.DSAM.Constants;
    using Evnevo.DSAM.Entities;
    using Evnevo.DSAM.Extensions;
    using Evnevo.DSAM.Mgrs;

    [GeneratedCode("System.ServiceModel", "4.0.0.0"), DebuggerStepThrough]
    internal class IACCClient : ClientBase<IIACC>, IIACC
    {
        private ClientBase<IIACC>.BeginOperationDelegate onBeginUploadStartDelegate;
        private ClientBase<IIACC>.EndOperationDelegate onEndUploadStartDelegate;
        private SendOrPostCallback onUploadStartCompletedDelegate;
        private ClientBase<IIACC>.BeginOperationDelegate onBeginKanyoDataUpdateDelegate;
        private ClientBase<IIACC>.EndOperationDelegate onEndKanyoDataUpdateDelegate;
        private SendOrPostCallback onKanyoDataUpdateCompletedDelegate;
        private ClientBase<IIACC>.BeginOperationDelegate onBeginUploadEndDelegate;
        private ClientBase<IIACC>.EndOperationDelegate onEndUploadEndDelegate;
        private SendOrPostCallback onUploadEndCompletedDelegate;
        private ClientBase<IIACC>.BeginOperationDelegate onBeginSyncCancelDelegate;
        private ClientBase<IIACC>.EndOperationDelegate onEndSyncCancelDelegate;
        private SendOrPostCallback onSyncCancelCompletedDelegate;
        private ClientBase<IIACC>.BeginOperationDelegate onBeginSendFileDelegate;
        private ClientBase<IIACC>.EndOperationDelegate onEndSendFileDelegate;
        private SendOrPostCallback onSendFileCompletedDelegate;
        private ClientBase<IIACC>.BeginOperationDelegate onBeginGetFileListDelegate;
        private ClientBase<IIACC>.EndOperationDelegate onEndGetFileListDelegate;
        private SendOrPostCallback onGetFileListCompletedDelegate;
        private ClientBase<IIACC>.BeginOperationDelegate onBeginGetFileURLDataDelegate;
        private ClientBase<IIACC>.EndOperationDelegate onEndGetFileURLDataDelegate;
        private SendOrPostCallback onGetFileURLDataCompletedDelegate;
        private ClientBase<IIACC>.BeginOperationDelegate onBeginFileSendStartDelegate;
        private ClientBase<IIACC>.EndOperationDelegate onEndFileSendStartDelegate;
        private SendOrPostCallback onFileSendStartCompletedDelegate;
        private ClientBase<IIACC>.BeginOperationDelegate onBeginFileSendDocDelegate;
        private ClientBase<IIACC>.EndOperationDelegate onEndFileSendDocDelegate;
        private SendOrPostCallback onFileSendDocCompletedDelegate;
        private ClientBase<IIACC>.BeginOperationDelegate onBeginFileSendEndDelegate;
        private ClientBase<IIACC>.EndOperationDelegate onEndFileSendEndDelegate;
        private SendOrPostCallback onFileSendEndCompletedDelegate;

        public event EventHandler<UploadStartCompletedEventArgs> UploadStartCompleted;
        public event EventHandler<KanyoDataUpdateCompletedEventArgs> KanyoDataUpdateCompleted;
        public event EventHandler<UploadEndCompletedEventArgs> UploadEndCompleted;
        public event EventHandler<SyncCancelCompletedEventArgs> SyncCancelCompleted;
        public event EventHandler<SendFileCompletedEventArgs> SendFileCompleted;
        public event EventHandler<GetFileListCompletedEventArgs> GetFileListCompleted;
        public event EventHandler<GetFileURLDataCompletedEventArgs> GetFileURLDataCompleted;
        public event EventHandler<FileSendStartCompletedEventArgs> FileSendStartCompleted;
        public event EventHandler<FileSendDocCompletedEventArgs> FileSendDocCompleted;
        public event EventHandler<FileSendEndCompletedEventArgs> FileSendEndCompleted;

        public IACCClient()
        {
        }

        public IACCClient(string endpointConfigurationName) : base(endpointConfigurationName)
        {
        }

        public IACCClient(string endpointConfigurationName, string remoteAddress) : base(endpointConfigurationName, remoteAddress)
        {
        }

        public IACCClient(string endpointConfigurationName, EndpointAddress remoteAddress) : base(endpointConfigurationName, remoteAddress)
        {
        }

        public IACCClient(Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress)
        {
        }

        public int UploadStart(out string ErrMessage, out string UploadId, int KikCd, string UserId, string Password, int UserClassification, long UniKCd, byte SyncMode, string PcName)
        {
            return this.Channel.UploadStart(out ErrMessage, out UploadId, KikCd, UserId, Password, UserClassification, UniKCd, SyncMode, PcName);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public IAsyncResult BeginUploadStart(int KikCd, string UserId, string Password, int UserClassification, long UniKCd, byte SyncMode, string PcName, AsyncCallback callback, object asyncState)
        {
            return this.Channel.BeginUploadStart(KikCd, UserId, Password, UserClassification, UniKCd, SyncMode, PcName, callback, asyncState);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public int EndUploadStart(out string ErrMessage, out string UploadId, IAsyncResult result)
        {
            return this.Channel.EndUploadStart(out ErrMessage, out UploadId, result);
        }

        private IAsyncResult OnBeginUploadStart(object[] inValues, AsyncCallback callback, object asyncState)
        {
            int kikCd = (int)inValues[0];
            string userId = (string)inValues[1];
            string password = (string)inValues[2];
            int userClassification = (int)inValues[3];
            long uniKCd = (long)inValues[4];
            byte syncMode = (byte)inValues[5];
            string pcName = (string)inValues[6];
            return this.BeginUploadStart(kikCd, userId, password, userClassification, uniKCd, syncMode, pcName, callback, asyncState);
        }

        private object[] OnEndUploadStart(IAsyncResult result)
        {
            string errMessage = this.GetDefaultValueForInitialization<string>();
            string uploadId = this.GetDefaultValueForInitialization<string>();
            int retVal = this.EndUploadStart(out errMessage, out uploadId, result);
            return new object[] { errMessage, uploadId, retVal };
        }

        private void OnUploadStartCompleted(object state)
        {
            if (this.UploadStartCompleted != null)
            {
                ClientBase<IIACC>.InvokeAsyncCompletedEventArgs e = (ClientBase<IIACC>.InvokeAsyncCompletedEventArgs)state;
                this.UploadStartCompleted(this, new UploadStartCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void UploadStartAsync(int KikCd, string UserId, string Password, int UserClassification, long UniKCd, byte SyncMode, string PcName)
        {
            this.UploadStartAsync(KikCd, UserId, Password, UserClassification, UniKCd, SyncMode, PcName, null);
        }

        public void UploadStartAsync(int KikCd, string UserId, string Password, int UserClassification, long UniKCd, byte SyncMode, string PcName, object userState)
        {
            if (this.onBeginUploadStartDelegate == null)
            {
                this.onBeginUploadStartDelegate = new ClientBase<IIACC>.BeginOperationDelegate(this.OnBeginUploadStart);
            }
            if (this.onEndUploadStartDelegate == null)
            {
                this.onEndUploadStartDelegate = new ClientBase<IIACC>.EndOperationDelegate(this.OnEndUploadStart);
            }
            if (this.onUploadStartCompletedDelegate == null)
            {
                this.onUploadStartCompletedDelegate = new SendOrPostCallback(this.OnUploadStartCompleted);
            }
            base.InvokeAsync(this.onBeginUploadStartDelegate, new object[] { KikCd, UserId, Password, UserClassification, UniKCd, SyncMode, PcName }, this.onEndUploadStartDelegate, this.onUploadStartCompletedDelegate, userState);
        }

        public int KanyoDataUpdate(out string ErrMessage, int KikCd, string UserId, string Password, int UserClassification, string UploadId, string KshCode, string KshName, long UniKCd, byte HojinKojinKubun, int KimatsuDate, string SchemaVersion, string Bikou)
        {
            return this.Channel.KanyoDataUpdate(out ErrMessage, KikCd, UserId, Password, UserClassification, UploadId, KshCode, KshName, UniKCd, HojinKojinKubun, KimatsuDate, SchemaVersion, Bikou);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public IAsyncResult BeginKanyoDataUpdate(int KikCd, string UserId, string Password, int UserClassification, string UploadId, string KshCode, string KshName, long UniKCd, byte HojinKojinKubun, int KimatsuDate, string SchemaVersion, string Bikou, AsyncCallback callback, object asyncState)
        {
            return this.Channel.BeginKanyoDataUpdate(KikCd, UserId, Password, UserClassification, UploadId, KshCode, KshName, UniKCd, HojinKojinKubun, KimatsuDate, SchemaVersion, Bikou, callback, asyncState);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public int EndKanyoDataUpdate(out string ErrMessage, IAsyncResult result)
        {
            return this.Channel.EndKanyoDataUpdate(out ErrMessage, result);
        }

        private IAsyncResult OnBeginKanyoDataUpdate(object[] inValues, AsyncCallback callback, object asyncState)
        {
            int kikCd = (int)inValues[0];
            string userId = (string)inValues[1];
            string password = (string)inValues[2];
            int userClassification = (int)inValues[3];
            string uploadId = (string)inValues[4];
            string kshCode = (string)inValues[5];
            string kshName = (string)inValues[6];
            long uniKCd = (long)inValues[7];
            byte hojinKojinKubun = (byte)inValues[8];
            int kimatsuDate = (int)inValues[9];
            string schemaVersion = (string)inValues[10];
            string bikou = (string)inValues[11];
            return this.BeginKanyoDataUpdate(kikCd, userId, password, userClassification, uploadId, kshCode, kshName, uniKCd, hojinKojinKubun, kimatsuDate, schemaVersion, bikou, callback, asyncState);
        }

        private object[] OnEndKanyoDataUpdate(IAsyncResult result)
        {
            string errMessage = this.GetDefaultValueForInitialization<string>();
            int retVal = this.EndKanyoDataUpdate(out errMessage, result);
            return new object[] { errMessage, retVal };
        }

        private void OnKanyoDataUpdateCompleted(object state)
        {
            if (this.KanyoDataUpdateCompleted != null)
            {
                ClientBase<IIACC>.InvokeAsyncCompletedEventArgs e = (ClientBase<IIACC>.InvokeAsyncCompletedEventArgs)state;
                this.KanyoDataUpdateCompleted(this, new KanyoDataUpdateCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void KanyoDataUpdateAsync(int KikCd, string UserId, string Password, int UserClassification, string UploadId, string KshCode, string KshName, long UniKCd, byte HojinKojinKubun, int KimatsuDate, string SchemaVersion, string Bikou)
        {
            this.KanyoDataUpdateAsync(KikCd, UserId, Password, UserClassification, UploadId, KshCode, KshName, UniKCd, HojinKojinKubun, KimatsuDate, SchemaVersion, Bikou, null);
        }

        public void KanyoDataUpdateAsync(int KikCd, string UserId, string Password, int UserClassification, string UploadId, string KshCode, string KshName, long UniKCd, byte HojinKojinKubun, int KimatsuDate, string SchemaVersion, string Bikou, object userState)
        {
            if (this.onBeginKanyoDataUpdateDelegate == null)
            {
                this.onBeginKanyoDataUpdateDelegate = new ClientBase<IIACC>.BeginOperationDelegate(this.OnBeginKanyoDataUpdate);
            }
            if (this.onEndKanyoDataUpdateDelegate == null)
            {
                this.onEndKanyoDataUpdateDelegate = new ClientBase<IIACC>.EndOperationDelegate(this.OnEndKanyoDataUpdate);
            }
            if (this.onKanyoDataUpdateCompletedDelegate == null)
            {
                this.onKanyoDataUpdateCompletedDelegate = new SendOrPostCallback(this.OnKanyoDataUpdateCompleted);
            }
            base.InvokeAsync(this.onBeginKanyoDataUpdateDelegate, new object[] { KikCd, UserId, Password, UserClassification, UploadId, KshCode, KshName, UniKCd, HojinKojinKubun, KimatsuDate, SchemaVersion, Bikou }, this.onEndKanyoDataUpdateDelegate, this.onKanyoDataUpdateCompletedDelegate, userState);
        }

        public int UploadEnd(out string ErrMessage, int KikCd, string UserId, string Password, int UserClassification, long UniKCd, string UploadId, int Mode)
        {
            return this.Channel.UploadEnd(out ErrMessage, KikCd, UserId, Password, UserClassification, UniKCd, UploadId, Mode);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public IAsyncResult BeginUploadEnd(int KikCd, string UserId, string Password, int UserClassification, long UniKCd, string UploadId, int Mode, AsyncCallback callback, object asyncState)
        {
            return this.Channel.BeginUploadEnd(KikCd, UserId, Password, UserClassification, UniKCd, UploadId, Mode, callback, asyncState);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public int EndUploadEnd(out string ErrMessage, IAsyncResult result)
        {
            return this.Channel.EndUploadEnd(out ErrMessage, result);
        }

        private IAsyncResult OnBeginUploadEnd(object[] inValues, AsyncCallback callback, object asyncState)
        {
            int kikCd = (int)inValues[0];
            string userId = (string)inValues[1];
            string password = (string)inValues[2];
            int userClassification = (int)inValues[3];
            long uniKCd = (long)inValues[4];
            string uploadId = (string)inValues[5];
            int mode = (int)inValues[6];
            return this.BeginUploadEnd(kikCd, userId, password, userClassification, uniKCd, uploadId, mode, callback, asyncState);
        }

        private object[] OnEndUploadEnd(IAsyncResult result)
        {
            string errMessage = this.GetDefaultValueForInitialization<string>();
            int retVal = this.EndUploadEnd(out errMessage, result);
            return new object[] { errMessage, retVal };
        }

        private void OnUploadEndCompleted(object state)
        {
            if (this.UploadEndCompleted != null)
            {
                ClientBase<IIACC>.InvokeAsyncCompletedEventArgs e = (ClientBase<IIACC>.InvokeAsyncCompletedEventArgs)state;
                this.UploadEndCompleted(this, new UploadEndCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void UploadEndAsync(int KikCd, string UserId, string Password, int UserClassification, long UniKCd, string UploadId, int Mode)
        {
            this.UploadEndAsync(KikCd, UserId, Password, UserClassification, UniKCd, UploadId, Mode, null);
        }

        public void UploadEndAsync(int KikCd, string UserId, string Password, int UserClassification, long UniKCd, string UploadId, int Mode, object userState)
        {
            if (this.onBeginUploadEndDelegate == null)
            {
                this.onBeginUploadEndDelegate = new ClientBase<IIACC>.BeginOperationDelegate(this.OnBeginUploadEnd);
            }
            if (this.onEndUploadEndDelegate == null)
            {
                this.onEndUploadEndDelegate = new ClientBase<IIACC>.EndOperationDelegate(this.OnEndUploadEnd);
            }
            if (this.onUploadEndCompletedDelegate == null)
            {
                this.onUploadEndCompletedDelegate = new SendOrPostCallback(this.OnUploadEndCompleted);
            }
            base.InvokeAsync(this.onBeginUploadEndDelegate, new object[] { KikCd, UserId, Password, UserClassification, UniKCd, UploadId, Mode }, this.onEndUploadEndDelegate, this.onUploadEndCompletedDelegate, userState);
        }

        public int SyncCancel(out string ErrMessage, int KikCd, string UserId, string Password, int UserClassification, long UniKCd)
        {
            return this.Channel.SyncCancel(out ErrMessage, KikCd, UserId, Password, UserClassification, UniKCd);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public IAsyncResult BeginSyncCancel(int KikCd, string UserId, string Password, int UserClassification, long UniKCd, AsyncCallback callback, object asyncState)
        {
            return this.Channel.BeginSyncCancel(KikCd, UserId, Password, UserClassification, UniKCd, callback, asyncState);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public int EndSyncCancel(out string ErrMessage, IAsyncResult result)
        {
            return this.Channel.EndSyncCancel(out ErrMessage, result);
        }

        private IAsyncResult OnBeginSyncCancel(object[] inValues, AsyncCallback callback, object asyncState)
        {
            int kikCd = (int)inValues[0];
            string userId = (string)inValues[1];
            string password = (string)inValues[2];
            int userClassification = (int)inValues[3];
            long uniKCd = (long)inValues[4];
            return this.BeginSyncCancel(kikCd, userId, password, userClassification, uniKCd, callback, asyncState);
        }

        private object[] OnEndSyncCancel(IAsyncResult result)
        {
            string errMessage = this.GetDefaultValueForInitialization<string>();
            int retVal = this.EndSyncCancel(out errMessage, result);
            return new object[] { errMessage, retVal };
        }

        private void OnSyncCancelCompleted(object state)
        {
            if (this.SyncCancelCompleted != null)
            {
                ClientBase<IIACC>.InvokeAsyncCompletedEventArgs e = (ClientBase<IIACC>.InvokeAsyncCompletedEventArgs)state;
                this.SyncCancelCompleted(this, new SyncCancelCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void SyncCancelAsync(int KikCd, string UserId, string Password, int UserClassification, long UniKCd)
        {
            this.SyncCancelAsync(KikCd, UserId, Password, UserClassification, UniKCd, null);
        }

        public void SyncCancelAsync(int KikCd, string UserId, string Password, int UserClassification, long UniKCd, object userState)
        {
            if (this.onBeginSyncCancelDelegate == null)
            {
                this.onBeginSyncCancelDelegate = new ClientBase<IIACC>.BeginOperationDelegate(this.OnBeginSyncCancel);
            }
            if (this.onEndSyncCancelDelegate == null)
            {
                this.onEndSyncCancelDelegate = new ClientBase<IIACC>.EndOperationDelegate(this.OnEndSyncCancel);
            }
            if (this.onSyncCancelCompletedDelegate == null)
            {
                this.onSyncCancelCompletedDelegate = new SendOrPostCallback(this.OnSyncCancelCompleted);
            }
            base.InvokeAsync(this.onBeginSyncCancelDelegate, new object[] { KikCd, UserId, Password, UserClassification, UniKCd }, this.onEndSyncCancelDelegate, this.onSyncCancelCompletedDelegate, userState);
        }

        public int SendFile(out string ErrMessage, int KikCd, string UserId, string Password, int UserClassification, long UniKCd, string UploadId, int IAccFileType, int FileLength, int ChunkFileCount, int ChunkFileIndex, int ChunkFileSize, byte[] ByteData)
        {
            return this.Channel.SendFile(out ErrMessage, KikCd, UserId, Password, UserClassification, UniKCd, UploadId, IAccFileType, FileLength, ChunkFileCount, ChunkFileIndex, ChunkFileSize, ByteData);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public IAsyncResult BeginSendFile(int KikCd, string UserId, string Password, int UserClassification, long UniKCd, string UploadId, int IAccFileType, int FileLength, int ChunkFileCount, int ChunkFileIndex, int ChunkFileSize, byte[] ByteData, AsyncCallback callback, object asyncState)
        {
            return this.Channel.BeginSendFile(KikCd, UserId, Password, UserClassification, UniKCd, UploadId, IAccFileType, FileLength, ChunkFileCount, ChunkFileIndex, ChunkFileSize, ByteData, callback, asyncState);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public int EndSendFile(out string ErrMessage, IAsyncResult result)
        {
            return this.Channel.EndSendFile(out ErrMessage, result);
        }

        private IAsyncResult OnBeginSendFile(object[] inValues, AsyncCallback callback, object asyncState)
        {
            int kikCd = (int)inValues[0];
            string userId = (string)inValues[1];
            string password = (string)inValues[2];
            int userClassification = (int)inValues[3];
            long uniKCd = (long)inValues[4];
            string uploadId = (string)inValues[5];
            int iAccFileType = (int)inValues[6];
            int fileLength = (int)inValues[7];
            int chunkFileCount = (int)inValues[8];
            int chunkFileIndex = (int)inValues[9];
            int chunkFileSize = (int)inValues[10];
            byte[] byteData = (byte[])inValues[11];
            return this.BeginSendFile(kikCd, userId, password, userClassification, uniKCd, uploadId, iAccFileType, fileLength, chunkFileCount, chunkFileIndex, chunkFileSize, byteData, callback, asyncState);
        }

        private object[] OnEndSendFile(IAsyncResult result)
        {
            string errMessage = this.GetDefaultValueForInitialization<string>();
            int retVal = this.EndSendFile(out errMessage, result);
            return new object[] { errMessage, retVal };
        }

        private void OnSendFileCompleted(object state)
        {
            if (this.SendFileCompleted != null)
            {
                ClientBase<IIACC>.InvokeAsyncCompletedEventArgs e = (ClientBase<IIACC>.InvokeAsyncCompletedEventArgs)state;
                this.SendFileCompleted(this, new SendFileCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void SendFileAsync(int KikCd, string UserId, string Password, int UserClassification, long UniKCd, string UploadId, int IAccFileType, int FileLength, int ChunkFileCount, int ChunkFileIndex, int ChunkFileSize, byte[] ByteData)
        {
            this.SendFileAsync(KikCd, UserId, Password, UserClassification, UniKCd, UploadId, IAccFileType, FileLength, ChunkFileCount, ChunkFileIndex, ChunkFileSize, ByteData, null);
        }

        public void SendFileAsync(int KikCd, string UserId, string Password, int UserClassification, long UniKCd, string UploadId, int IAccFileType, int FileLength, int ChunkFileCount, int ChunkFileIndex, int ChunkFileSize, byte[] ByteData, object userState)
        {
            if (this.onBeginSendFileDelegate == null)
            {
                this.onBeginSendFileDelegate = new ClientBase<IIACC>.BeginOperationDelegate(this.OnBeginSendFile);
            }
            if (this.onEndSendFileDelegate == null)
            {
                this.onEndSendFileDelegate = new ClientBase<IIACC>.EndOperationDelegate(this.OnEndSendFile);
            }
            if (this.onSendFileCompletedDelegate == null)
            {
                this.onSendFileCompletedDelegate = new SendOrPostCallback(this.OnSendFileCompleted);
            }
            base.InvokeAsync(this.onBeginSendFileDelegate, new object[] { KikCd, UserId, Password, UserClassification, UniKCd, UploadId, IAccFileType, FileLength, ChunkFileCount, ChunkFileIndex, ChunkFileSize, ByteData }, this.onEndSendFileDelegate, this.onSendFileCompletedDelegate, userState);
        }

        public int GetFileList(out string ErrMessage, out string FileList, int KikCd, string UserId, string Password, int UserClassification, long UniKCd, byte SyncMode, string PcName)
        {
            return this.Channel.GetFileList(out ErrMessage, out FileList, KikCd, UserId, Password, UserClassification, UniKCd, SyncMode, PcName);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public IAsyncResult BeginGetFileList(int KikCd, string UserId, string Password, int UserClassification, long UniKCd, byte SyncMode, string PcName, AsyncCallback callback, object asyncState)
        {
            return this.Channel.BeginGetFileList(KikCd, UserId, Password, UserClassification, UniKCd, SyncMode, PcName, callback, asyncState);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public int EndGetFileList(out string ErrMessage, out string FileList, IAsyncResult result)
        {
            return this.Channel.EndGetFileList(out ErrMessage, out FileList, result);
        }

        private IAsyncResult OnBeginGetFileList(object[] inValues, AsyncCallback callback, object asyncState)
        {
            int kikCd = (int)inValues[0];
            string userId = (string)inValues[1];
            string password = (string)inValues[2];
            int userClassification = (int)inValues[3];
            long uniKCd = (long)inValues[4];
            byte syncMode = (byte)inValues[5];
            string pcName = (string)inValues[6];
            return this.BeginGetFileList(kikCd, userId, password, userClassification, uniKCd, syncMode, pcName, callback, asyncState);
        }

        private object[] OnEndGetFileList(IAsyncResult result)
        {
            string errMessage = this.GetDefaultValueForInitialization<string>();
            string fileList = this.GetDefaultValueForInitialization<string>();
            int retVal = this.EndGetFileList(out errMessage, out fileList, result);
            return new object[] { errMessage, fileList, retVal };
        }

        private void OnGetFileListCompleted(object state)
        {
            if (this.GetFileListCompleted != null)
            {
                ClientBase<IIACC>.InvokeAsyncCompletedEventArgs e = (ClientBase<IIACC>.InvokeAsyncCompletedEventArgs)state;
                this.GetFileListCompleted(this, new GetFileListCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void GetFileListAsync(int KikCd, string UserId, string Password, int UserClassification, long UniKCd, byte SyncMode, string PcName)
        {
            this.GetFileListAsync(KikCd, UserId, Password, UserClassification, UniKCd, SyncMode, PcName, null);
        }

        public void GetFileListAsync(int KikCd, string UserId, string Password, int UserClassification, long UniKCd, byte SyncMode, string PcName, object userState)
        {
            if (this.onBeginGetFileListDelegate == null)
            {
                this.onBeginGetFileListDelegate = new ClientBase<IIACC>.BeginOperationDelegate(this.OnBeginGetFileList);
            }
            if (this.onEndGetFileListDelegate == null)
            {
                this.onEndGetFileListDelegate = new ClientBase<IIACC>.EndOperationDelegate(this.OnEndGetFileList);
            }
            if (this.onGetFileListCompletedDelegate == null)
            {
                this.onGetFileListCompletedDelegate = new SendOrPostCallback(this.OnGetFileListCompleted);
            }
            base.InvokeAsync(this.onBeginGetFileListDelegate, new object[] { KikCd, UserId, Password, UserClassification, UniKCd, SyncMode, PcName }, this.onEndGetFileListDelegate, this.onGetFileListCompletedDelegate, userState);
        }

        public int GetFileURLData(out string ErrMessage, out byte[] byteData, int KikCd, string UserId, string Password, int UserClassification, long UniKCd, string ChunkFileURL)
        {
            return this.Channel.GetFileURLData(out ErrMessage, out byteData, KikCd, UserId, Password, UserClassification, UniKCd, ChunkFileURL);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public IAsyncResult BeginGetFileURLData(int KikCd, string UserId, string Password, int UserClassification, long UniKCd, string ChunkFileURL, AsyncCallback callback, object asyncState)
        {
            return this.Channel.BeginGetFileURLData(KikCd, UserId, Password, UserClassification, UniKCd, ChunkFileURL, callback, asyncState);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public int EndGetFileURLData(out string ErrMessage, out byte[] byteData, IAsyncResult result)
        {
            return this.Channel.EndGetFileURLData(out ErrMessage, out byteData, result);
        }

        private IAsyncResult OnBeginGetFileURLData(object[] inValues, AsyncCallback callback, object asyncState)
        {
            int kikCd = (int)inValues[0];
            string userId = (string)inValues[1];
            string password = (string)inValues[2];
            int userClassification = (int)inValues[3];
            long uniKCd = (long)inValues[4];
            string chunkFileURL = (string)inValues[5];
            return this.BeginGetFileURLData(kikCd, userId, password, userClassification, uniKCd, chunkFileURL, callback, asyncState);
        }

        private object[] OnEndGetFileURLData(IAsyncResult result)
        {
            string errMessage = this.GetDefaultValueForInitialization<string>();
            byte[] byteData = this.GetDefaultValueForInitialization<byte[]>();
            int retVal = this.EndGetFileURLData(out errMessage, out byteData, result);
            return new object[] { errMessage, byteData, retVal };
        }

        private void OnGetFileURLDataCompleted(object state)
        {
            if (this.GetFileURLDataCompleted != null)
            {
                ClientBase<IIACC>.InvokeAsyncCompletedEventArgs e = (ClientBase<IIACC>.InvokeAsyncCompletedEventArgs)state;
                this.GetFileURLDataCompleted(this, new GetFileURLDataCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void GetFileURLDataAsync(int KikCd, string UserId, string Password, int UserClassification, long UniKCd, string ChunkFileURL)
        {
            this.GetFileURLDataAsync(KikCd, UserId, Password, UserClassification, UniKCd, ChunkFileURL, null);
        }

        public void GetFileURLDataAsync(int KikCd, string UserId, string Password, int UserClassification, long UniKCd, string ChunkFileURL, object userState)
        {
            if (this.onBeginGetFileURLDataDelegate == null)
            {
                this.onBeginGetFileURLDataDelegate = new ClientBase<IIACC>.BeginOperationDelegate(this.OnBeginGetFileURLData);
            }
            if (this.onEndGetFileURLDataDelegate == null)
            {
                this.onEndGetFileURLDataDelegate = new ClientBase<IIACC>.EndOperationDelegate(this.OnEndGetFileURLData);
            }
            if (this.onGetFileURLDataCompletedDelegate == null)
            {
                this.onGetFileURLDataCompletedDelegate = new SendOrPostCallback(this.OnGetFileURLDataCompleted);
            }
            base.InvokeAsync(this.onBeginGetFileURLDataDelegate, new object[] { KikCd, UserId, Password, UserClassification, UniKCd, ChunkFileURL }, this.onEndGetFileURLDataDelegate, this.onGetFileURLDataCompletedDelegate, userState);
        }

        public int FileSendStart(out string ErrMessage, out string fsGuid, int KikCd, string UserId, string Password, long UniKCd)
        {
            return this.Channel.FileSendStart(out ErrMessage, out fsGuid, KikCd, UserId, Password, UniKCd);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public IAsyncResult BeginFileSendStart(int KikCd, string UserId, string Password, long UniKCd, AsyncCallback callback, object asyncState)
        {
            return this.Channel.BeginFileSendStart(KikCd, UserId, Password, UniKCd, callback, asyncState);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public int EndFileSendStart(out string ErrMessage, out string fsGuid, IAsyncResult result)
        {
            return this.Channel.EndFileSendStart(out ErrMessage, out fsGuid, result);
        }

        private IAsyncResult OnBeginFileSendStart(object[] inValues, AsyncCallback callback, object asyncState)
        {
            int kikCd = (int)inValues[0];
            string userId = (string)inValues[1];
            string password = (string)inValues[2];
            long uniKCd = (long)inValues[3];
            return this.BeginFileSendStart(kikCd, userId, password, uniKCd, callback, asyncState);
        }

        private object[] OnEndFileSendStart(IAsyncResult result)
        {
            string errMessage = this.GetDefaultValueForInitialization<string>();
            string fsGuid = this.GetDefaultValueForInitialization<string>();
            int retVal = this.EndFileSendStart(out errMessage, out fsGuid, result);
            return new object[] { errMessage, fsGuid, retVal };
        }

        private void OnFileSendStartCompleted(object state)
        {
            if (this.FileSendStartCompleted != null)
            {
                ClientBase<IIACC>.InvokeAsyncCompletedEventArgs e = (ClientBase<IIACC>.InvokeAsyncCompletedEventArgs)state;
                this.FileSendStartCompleted(this, new FileSendStartCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void FileSendStartAsync(int KikCd, string UserId, string Password, long UniKCd)
        {
            this.FileSendStartAsync(KikCd, UserId, Password, UniKCd, null);
        }

        public void FileSendStartAsync(int KikCd, string UserId, string Password, long UniKCd, object userState)
        {
            if (this.onBeginFileSendStartDelegate == null)
            {
                this.onBeginFileSendStartDelegate = new ClientBase<IIACC>.BeginOperationDelegate(this.OnBeginFileSendStart);
            }
            if (this.onEndFileSendStartDelegate == null)
            {
                this.onEndFileSendStartDelegate = new ClientBase<IIACC>.EndOperationDelegate(this.OnEndFileSendStart);
            }
            if (this.onFileSendStartCompletedDelegate == null)
            {
                this.onFileSendStartCompletedDelegate = new SendOrPostCallback(this.OnFileSendStartCompleted);
            }
            base.InvokeAsync(this.onBeginFileSendStartDelegate, new object[] { KikCd, UserId, Password, UniKCd }, this.onEndFileSendStartDelegate, this.onFileSendStartCompletedDelegate, userState);
        }

        public int FileSendDoc(out string ErrMessage, string fsGuid, string fInfo, byte[] fData)
        {
            return this.Channel.FileSendDoc(out ErrMessage, fsGuid, fInfo, fData);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public IAsyncResult BeginFileSendDoc(string fsGuid, string fInfo, byte[] fData, AsyncCallback callback, object asyncState)
        {
            return this.Channel.BeginFileSendDoc(fsGuid, fInfo, fData, callback, asyncState);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public int EndFileSendDoc(out string ErrMessage, IAsyncResult result)
        {
            return this.Channel.EndFileSendDoc(out ErrMessage, result);
        }

        private IAsyncResult OnBeginFileSendDoc(object[] inValues, AsyncCallback callback, object asyncState)
        {
            string fsGuid = (string)inValues[0];
            string fInfo = (string)inValues[1];
            byte[] fData = (byte[])inValues[2];
            return this.BeginFileSendDoc(fsGuid, fInfo, fData, callback, asyncState);
        }

        private object[] OnEndFileSendDoc(IAsyncResult result)
        {
            string errMessage = this.GetDefaultValueForInitialization<string>();
            int retVal = this.EndFileSendDoc(out errMessage, result);
            return new object[] { errMessage, retVal };
        }

        private void OnFileSendDocCompleted(object state)
        {
            if (this.FileSendDocCompleted != null)
            {
                ClientBase<IIACC>.InvokeAsyncCompletedEventArgs e = (ClientBase<IIACC>.InvokeAsyncCompletedEventArgs)state;
                this.FileSendDocCompleted(this, new FileSendDocCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void FileSendDocAsync(string fsGuid, string fInfo, byte[] fData)
        {
            this.FileSendDocAsync(fsGuid, fInfo, fData, null);
        }

        public void FileSendDocAsync(string fsGuid, string fInfo, byte[] fData, object userState)
        {
            if (this.onBeginFileSendDocDelegate == null)
            {
                this.onBeginFileSendDocDelegate = new ClientBase<IIACC>.BeginOperationDelegate(this.OnBeginFileSendDoc);
            }
            if (this.onEndFileSendDocDelegate == null)
            {
                this.onEndFileSendDocDelegate = new ClientBase<IIACC>.EndOperationDelegate(this.OnEndFileSendDoc);
            }
            if (this.onFileSendDocCompletedDelegate == null)
            {
                this.onFileSendDocCompletedDelegate = new SendOrPostCallback(this.OnFileSendDocCompleted);
            }
            base.InvokeAsync(this.onBeginFileSendDocDelegate, new object[] { fsGuid, fInfo, fData }, this.onEndFileSendDocDelegate, this.onFileSendDocCompletedDelegate, userState);
        }

        public int FileSendEnd(out string ErrMessage, string fsGuid, int mode)
        {
            return this.Channel.FileSendEnd(out ErrMessage, fsGuid, mode);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public IAsyncResult BeginFileSendEnd(string fsGuid, int mode, AsyncCallback callback, object asyncState)
        {
            return this.Channel.BeginFileSendEnd(fsGuid, mode, callback, asyncState);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public int EndFileSendEnd(out string ErrMessage, IAsyncResult result)
        {
            return this.Channel.EndFileSendEnd(out ErrMessage, result);
        }

        private IAsyncResult OnBeginFileSendEnd(object[] inValues, AsyncCallback callback, object asyncState)
        {
            string fsGuid = (string)inValues[0];
            int mode = (int)inValues[1];
            return this.BeginFileSendEnd(fsGuid, mode, callback, asyncState);
        }

        private object[] OnEndFileSendEnd(IAsyncResult result)
        {
            string errMessage = this.GetDefaultValueForInitialization<string>();
            int retVal = this.EndFileSendEnd(out errMessage, result);
            return new object[] { errMessage, retVal };
        }

        private void OnFileSendEndCompleted(object state)
        {
            if (this.FileSendEndCompleted != null)
            {
                ClientBase<IIACC>.InvokeAsyncCompletedEventArgs e = (ClientBase<IIACC>.InvokeAsyncCompletedEventArgs)state;
                this.FileSendEndCompleted(this, new FileSendEndCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void FileSendEndAsync(string fsGuid, int mode)
        {
            this.FileSendEndAsync(fsGuid, mode, null);
        }

        public void FileSendEndAsync(string fsGuid, int mode, object userState)
        {
            if (this.onBeginFileSendEndDelegate == null)
            {
                this.onBeginFileSendEndDelegate = new ClientBase<IIACC>.BeginOperationDelegate(this.OnBeginFileSendEnd);
            }
            if (this.onEndFileSendEndDelegate == null)
            {
                this.onEndFileSendEndDelegate = new ClientBase<IIACC>.EndOperationDelegate(this.OnEndFileSendEnd);
            }
            if (this.onFileSendEndCompletedDelegate == null)
            {
                this.onFileSendEndCompletedDelegate = new SendOrPostCallback(this.OnFileSendEndCompleted);
            }
            base.InvokeAsync(this.onBeginFileSendEndDelegate, new object[] { fsGuid, mode }, this.onEndFileSendEndDelegate, this.onFileSendEndCompletedDelegate, userState);
        }

        // バッチ印刷用

        public int BatchPrintSendData(out string Errmsg,
               int Kikcd, string UserId, string Pass, byte[] ByteData,
               int Order_no, string Order_sub_no_list)
        {
            return this.Channel.BatchPrintSendData(out Errmsg,
                Kikcd, UserId, Pass, ByteData, Order_no, Order_sub_no_list);
        }

        public int BatchPrintGetPdfList(out string reslut, int kikcd, string userid, string pass, int targetkikcd, int order_no, int? order_sub_no)
        {
            return this.Channel.BatchPrintGetPdfList(out reslut,
                kikcd, userid, pass, targetkikcd, order_no, order_sub_no);
        }

        public int BatchPrintDownloadData(out byte[] Bytedata, out string ErrMsg, int Kikcd, string UserId, string Pass, string FileUri)
        {
            return this.Channel.BatchPrintDownloadData(out Bytedata, out ErrMsg,
                Kikcd, UserId, Pass, FileUri);
        }


        /// <summary>
        /// ファイルのダウンロードを行います。
        /// 使用するには十分なメモリーがPC上にあることを前提とします。
        /// </summary>
        /// <param name="cancellationToken">処理のキャンセルを行うためのトークン情報</param>
        /// <param name="ctx">DSAMコンテキストデータ</param>
        /// <param name="uniKCd">検体固有ID</param>
        /// <param name="file">ダウンロードファイル情報</param>
        /// <param name="destPath">保存先のファイルパス</param>
        [Obsolete("AC11500182により使わないようにした.")]
        public SimpleResult GetFileURLDataEx(
            Cancelable cancellationToken, DsamContext ctx, long uniKCd, DsamFile file, string destPath)
        {
            if (cancellationToken.IsCancellationRequested)
            {
                cancellationToken.ThrowCancelledException();
            }

            using (var fs = new FileStream(destPath, FileMode.Create, FileAccess.Write))
            {
                var errMsg = string.Empty;
                DsamResultCode ret = Constants.DsamResultCode.Succeeded;
                foreach (var chunk in file.ChunkFileList.OrderBy(item => item.ChunkFileIndex))
                {
                    var asyncResult = this.BeginGetFileURLData(ctx.KikCd, ctx.UserId, ctx.Password,
                                                 (int)ctx.UserClass, uniKCd, chunk.ChunkFileURL, null, null);
                    var waitHandleIndex = WaitHandle.WaitAny(
                        new WaitHandle[] { asyncResult.AsyncWaitHandle, cancellationToken.CancellationWaitHandle },
                        ConfigHelper.Default.Timeout.Add(new TimeSpan(0, 0, 20)));
                    if (waitHandleIndex == System.Threading.WaitHandle.WaitTimeout)
                    {
                        throw new TimeoutException("wait timeout");
                    }
                    if (cancellationToken.IsCancellationRequested)
                    {
                        cancellationToken.ThrowCancelledException();
                    }
                    byte[] buffer;
                    ret = (this.EndGetFileURLData(out errMsg, out buffer, asyncResult)).ToDsamResultCode();
                    if (ret != Constants.DsamResultCode.Succeeded)
                    {
                        return new SimpleResult() { ErrCode = ret, ErrMessage = errMsg };
                    }
                    fs.Write(buffer, 0, buffer.Length);
                }
                return new SimpleResult() { ErrCode = ret, ErrMessage = errMsg };
            }
        }

        /// <summary>
        /// ファイルのダウンロードを行います。
        /// 使用するには十分なメモリーがPC上にあることを前提とします。
        /// </summary>
        /// <param name="cancellationToken">処理のキャンセルを行うためのトークン情報</param>
        /// <param name="ctx">DSAMコンテキストデータ</param>
        /// <param name="uniKCd">検体固有ID</param>
        /// <param name="chukFileURL">ダウンロードファイル情報のURL</param>
        public SimpleResult GetFileURLDataEx2(
            Cancelable cancellationToken, DsamContext ctx, long uniKCd, string chukFileURL, out byte[] buffer)
        {
            var asyncResult = this.BeginGetFileURLData(ctx.KikCd, ctx.UserId, ctx.Password,
                                     (int)ctx.UserClass, uniKCd, chukFileURL, null, null);
            var waitHandleIndex = WaitHandle.WaitAny(
                new WaitHandle[] { asyncResult.AsyncWaitHandle, cancellationToken.CancellationWaitHandle },
                ConfigHelper.Default.Timeout.Add(new TimeSpan(0, 0, 20)));
            if (waitHandleIndex == System.Threading.WaitHandle.WaitTimeout)
            {
                throw new TimeoutException("wait timeout");
            }
            if (cancellationToken.IsCancellationRequested)
            {
                cancellationToken.ThrowCancelledException();
            }
            var errMsg = string.Empty;
            var ret = (this.EndGetFileURLData(out errMsg, out buffer, asyncResult)).ToDsamResultCode();
            return new SimpleResult() { ErrCode = ret, ErrMessage = errMsg };
        }

        /// <summary>
        /// ファイルのアップロードを行います。
        /// 使用するには十分なメモリーがPC上にあることを前提とします。
        /// </summary>
        /// <param name="cancellationToken">処理のキャンセルを行うためのトークン情報</param>
        /// <param name="ctx">DSAMコンテキストデータ</param>
        /// <param name="uniKCd">検体固有ID</param>
        /// <param name="uploadId">アップロードID</param>
        /// <param name="filePath">アップロードするファイルパス</param>
        /// <param name="fileType">ファイル種別コード</param>
        [Obsolete("AC11500182により使わないようにした.")]
        public SimpleResult SendFileEx(
            Cancelable cancellationToken, DsamContext ctx, long uniKCd, string uploadId, string filePath, int fileType)
        {
            if (cancellationToken.IsCancellationRequested)
            {
                cancellationToken.ThrowCancelledException();
            }

            using (var fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                string errMsg = string.Empty;
                DsamResultCode ret = DsamResultCode.Succeeded;
                var length = fs.Length;
                var ttlCnt = length / ConfigHelper.Default.SplitSize;
                ttlCnt = (length % ConfigHelper.Default.SplitSize) > 0 ? ttlCnt + 1 : ttlCnt;
                var index = 1;
                foreach (var chunk in fs.IterateChunk(ConfigHelper.Default.SplitSize))
                {
                    var asyncResult = this.BeginSendFile(ctx.KikCd, ctx.UserId,
                                                  ctx.Password, (int)ctx.UserClass, uniKCd, uploadId,
                                                  fileType, (int)length, (int)ttlCnt, index, chunk.Length, chunk, null, null);
                    var waitHandleIndex = WaitHandle.WaitAny(
                        new WaitHandle[] { asyncResult.AsyncWaitHandle, cancellationToken.CancellationWaitHandle },
                        ConfigHelper.Default.Timeout.Add(new TimeSpan(0, 0, 20)));
                    if (waitHandleIndex == System.Threading.WaitHandle.WaitTimeout)
                    {
                        throw new TimeoutException("wait timeout");
                    }
                    if (cancellationToken.IsCancellationRequested)
                    {
                        cancellationToken.ThrowCancelledException();
                    }
                    ret = (this.EndSendFile(out errMsg, asyncResult)).ToDsamResultCode();
                    if (ret != Constants.DsamResultCode.Succeeded)
                    {
                        return new SimpleResult() { ErrCode = ret, ErrMessage = errMsg };
                    }
                    index++;
                }
                if (index <= 1)
                {
                    throw new DsamException("ファイル送信に失敗しました");
                }
                return new SimpleResult() { ErrCode = ret, ErrMessage = errMsg };
            }
        }

        /// <summary>
        /// ファイルのアップロードを行います。
        /// </summary>
        /// <param name="cancellationToken">処理のキャンセルを行うためのトークン情報</param>
        /// <param name="ctx">DSAMコンテキストデータ</param>
        /// <param name="uniKCd">検体固有ID</param>
        /// <param name="uploadId">アップロードID</param>
        /// <param name="fileType">ファイル種別コード</param>
        public SimpleResult SendFileEx2(
            Cancelable cancellationToken, DsamContext ctx,
            long uniKCd, string uploadId, int fileType, int fileSize, int fileCount, int idx, byte[] chunk)
        {
            var asyncResult = this.BeginSendFile(ctx.KikCd, ctx.UserId,
                                          ctx.Password, (int)ctx.UserClass,
                                          uniKCd, uploadId,
                                          fileType, fileSize, fileCount, idx, chunk.Length, chunk, null, null);
            var waitHandleIndex = WaitHandle.WaitAny(
                new WaitHandle[] { asyncResult.AsyncWaitHandle, cancellationToken.CancellationWaitHandle },
                ConfigHelper.Default.Timeout.Add(new TimeSpan(0, 0, 20)));
            if (waitHandleIndex == System.Threading.WaitHandle.WaitTimeout)
            {
                throw new TimeoutException("wait timeout");
            }
            if (cancellationToken.IsCancellationRequested)
            {
                cancellationToken.ThrowCancelledException();
            }
            string errMsg;
            var ret = this.EndSendFile(out errMsg, asyncResult).ToDsamResultCode();
            return new SimpleResult() { ErrCode = ret, ErrMessage = errMsg };
        }

        public SimpleResult UploadStartEx(out string uploadId, DsamContext ctx, long uniKCd, SyncMode syncMode)
        {
            string errMsg;
            var ret = (this.UploadStart(out errMsg, out uploadId, ctx.KikCd, ctx.UserId,
                                        ctx.Password, (int)ctx.UserClass, uniKCd, (byte)syncMode, PCInfoMgr.GetPCName())).ToDsamResultCode();
            return new SimpleResult() { ErrCode = ret, ErrMessage = errMsg };
        }

        public SimpleResult UploadEndEx(DsamContext ctx, long uniKCd, string uploadId, UploadMode uploadMode)
        {
            string errMsg;
            var ret = (this.UploadEnd(out errMsg, ctx.KikCd, ctx.UserId, ctx.Password,
                                      (int)ctx.UserClass, uniKCd, uploadId, (int)uploadMode)).ToDsamResultCode();
            return new SimpleResult() { ErrCode = ret, ErrMessage = errMsg };
        }

        public SimpleResult KanyoDataUpdateEx(DsamContext ctx, string uploadId, Kanyo kanyo)
        {
            string errMsg;
            var ret = (this.KanyoDataUpdate(out errMsg,
                                                ctx.KikCd, ctx.UserId, ctx.Password, (int)ctx.UserClass, uploadId,
                                                kanyo.KshCode, kanyo.KshName, kanyo.UniKCd,
                                                (byte)kanyo.HojinKojinKubun, kanyo.KimatsuDate, kanyo.SchemaVersion, kanyo.Bikou)).ToDsamResultCode();
            return new SimpleResult() { ErrCode = ret, ErrMessage = errMsg };
        }

        public SimpleResult GetFileListEx(out string dsamFileJson, DsamContext ctx, long uniKCd, SyncMode syncMode)
        {
            string errMsg;
            var ret = (this.GetFileList(out errMsg, out dsamFileJson,
                                        ctx.KikCd, ctx.UserId, ctx.Password, (int)ctx.UserClass, uniKCd, (byte)syncMode, PCInfoMgr.GetPCName())).ToDsamResultCode();
            return new SimpleResult() { ErrCode = ret, ErrMessage = errMsg };
        }

        public SimpleResult SyncCancelEx(DsamContext ctx, long uniKCd)
        {
            string errMsg;
            var ret = (this.SyncCancel(out errMsg, ctx.KikCd, ctx.UserId,
                                       ctx.Password, (int)ctx.UserClass, uniKCd)).ToDsamResultCode();
            return new SimpleResult() { ErrCode = ret, ErrMessage = errMsg };
        }

        // バッチ印刷
        public SimpleResult BatchPrintSendData(DsamContext ctx, byte[] PdfData,
               int order_no, string order_sub_no_list)
        {
            string errMsg;
            var ret = (this.BatchPrintSendData(out errMsg,
                    ctx.KikCd, ctx.UserId, ctx.Password, PdfData,
                    order_no, order_sub_no_list)).ToDsamResultCode();

            return new SimpleResult() { ErrCode = ret, ErrMessage = errMsg };
        }

        public SimpleResult BatchPrintGetPdfList(out string dsamFileJson, DsamContext ctx,
            int targetkikcd, int order_no, int? order_sub_no)
        {
            var ret = (this.BatchPrintGetPdfList(out dsamFileJson,
                ctx.KikCd, ctx.UserId, ctx.Password,
                targetkikcd, order_no, order_sub_no)).ToDsamResultCode();

            return new SimpleResult() { ErrCode = ret};

        }

        public SimpleResult BatchPrintDownloadData(DsamContext ctx,
            string FileUri, out byte[] buffer)
        {
            string errMsg;
            var ret = (this.BatchPrintDownloadData(out buffer, out errMsg,
                ctx.KikCd, ctx.UserId, ctx.Password, FileUri)).ToDsamResultCode();

            return new SimpleResult() { ErrCode = ret, ErrMessage = errMsg };
        }

        public SimpleResult FileSendStart(out string fsGuid, DsamContext ctx, long uniKCd)
        {
            string errMsg;
            var ret = (this.FileSendStart(out errMsg, out fsGuid,
                                              ctx.KikCd, ctx.UserId, ctx.Password, uniKCd)).ToDsamResultCode();
            return new SimpleResult() { ErrCode = ret, ErrMessage = errMsg };
        }

        public SimpleResult FileSendDoc(string fsGuid, string fInfo, byte[] fData)
        {
            string errMsg;
            var ret = (this.FileSendDoc(out errMsg, fsGuid, fInfo, fData)).ToDsamResultCode();
            return new SimpleResult() { ErrCode = ret, ErrMessage = errMsg };
        }

        public SimpleResult FileSendEnd(string fsGuid, UploadMode uploadMode)
        {
            string errMsg;
            var ret = (this.FileSendEnd(out errMsg, fsGuid, (int)uploadMode)).ToDsamResultCode();
            return new SimpleResult() { ErrCode = ret, ErrMessage = errMsg };
        }
    }
}
