using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace Evnevo.CSAM.WebReference
{
    [DebuggerStepThrough]
    [WebServiceBinding(Name = "BasicHttpBinding_ICSAMS", Namespace = "http://tempuri.org/")]
    [GeneratedCode("System.Web.Services", "4.0.30319.1")]
    [DesignerCategory("code")]
    public partial class CSAMS : SoapHttpClientProtocol
    {
        private SendOrPostCallback AuthenticateOperationCompleted;
        private SendOrPostCallback IsExistUserOperationCompleted;
        private SendOrPostCallback AddUserOperationCompleted;
        private SendOrPostCallback SendFileOperationCompleted;
        private SendOrPostCallback GetUseOnlineStorateSizeOperationCompleted;
        private SendOrPostCallback GetFileListOperationCompleted;
        private SendOrPostCallback GetFileOperationCompleted;
        private SendOrPostCallback GetFileOneDataListOperationCompleted;
        private SendOrPostCallback GetFileURLDataOperationCompleted;
        private SendOrPostCallback CheckFileExistOperationCompleted;
        private SendOrPostCallback GetUserInfoOperationCompleted;
        private SendOrPostCallback CheckSCloudUserOperationCompleted;
        private SendOrPostCallback Auth_SCloudOperationCompleted;
        private SendOrPostCallback IsExistSClouduserOperationCompleted;
        private SendOrPostCallback IsExistSClouduser2OperationCompleted;
        private SendOrPostCallback IsExistSClouduser3OperationCompleted;
        private SendOrPostCallback AddSCloudUserOperationCompleted;
        private SendOrPostCallback ChangeSCloudPassOperationCompleted;
        private SendOrPostCallback GetSerialNoOperationCompleted;
        private SendOrPostCallback GetMaxStorageVolOperationCompleted;
        private SendOrPostCallback GetUseStorageVolOperationCompleted;
        private SendOrPostCallback CheckStorageVolOperationCompleted;
        private SendOrPostCallback CreateSerialListOperationCompleted;
        private SendOrPostCallback CancelSendFileOperationCompleted;
        private SendOrPostCallback ChangeSADBPassOperationCompleted;
        private SendOrPostCallback GetSerialListOperationCompleted;
        private SendOrPostCallback DeleteFileOperationCompleted;
        private SendOrPostCallback DeleteFilesOperationCompleted;

        private bool useDefaultCredentialsSetExplicitly;

        public CSAMS()
        {
            this.Url = global::Evnevo.CSAM.Properties.Settings.Default.CSAM_WebReference_CSAMS;
            if (this.IsLocalFileSystemWebService(this.Url))
            {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else
            {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }

        public new string Url
        {
            get
            {
                return base.Url;
            }
            set
            {
                if (this.IsLocalFileSystemWebService(base.Url)
                    && !this.useDefaultCredentialsSetExplicitly
                    && !this.IsLocalFileSystemWebService(value))
                {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }

        public new bool UseDefaultCredentials
        {
            get
            {
                return base.UseDefaultCredentials;
            }
            set
            {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }

        public event AuthenticateCompletedEventHandler AuthenticateCompleted;
        public event IsExistUserCompletedEventHandler IsExistUserCompleted;
        public event AddUserCompletedEventHandler AddUserCompleted;
        public event SendFileCompletedEventHandler SendFileCompleted;
        public event GetUseOnlineStorateSizeCompletedEventHandler GetUseOnlineStorateSizeCompleted;
        public event GetFileListCompletedEventHandler GetFileListCompleted;
        public event GetFileCompletedEventHandler GetFileCompleted;
        public event GetFileOneDataListCompletedEventHandler GetFileOneDataListCompleted;
        public event GetFileURLDataCompletedEventHandler GetFileURLDataCompleted;
        public event CheckFileExistCompletedEventHandler CheckFileExistCompleted;
        public event GetUserInfoCompletedEventHandler GetUserInfoCompleted;
        public event CheckSCloudUserCompletedEventHandler CheckSCloudUserCompleted;
        public event Auth_SCloudCompletedEventHandler Auth_SCloudCompleted;
        public event IsExistSClouduserCompletedEventHandler IsExistSClouduserCompleted;
        public event IsExistSClouduser2CompletedEventHandler IsExistSClouduser2Completed;
        public event IsExistSClouduser3CompletedEventHandler IsExistSClouduser3Completed;
        public event AddSCloudUserCompletedEventHandler AddSCloudUserCompleted;
        public event ChangeSCloudPassCompletedEventHandler ChangeSCloudPassCompleted;
        public event GetSerialNoCompletedEventHandler GetSerialNoCompleted;
        public event GetMaxStorageVolCompletedEventHandler GetMaxStorageVolCompleted;
        public event GetUseStorageVolCompletedEventHandler GetUseStorageVolCompleted;
        public event CheckStorageVolCompletedEventHandler CheckStorageVolCompleted;
        public event CreateSerialListCompletedEventHandler CreateSerialListCompleted;
        public event CancelSendFileCompletedEventHandler CancelSendFileCompleted;
        public event ChangeSADBPassCompletedEventHandler ChangeSADBPassCompleted;
        public event GetSerialListCompletedEventHandler GetSerialListCompleted;
        public event DeleteFileCompletedEventHandler DeleteFileCompleted;
        public event DeleteFilesCompletedEventHandler DeleteFilesCompleted;

        // ---------------- Authenticate ----------------

        [SoapDocumentMethod("http://tempuri.org/ICSAMS/Authenticate", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement(IsNullable = true)]
        public string Authenticate([XmlElement(IsNullable = true)] string szSerialKey, [XmlElement(IsNullable = true)] string szPassword, [XmlElement(IsNullable = true)] string szSCloudID, out SCloudUserStruct userinfo, [XmlElement(IsNullable = true)] out string szReceivedSCloudID)
        {
            object[] results = this.Invoke("Authenticate", new object[] { szSerialKey, szPassword, szSCloudID });
            userinfo = (SCloudUserStruct)results[1];
            szReceivedSCloudID = (string)results[2];
            return (string)results[0];
        }

        public void AuthenticateAsync(string szSerialKey, string szPassword, string szSCloudID)
        {
            this.AuthenticateAsync(szSerialKey, szPassword, szSCloudID, null);
        }

        public void AuthenticateAsync(string szSerialKey, string szPassword, string szSCloudID, object userState)
        {
            if (this.AuthenticateOperationCompleted == null)
            {
                this.AuthenticateOperationCompleted = new SendOrPostCallback(this.OnAuthenticateOperationCompleted);
            }
            this.InvokeAsync("Authenticate", new object[] { szSerialKey, szPassword, szSCloudID }, this.AuthenticateOperationCompleted, userState);
        }

        private void OnAuthenticateOperationCompleted(object arg)
        {
            if (this.AuthenticateCompleted != null)
            {
                InvokeCompletedEventArgs invokeArgs = (InvokeCompletedEventArgs)arg;
                this.AuthenticateCompleted(this, new AuthenticateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        // ---------------- IsExistUser ----------------

        [SoapDocumentMethod("http://tempuri.org/ICSAMS/IsExistUser", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement(IsNullable = true)]
        public string IsExistUser([XmlElement(IsNullable = true)] string szSerialKey)
        {
            object[] results = this.Invoke("IsExistUser", new object[] { szSerialKey });
            return (string)results[0];
        }

        public void IsExistUserAsync(string szSerialKey)
        {
            this.IsExistUserAsync(szSerialKey, null);
        }

        public void IsExistUserAsync(string szSerialKey, object userState)
        {
            if (this.IsExistUserOperationCompleted == null)
            {
                this.IsExistUserOperationCompleted = new SendOrPostCallback(this.OnIsExistUserOperationCompleted);
            }
            this.InvokeAsync("IsExistUser", new object[] { szSerialKey }, this.IsExistUserOperationCompleted, userState);
        }

        private void OnIsExistUserOperationCompleted(object arg)
        {
            if (this.IsExistUserCompleted != null)
            {
                InvokeCompletedEventArgs invokeArgs = (InvokeCompletedEventArgs)arg;
                this.IsExistUserCompleted(this, new IsExistUserCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        // ---------------- AddUser ----------------

        [SoapDocumentMethod("http://tempuri.org/ICSAMS/AddUser", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement(IsNullable = true)]
        public string AddUser(SCloudUserStruct userInfo, [XmlElement(IsNullable = true)] string sAddType, [XmlElement(IsNullable = true)] ref string szSCloudID)
        {
            object[] results = this.Invoke("AddUser", new object[] { userInfo, sAddType, szSCloudID });
            szSCloudID = (string)results[1];
            return (string)results[0];
        }

        public void AddUserAsync(SCloudUserStruct userInfo, string sAddType, string szSCloudID)
        {
            this.AddUserAsync(userInfo, sAddType, szSCloudID, null);
        }

        public void AddUserAsync(SCloudUserStruct userInfo, string sAddType, string szSCloudID, object userState)
        {
            if (this.AddUserOperationCompleted == null)
            {
                this.AddUserOperationCompleted = new SendOrPostCallback(this.OnAddUserOperationCompleted);
            }
            this.InvokeAsync("AddUser", new object[] { userInfo, sAddType, szSCloudID }, this.AddUserOperationCompleted, userState);
        }

        private void OnAddUserOperationCompleted(object arg)
        {
            if (this.AddUserCompleted != null)
            {
                InvokeCompletedEventArgs invokeArgs = (InvokeCompletedEventArgs)arg;
                this.AddUserCompleted(this, new AddUserCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        // ---------------- SendFile ----------------

        [SoapDocumentMethod("http://tempuri.org/ICSAMS/SendFile", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement(IsNullable = true)]
        public string SendFile(
            [XmlElement(IsNullable = true)] string szSerialKey,
            [XmlElement(IsNullable = true)] string szPassword,
            [XmlElement(IsNullable = true)] string szSCloudID,
            [XmlElement(IsNullable = true)] string szProductInfo,
            [XmlElement(IsNullable = true)] string szFileName,
            DateTime dtNowTime,
            [XmlIgnore] bool dtNowTimeSpecified,
            [XmlElement(IsNullable = true)] string szCompany,
            long lFileDate,
            [XmlIgnore] bool lFileDateSpecified,
            long lFileTime,
            [XmlIgnore] bool lFileTimeSpecified,
            int nFileType,
            [XmlIgnore] bool nFileTypeSpecified,
            [XmlElement(IsNullable = true)] string szKshCode,
            [XmlElement(IsNullable = true)] string szKshId,
            [XmlElement(IsNullable = true)] string szDataId,
            [XmlElement(IsNullable = true)] string szFileInfo,
            [XmlElement(DataType = "base64Binary", IsNullable = true)] byte[] byFileData,
            [XmlElement(IsNullable = true)] string szFileSize,
            int nIndex,
            [XmlIgnore] bool nIndexSpecified,
            int nMax,
            [XmlIgnore] bool nMaxSpecified,
            [XmlElement(IsNullable = true)] string szIconImage,
            [XmlElement(IsNullable = true)] string FileSize)
        {
            object[] results = this.Invoke("SendFile", new object[] {
                szSerialKey, szPassword, szSCloudID, szProductInfo, szFileName,
                dtNowTime, dtNowTimeSpecified, szCompany,
                lFileDate, lFileDateSpecified, lFileTime, lFileTimeSpecified,
                nFileType, nFileTypeSpecified,
                szKshCode, szKshId, szDataId, szFileInfo, byFileData, szFileSize,
                nIndex, nIndexSpecified, nMax, nMaxSpecified,
                szIconImage, FileSize });
            return (string)results[0];
        }

        public void SendFileAsync(string szSerialKey, string szPassword, string szSCloudID, string szProductInfo, string szFileName, DateTime dtNowTime, bool dtNowTimeSpecified, string szCompany, long lFileDate, bool lFileDateSpecified, long lFileTime, bool lFileTimeSpecified, int nFileType, bool nFileTypeSpecified, string szKshCode, string szKshId, string szDataId, string szFileInfo, byte[] byFileData, string szFileSize, int nIndex, bool nIndexSpecified, int nMax, bool nMaxSpecified, string szIconImage, string FileSize)
        {
            this.SendFileAsync(szSerialKey, szPassword, szSCloudID, szProductInfo, szFileName, dtNowTime, dtNowTimeSpecified, szCompany, lFileDate, lFileDateSpecified, lFileTime, lFileTimeSpecified, nFileType, nFileTypeSpecified, szKshCode, szKshId, szDataId, szFileInfo, byFileData, szFileSize, nIndex, nIndexSpecified, nMax, nMaxSpecified, szIconImage, FileSize, null);
        }

        public void SendFileAsync(string szSerialKey, string szPassword, string szSCloudID, string szProductInfo, string szFileName, DateTime dtNowTime, bool dtNowTimeSpecified, string szCompany, long lFileDate, bool lFileDateSpecified, long lFileTime, bool lFileTimeSpecified, int nFileType, bool nFileTypeSpecified, string szKshCode, string szKshId, string szDataId, string szFileInfo, byte[] byFileData, string szFileSize, int nIndex, bool nIndexSpecified, int nMax, bool nMaxSpecified, string szIconImage, string FileSize, object userState)
        {
            if (this.SendFileOperationCompleted == null)
            {
                this.SendFileOperationCompleted = new SendOrPostCallback(this.OnSendFileOperationCompleted);
            }
            this.InvokeAsync("SendFile", new object[] {
                szSerialKey, szPassword, szSCloudID, szProductInfo, szFileName,
                dtNowTime, dtNowTimeSpecified, szCompany,
                lFileDate, lFileDateSpecified, lFileTime, lFileTimeSpecified,
                nFileType, nFileTypeSpecified,
                szKshCode, szKshId, szDataId, szFileInfo, byFileData, szFileSize,
                nIndex, nIndexSpecified, nMax, nMaxSpecified,
                szIconImage, FileSize }, this.SendFileOperationCompleted, userState);
        }

        private void OnSendFileOperationCompleted(object arg)
        {
            if (this.SendFileCompleted != null)
            {
                InvokeCompletedEventArgs invokeArgs = (InvokeCompletedEventArgs)arg;
                this.SendFileCompleted(this, new SendFileCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        // ---------------- GetUseOnlineStorateSize ----------------

        [SoapDocumentMethod("http://tempuri.org/ICSAMS/GetUseOnlineStorateSize", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement(IsNullable = true)]
        public string GetUseOnlineStorateSize([XmlElement(IsNullable = true)] string szSerialKey, [XmlElement(IsNullable = true)] string szPassword, [XmlElement(IsNullable = true)] string szSCloudID, out long nFileSize, [XmlIgnore] out bool nFileSizeSpecified)
        {
            object[] results = this.Invoke("GetUseOnlineStorateSize", new object[] { szSerialKey, szPassword, szSCloudID });
            nFileSize = (long)results[1];
            nFileSizeSpecified = (bool)results[2];
            return (string)results[0];
        }

        public void GetUseOnlineStorateSizeAsync(string szSerialKey, string szPassword, string szSCloudID)
        {
            this.GetUseOnlineStorateSizeAsync(szSerialKey, szPassword, szSCloudID, null);
        }

        public void GetUseOnlineStorateSizeAsync(string szSerialKey, string szPassword, string szSCloudID, object userState)
        {
            if (this.GetUseOnlineStorateSizeOperationCompleted == null)
            {
                this.GetUseOnlineStorateSizeOperationCompleted = new SendOrPostCallback(this.OnGetUseOnlineStorateSizeOperationCompleted);
            }
            this.InvokeAsync("GetUseOnlineStorateSize", new object[] { szSerialKey, szPassword, szSCloudID }, this.GetUseOnlineStorateSizeOperationCompleted, userState);
        }

        private void OnGetUseOnlineStorateSizeOperationCompleted(object arg)
        {
            if (this.GetUseOnlineStorateSizeCompleted != null)
            {
                InvokeCompletedEventArgs invokeArgs = (InvokeCompletedEventArgs)arg;
                this.GetUseOnlineStorateSizeCompleted(this, new GetUseOnlineStorateSizeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        // ---------------- GetFileList ----------------

        [SoapDocumentMethod("http://tempuri.org/ICSAMS/GetFileList", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement(IsNullable = true)]
        public string GetFileList([XmlElement(IsNullable = true)] string szSerialKey, [XmlElement(IsNullable = true)] string szPassword, [XmlElement(IsNullable = true)] string szSCloudID, [XmlElement(IsNullable = true)] string szProductInfo, int nFileType, [XmlIgnore] bool nFileTypeSpecified, [XmlElement(IsNullable = true)] out string szIsDataExist, [XmlElement(IsNullable = true)] out string szJson)
        {
            object[] results = this.Invoke("GetFileList", new object[] { szSerialKey, szPassword, szSCloudID, szProductInfo, nFileType, nFileTypeSpecified });
            szIsDataExist = (string)results[1];
            szJson = (string)results[2];
            return (string)results[0];
        }

        public void GetFileListAsync(string szSerialKey, string szPassword, string szSCloudID, string szProductInfo, int nFileType, bool nFileTypeSpecified)
        {
            this.GetFileListAsync(szSerialKey, szPassword, szSCloudID, szProductInfo, nFileType, nFileTypeSpecified, null);
        }

        public void GetFileListAsync(string szSerialKey, string szPassword, string szSCloudID, string szProductInfo, int nFileType, bool nFileTypeSpecified, object userState)
        {
            if (this.GetFileListOperationCompleted == null)
            {
                this.GetFileListOperationCompleted = new SendOrPostCallback(this.OnGetFileListOperationCompleted);
            }
            this.InvokeAsync("GetFileList", new object[] { szSerialKey, szPassword, szSCloudID, szProductInfo, nFileType, nFileTypeSpecified }, this.GetFileListOperationCompleted, userState);
        }

        private void OnGetFileListOperationCompleted(object arg)
        {
            if (this.GetFileListCompleted != null)
            {
                InvokeCompletedEventArgs invokeArgs = (InvokeCompletedEventArgs)arg;
                this.GetFileListCompleted(this, new GetFileListCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        // ---------------- GetFile ----------------

        [SoapDocumentMethod("http://tempuri.org/ICSAMS/GetFile", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement(IsNullable = true)]
        public string GetFile([XmlElement(IsNullable = true)] string szSerialKey, [XmlElement(IsNullable = true)] string szPassword, [XmlElement(IsNullable = true)] string szSCloudID, [XmlElement(IsNullable = true)] string szProductInfo, int nFileType, [XmlIgnore] bool nFileTypeSpecified, [XmlElement(IsNullable = true)] string szFileName, [XmlArray(IsNullable = true)] [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays", DataType = "base64Binary")] out byte[][] LstbyteData)
        {
            object[] results = this.Invoke("GetFile", new object[] { szSerialKey, szPassword, szSCloudID, szProductInfo, nFileType, nFileTypeSpecified, szFileName });
            LstbyteData = (byte[][])results[1];
            return (string)results[0];
        }

        public void GetFileAsync(string szSerialKey, string szPassword, string szSCloudID, string szProductInfo, int nFileType, bool nFileTypeSpecified, string szFileName)
        {
            this.GetFileAsync(szSerialKey, szPassword, szSCloudID, szProductInfo, nFileType, nFileTypeSpecified, szFileName, null);
        }

        public void GetFileAsync(string szSerialKey, string szPassword, string szSCloudID, string szProductInfo, int nFileType, bool nFileTypeSpecified, string szFileName, object userState)
        {
            if (this.GetFileOperationCompleted == null)
            {
                this.GetFileOperationCompleted = new SendOrPostCallback(this.OnGetFileOperationCompleted);
            }
            this.InvokeAsync("GetFile", new object[] { szSerialKey, szPassword, szSCloudID, szProductInfo, nFileType, nFileTypeSpecified, szFileName }, this.GetFileOperationCompleted, userState);
        }

        private void OnGetFileOperationCompleted(object arg)
        {
            if (this.GetFileCompleted != null)
            {
                InvokeCompletedEventArgs invokeArgs = (InvokeCompletedEventArgs)arg;
                this.GetFileCompleted(this, new GetFileCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        // ---------------- GetFileOneDataList ----------------

        [SoapDocumentMethod("http://tempuri.org/ICSAMS/GetFileOneDataList", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement(IsNullable = true)]
        public string GetFileOneDataList([XmlElement(IsNullable = true)] string szSerialKey, [XmlElement(IsNullable = true)] string szPassword, [XmlElement(IsNullable = true)] string szSCloudID, [XmlElement(IsNullable = true)] string szProductInfo, int nFileType, [XmlIgnore] bool nFileTypeSpecified, [XmlElement(IsNullable = true)] string szFileName, [XmlArray(IsNullable = true)] [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")] out string[] LstFileList)
        {
            object[] results = this.Invoke("GetFileOneDataList", new object[] { szSerialKey, szPassword, szSCloudID, szProductInfo, nFileType, nFileTypeSpecified, szFileName });
            LstFileList = (string[])results[1];
            return (string)results[0];
        }

        public void GetFileOneDataListAsync(string szSerialKey, string szPassword, string szSCloudID, string szProductInfo, int nFileType, bool nFileTypeSpecified, string szFileName)
        {
            this.GetFileOneDataListAsync(szSerialKey, szPassword, szSCloudID, szProductInfo, nFileType, nFileTypeSpecified, szFileName, null);
        }

        public void GetFileOneDataListAsync(string szSerialKey, string szPassword, string szSCloudID, string szProductInfo, int nFileType, bool nFileTypeSpecified, string szFileName, object userState)
        {
            if (this.GetFileOneDataListOperationCompleted == null)
            {
                this.GetFileOneDataListOperationCompleted = new SendOrPostCallback(this.OnGetFileOneDataListOperationCompleted);
            }
            this.InvokeAsync("GetFileOneDataList", new object[] { szSerialKey, szPassword, szSCloudID, szProductInfo, nFileType, nFileTypeSpecified, szFileName }, this.GetFileOneDataListOperationCompleted, userState);
        }

        private void OnGetFileOneDataListOperationCompleted(object arg)
        {
            if (this.GetFileOneDataListCompleted != null)
            {
                InvokeCompletedEventArgs invokeArgs = (InvokeCompletedEventArgs)arg;
                this.GetFileOneDataListCompleted(this, new GetFileOneDataListCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        // ---------------- GetFileURLData ----------------

        [SoapDocumentMethod("http://tempuri.org/ICSAMS/GetFileURLData", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement(IsNullable = true)]
        public string GetFileURLData([XmlElement(IsNullable = true)] string szSerialKey, [XmlElement(IsNullable = true)] string szPassword, [XmlElement(IsNullable = true)] string szSCloudID, [XmlElement(IsNullable = true)] string szProductInfo, int nFileType, [XmlIgnore] bool nFileTypeSpecified, [XmlElement(IsNullable = true)] string szFileName, [XmlElement(IsNullable = true)] string szBlobURL, [XmlElement(DataType = "base64Binary", IsNullable = true)] out byte[] byteData)
        {
            object[] results = this.Invoke("GetFileURLData", new object[] { szSerialKey, szPassword, szSCloudID, szProductInfo, nFileType, nFileTypeSpecified, szFileName, szBlobURL });
            byteData = (byte[])results[1];
            return (string)results[0];
        }

        public void GetFileURLDataAsync(string szSerialKey, string szPassword, string szSCloudID, string szProductInfo, int nFileType, bool nFileTypeSpecified, string szFileName, string szBlobURL)
        {
            this.GetFileURLDataAsync(szSerialKey, szPassword, szSCloudID, szProductInfo, nFileType, nFileTypeSpecified, szFileName, szBlobURL, null);
        }

        public void GetFileURLDataAsync(string szSerialKey, string szPassword, string szSCloudID, string szProductInfo, int nFileType, bool nFileTypeSpecified, string szFileName, string szBlobURL, object userState)
        {
            if (this.GetFileURLDataOperationCompleted == null)
            {
                this.GetFileURLDataOperationCompleted = new SendOrPostCallback(this.OnGetFileURLDataOperationCompleted);
            }
            this.InvokeAsync("GetFileURLData", new object[] { szSerialKey, szPassword, szSCloudID, szProductInfo, nFileType, nFileTypeSpecified, szFileName, szBlobURL }, this.GetFileURLDataOperationCompleted, userState);
        }

        private void OnGetFileURLDataOperationCompleted(object arg)
        {
            if (this.GetFileURLDataCompleted != null)
            {
                InvokeCompletedEventArgs invokeArgs = (InvokeCompletedEventArgs)arg;
                this.GetFileURLDataCompleted(this, new GetFileURLDataCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        // ---------------- CheckFileExist ----------------

        [SoapDocumentMethod("http://tempuri.org/ICSAMS/CheckFileExist", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement(IsNullable = true)]
        public string CheckFileExist([XmlElement(IsNullable = true)] string szSerialKey, [XmlElement(IsNullable = true)] string szPassword, [XmlElement(IsNullable = true)] string szSCloudID, [XmlElement(IsNullable = true)] string szProductInfo, int nFileType, [XmlIgnore] bool nFileTypeSpecified, [XmlElement(IsNullable = true)] string szFileName, [XmlElement(IsNullable = true)] out string strRetExist)
        {
            object[] results = this.Invoke("CheckFileExist", new object[] { szSerialKey, szPassword, szSCloudID, szProductInfo, nFileType, nFileTypeSpecified, szFileName });
            strRetExist = (string)results[1];
            return (string)results[0];
        }

        public void CheckFileExistAsync(string szSerialKey, string szPassword, string szSCloudID, string szProductInfo, int nFileType, bool nFileTypeSpecified, string szFileName)
        {
            this.CheckFileExistAsync(szSerialKey, szPassword, szSCloudID, szProductInfo, nFileType, nFileTypeSpecified, szFileName, null);
        }

        public void CheckFileExistAsync(string szSerialKey, string szPassword, string szSCloudID, string szProductInfo, int nFileType, bool nFileTypeSpecified, string szFileName, object userState)
        {
            if (this.CheckFileExistOperationCompleted == null)
            {
                this.CheckFileExistOperationCompleted = new SendOrPostCallback(this.OnCheckFileExistOperationCompleted);
            }
            this.InvokeAsync("CheckFileExist", new object[] { szSerialKey, szPassword, szSCloudID, szProductInfo, nFileType, nFileTypeSpecified, szFileName }, this.CheckFileExistOperationCompleted, userState);
        }

        private void OnCheckFileExistOperationCompleted(object arg)
        {
            if (this.CheckFileExistCompleted != null)
            {
                InvokeCompletedEventArgs invokeArgs = (InvokeCompletedEventArgs)arg;
                this.CheckFileExistCompleted(this, new CheckFileExistCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        // ---------------- GetUserInfo ----------------

        [SoapDocumentMethod("http://tempuri.org/ICSAMS/GetUserInfo", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement(IsNullable = true)]
        public string GetUserInfo([XmlElement(IsNullable = true)] string szSerialKey, out SCloudUserStruct userinfo)
        {
            object[] results = this.Invoke("GetUserInfo", new object[] { szSerialKey });
            userinfo = (SCloudUserStruct)results[1];
            return (string)results[0];
        }

        public void GetUserInfoAsync(string szSerialKey)
        {
            this.GetUserInfoAsync(szSerialKey, null);
        }

        public void GetUserInfoAsync(string szSerialKey, object userState)
        {
            if (this.GetUserInfoOperationCompleted == null)
            {
                this.GetUserInfoOperationCompleted = new SendOrPostCallback(this.OnGetUserInfoOperationCompleted);
            }
            this.InvokeAsync("GetUserInfo", new object[] { szSerialKey }, this.GetUserInfoOperationCompleted, userState);
        }

        private void OnGetUserInfoOperationCompleted(object arg)
        {
            if (this.GetUserInfoCompleted != null)
            {
                InvokeCompletedEventArgs invokeArgs = (InvokeCompletedEventArgs)arg;
                this.GetUserInfoCompleted(this, new GetUserInfoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        // ---------------- CheckSCloudUser ----------------

        [SoapDocumentMethod("http://tempuri.org/ICSAMS/CheckSCloudUser", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement(IsNullable = true)]
        public string CheckSCloudUser(SCloudUserStruct userinfo, [XmlElement(IsNullable = true)] out string sAddType, [XmlElement(IsNullable = true)] out string RcvSCloudID)
        {
            object[] results = this.Invoke("CheckSCloudUser", new object[] { userinfo });
            sAddType = (string)results[1];
            RcvSCloudID = (string)results[2];
            return (string)results[0];
        }

        public void CheckSCloudUserAsync(SCloudUserStruct userinfo)
        {
            this.CheckSCloudUserAsync(userinfo, null);
        }

        public void CheckSCloudUserAsync(SCloudUserStruct userinfo, object userState)
        {
            if (this.CheckSCloudUserOperationCompleted == null)
            {
                this.CheckSCloudUserOperationCompleted = new SendOrPostCallback(this.OnCheckSCloudUserOperationCompleted);
            }
            this.InvokeAsync("CheckSCloudUser", new object[] { userinfo }, this.CheckSCloudUserOperationCompleted, userState);
        }

        private void OnCheckSCloudUserOperationCompleted(object arg)
        {
            if (this.CheckSCloudUserCompleted != null)
            {
                InvokeCompletedEventArgs invokeArgs = (InvokeCompletedEventArgs)arg;
                this.CheckSCloudUserCompleted(this, new CheckSCloudUserCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        // ---------------- Auth_SCloud ----------------

        [SoapDocumentMethod("http://tempuri.org/ICSAMS/Auth_SCloud", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement(IsNullable = true)]
        public string Auth_SCloud([XmlElement(IsNullable = true)] string Serialkey, [XmlElement(IsNullable = true)] string Password, [XmlElement(IsNullable = true)] out string szServiceSerial, [XmlElement(IsNullable = true)] out string szSCloudID, out SCloudUserStruct userinfo)
        {
            object[] results = this.Invoke("Auth_SCloud", new object[] { Serialkey, Password });
            szServiceSerial = (string)results[1];
            szSCloudID = (string)results[2];
            userinfo = (SCloudUserStruct)results[3];
            return (string)results[0];
        }

        public void Auth_SCloudAsync(string Serialkey, string Password)
        {
            this.Auth_SCloudAsync(Serialkey, Password, null);
        }

        public void Auth_SCloudAsync(string Serialkey, string Password, object userState)
        {
            if (this.Auth_SCloudOperationCompleted == null)
            {
                this.Auth_SCloudOperationCompleted = new SendOrPostCallback(this.OnAuth_SCloudOperationCompleted);
            }
            this.InvokeAsync("Auth_SCloud", new object[] { Serialkey, Password }, this.Auth_SCloudOperationCompleted, userState);
        }

        private void OnAuth_SCloudOperationCompleted(object arg)
        {
            if (this.Auth_SCloudCompleted != null)
            {
                InvokeCompletedEventArgs invokeArgs = (InvokeCompletedEventArgs)arg;
                this.Auth_SCloudCompleted(this, new Auth_SCloudCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        // ---------------- IsExistSClouduser ----------------

        [SoapDocumentMethod("http://tempuri.org/ICSAMS/IsExistSClouduser", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement(IsNullable = true)]
        public string IsExistSClouduser([XmlElement(IsNullable = true)] string SerialKey, int serviceType, [XmlIgnore] bool serviceTypeSpecified, [XmlElement(IsNullable = true)] out string ServiceSerial)
        {
            object[] results = this.Invoke("IsExistSClouduser", new object[] { SerialKey, serviceType, serviceTypeSpecified });
            ServiceSerial = (string)results[1];
            return (string)results[0];
        }

        public void IsExistSClouduserAsync(string SerialKey, int serviceType, bool serviceTypeSpecified)
        {
            this.IsExistSClouduserAsync(SerialKey, serviceType, serviceTypeSpecified, null);
        }

        public void IsExistSClouduserAsync(string SerialKey, int serviceType, bool serviceTypeSpecified, object userState)
        {
            if (this.IsExistSClouduserOperationCompleted == null)
            {
                this.IsExistSClouduserOperationCompleted = new SendOrPostCallback(this.OnIsExistSClouduserOperationCompleted);
            }
            this.InvokeAsync("IsExistSClouduser", new object[] { SerialKey, serviceType, serviceTypeSpecified }, this.IsExistSClouduserOperationCompleted, userState);
        }

        private void OnIsExistSClouduserOperationCompleted(object arg)
        {
            if (this.IsExistSClouduserCompleted != null)
            {
                InvokeCompletedEventArgs invokeArgs = (InvokeCompletedEventArgs)arg;
                this.IsExistSClouduserCompleted(this, new IsExistSClouduserCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        // ---------------- IsExistSClouduser2 ----------------

        [SoapDocumentMethod("http://tempuri.org/ICSAMS/IsExistSClouduser2", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement(IsNullable = true)]
        public string IsExistSClouduser2([XmlElement(IsNullable = true)] string SerialKey, int MainServiceType, [XmlIgnore] bool MainServiceTypeSpecified, int SubServiceType, [XmlIgnore] bool SubServiceTypeSpecified, [XmlElement(IsNullable = true)] out string ServiceSerial, [XmlElement(IsNullable = true)] out string SubServiceEMail, out int iResult, [XmlIgnore] out bool iResultSpecified)
        {
            object[] results = this.Invoke("IsExistSClouduser2", new object[] { SerialKey, MainServiceType, MainServiceTypeSpecified, SubServiceType, SubServiceTypeSpecified });
            ServiceSerial = (string)results[1];
            SubServiceEMail = (string)results[2];
            iResult = (int)results[3];
            iResultSpecified = (bool)results[4];
            return (string)results[0];
        }

        public void IsExistSClouduser2Async(string SerialKey, int MainServiceType, bool MainServiceTypeSpecified, int SubServiceType, bool SubServiceTypeSpecified)
        {
            this.IsExistSClouduser2Async(SerialKey, MainServiceType, MainServiceTypeSpecified, SubServiceType, SubServiceTypeSpecified, null);
        }

        public void IsExistSClouduser2Async(string SerialKey, int MainServiceType, bool MainServiceTypeSpecified, int SubServiceType, bool SubServiceTypeSpecified, object userState)
        {
            if (this.IsExistSClouduser2OperationCompleted == null)
            {
                this.IsExistSClouduser2OperationCompleted = new SendOrPostCallback(this.OnIsExistSClouduser2OperationCompleted);
            }
            this.InvokeAsync("IsExistSClouduser2", new object[] { SerialKey, MainServiceType, MainServiceTypeSpecified, SubServiceType, SubServiceTypeSpecified }, this.IsExistSClouduser2OperationCompleted, userState);
        }

        private void OnIsExistSClouduser2OperationCompleted(object arg)
        {
            if (this.IsExistSClouduser2Completed != null)
            {
                InvokeCompletedEventArgs invokeArgs = (InvokeCompletedEventArgs)arg;
                this.IsExistSClouduser2Completed(this, new IsExistSClouduser2CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        // ---------------- IsExistSClouduser3 ----------------

        [SoapDocumentMethod("http://tempuri.org/ICSAMS/IsExistSClouduser3", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement(IsNullable = true)]
        public string IsExistSClouduser3([XmlElement(IsNullable = true)] string SerialKey, [XmlElement(IsNullable = true)] out string SCloudID, [XmlElement(IsNullable = true)] out string sServiceEMail, [XmlElement(IsNullable = true)] out string SerialKeys)
        {
            object[] results = this.Invoke("IsExistSClouduser3", new object[] { SerialKey });
            SCloudID = (string)results[1];
            sServiceEMail = (string)results[2];
            SerialKeys = (string)results[3];
            return (string)results[0];
        }

        public void IsExistSClouduser3Async(string SerialKey)
        {
            this.IsExistSClouduser3Async(SerialKey, null);
        }

        public void IsExistSClouduser3Async(string SerialKey, object userState)
        {
            if (this.IsExistSClouduser3OperationCompleted == null)
            {
                this.IsExistSClouduser3OperationCompleted = new SendOrPostCallback(this.OnIsExistSClouduser3OperationCompleted);
            }
            this.InvokeAsync("IsExistSClouduser3", new object[] { SerialKey }, this.IsExistSClouduser3OperationCompleted, userState);
        }

        private void OnIsExistSClouduser3OperationCompleted(object arg)
        {
            if (this.IsExistSClouduser3Completed != null)
            {
                InvokeCompletedEventArgs invokeArgs = (InvokeCompletedEventArgs)arg;
                this.IsExistSClouduser3Completed(this, new IsExistSClouduser3CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        // ---------------- AddSCloudUser ----------------

        [SoapDocumentMethod("http://tempuri.org/ICSAMS/AddSCloudUser", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement(IsNullable = true)]
        public string AddSCloudUser(SCloudUserStruct userInfo, [XmlElement(IsNullable = true)] string sAddType, [XmlElement(IsNullable = true)] ref string szSCloudID, [XmlElement(IsNullable = true)] out string SCloudSerial)
        {
            object[] results = this.Invoke("AddSCloudUser", new object[] { userInfo, sAddType, szSCloudID });
            szSCloudID = (string)results[1];
            SCloudSerial = (string)results[2];
            return (string)results[0];
        }

        public void AddSCloudUserAsync(SCloudUserStruct userInfo, string sAddType, string szSCloudID)
        {
            this.AddSCloudUserAsync(userInfo, sAddType, szSCloudID, null);
        }

        public void AddSCloudUserAsync(SCloudUserStruct userInfo, string sAddType, string szSCloudID, object userState)
        {
            if (this.AddSCloudUserOperationCompleted == null)
            {
                this.AddSCloudUserOperationCompleted = new SendOrPostCallback(this.OnAddSCloudUserOperationCompleted);
            }
            this.InvokeAsync("AddSCloudUser", new object[] { userInfo, sAddType, szSCloudID }, this.AddSCloudUserOperationCompleted, userState);
        }

        private void OnAddSCloudUserOperationCompleted(object arg)
        {
            if (this.AddSCloudUserCompleted != null)
            {
                InvokeCompletedEventArgs invokeArgs = (InvokeCompletedEventArgs)arg;
                this.AddSCloudUserCompleted(this, new AddSCloudUserCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        // ---------------- ChangeSCloudPass ----------------

        [SoapDocumentMethod("http://tempuri.org/ICSAMS/ChangeSCloudPass", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement(IsNullable = true)]
        public string ChangeSCloudPass([XmlElement(IsNullable = true)] string SCloudSerial, [XmlElement(IsNullable = true)] string OldPass, [XmlElement(IsNullable = true)] string NewPass)
        {
            object[] results = this.Invoke("ChangeSCloudPass", new object[] { SCloudSerial, OldPass, NewPass });
            return (string)results[0];
        }

        public void ChangeSCloudPassAsync(string SCloudSerial, string OldPass, string NewPass)
        {
            this.ChangeSCloudPassAsync(SCloudSerial, OldPass, NewPass, null);
        }

        public void ChangeSCloudPassAsync(string SCloudSerial, string OldPass, string NewPass, object userState)
        {
            if (this.ChangeSCloudPassOperationCompleted == null)
            {
                this.ChangeSCloudPassOperationCompleted = new SendOrPostCallback(this.OnChangeSCloudPassOperationCompleted);
            }
            this.InvokeAsync("ChangeSCloudPass", new object[] { SCloudSerial, OldPass, NewPass }, this.ChangeSCloudPassOperationCompleted, userState);
        }

        private void OnChangeSCloudPassOperationCompleted(object arg)
        {
            if (this.ChangeSCloudPassCompleted != null)
            {
                InvokeCompletedEventArgs invokeArgs = (InvokeCompletedEventArgs)arg;
                this.ChangeSCloudPassCompleted(this, new ChangeSCloudPassCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        // ---------------- GetSerialNo ----------------

        [SoapDocumentMethod("http://tempuri.org/ICSAMS/GetSerialNo", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement(IsNullable = true)]
        public string GetSerialNo([XmlElement(IsNullable = true)] string ServiceSerial, int serviceType, [XmlIgnore] bool serviceTypeSpecified)
        {
            object[] results = this.Invoke("GetSerialNo", new object[] { ServiceSerial, serviceType, serviceTypeSpecified });
            return (string)results[0];
        }

        public void GetSerialNoAsync(string ServiceSerial, int serviceType, bool serviceTypeSpecified)
        {
            this.GetSerialNoAsync(ServiceSerial, serviceType, serviceTypeSpecified, null);
        }

        public void GetSerialNoAsync(string ServiceSerial, int serviceType, bool serviceTypeSpecified, object userState)
        {
            if (this.GetSerialNoOperationCompleted == null)
            {
                this.GetSerialNoOperationCompleted = new SendOrPostCallback(this.OnGetSerialNoOperationCompleted);
            }
            this.InvokeAsync("GetSerialNo", new object[] { ServiceSerial, serviceType, serviceTypeSpecified }, this.GetSerialNoOperationCompleted, userState);
        }

        private void OnGetSerialNoOperationCompleted(object arg)
        {
            if (this.GetSerialNoCompleted != null)
            {
                InvokeCompletedEventArgs invokeArgs = (InvokeCompletedEventArgs)arg;
                this.GetSerialNoCompleted(this, new GetSerialNoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        // ---------------- GetMaxStorageVol ----------------

        [SoapDocumentMethod("http://tempuri.org/ICSAMS/GetMaxStorageVol", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement(IsNullable = true)]
        public string GetMaxStorageVol([XmlElement(IsNullable = true)] string ServiceSerial)
        {
            object[] results = this.Invoke("GetMaxStorageVol", new object[] { ServiceSerial });
            return (string)results[0];
        }

        public void GetMaxStorageVolAsync(string ServiceSerial)
        {
            this.GetMaxStorageVolAsync(ServiceSerial, null);
        }

        public void GetMaxStorageVolAsync(string ServiceSerial, object userState)
        {
            if (this.GetMaxStorageVolOperationCompleted == null)
            {
                this.GetMaxStorageVolOperationCompleted = new SendOrPostCallback(this.OnGetMaxStorageVolOperationCompleted);
            }
            this.InvokeAsync("GetMaxStorageVol", new object[] { ServiceSerial }, this.GetMaxStorageVolOperationCompleted, userState);
        }

        private void OnGetMaxStorageVolOperationCompleted(object arg)
        {
            if (this.GetMaxStorageVolCompleted != null)
            {
                InvokeCompletedEventArgs invokeArgs = (InvokeCompletedEventArgs)arg;
                this.GetMaxStorageVolCompleted(this, new GetMaxStorageVolCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        // ---------------- GetUseStorageVol ----------------

        [SoapDocumentMethod("http://tempuri.org/ICSAMS/GetUseStorageVol", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement(IsNullable = true)]
        public string GetUseStorageVol([XmlElement(IsNullable = true)] string ServiceSerial, [XmlElement(IsNullable = true)] out string UsedVol)
        {
            object[] results = this.Invoke("GetUseStorageVol", new object[] { ServiceSerial });
            UsedVol = (string)results[1];
            return (string)results[0];
        }

        public void GetUseStorageVolAsync(string ServiceSerial)
        {
            this.GetUseStorageVolAsync(ServiceSerial, null);
        }

        public void GetUseStorageVolAsync(string ServiceSerial, object userState)
        {
            if (this.GetUseStorageVolOperationCompleted == null)
            {
                this.GetUseStorageVolOperationCompleted = new SendOrPostCallback(this.OnGetUseStorageVolOperationCompleted);
            }
            this.InvokeAsync("GetUseStorageVol", new object[] { ServiceSerial }, this.GetUseStorageVolOperationCompleted, userState);
        }

        private void OnGetUseStorageVolOperationCompleted(object arg)
        {
            if (this.GetUseStorageVolCompleted != null)
            {
                InvokeCompletedEventArgs invokeArgs = (InvokeCompletedEventArgs)arg;
                this.GetUseStorageVolCompleted(this, new GetUseStorageVolCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        // ---------------- CheckStorageVol ----------------

        [SoapDocumentMethod("http://tempuri.org/ICSAMS/CheckStorageVol", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement(IsNullable = true)]
        public string CheckStorageVol([XmlElement(IsNullable = true)] string ServiceSerial, [XmlElement(IsNullable = true)] string FileSize, int serviceType, [XmlIgnore] bool serviceTypeSpecified)
        {
            object[] results = this.Invoke("CheckStorageVol", new object[] { ServiceSerial, FileSize, serviceType, serviceTypeSpecified });
            return (string)results[0];
        }

        public void CheckStorageVolAsync(string ServiceSerial, string FileSize, int serviceType, bool serviceTypeSpecified)
        {
            this.CheckStorageVolAsync(ServiceSerial, FileSize, serviceType, serviceTypeSpecified, null);
        }

        public void CheckStorageVolAsync(string ServiceSerial, string FileSize, int serviceType, bool serviceTypeSpecified, object userState)
        {
            if (this.CheckStorageVolOperationCompleted == null)
            {
                this.CheckStorageVolOperationCompleted = new SendOrPostCallback(this.OnCheckStorageVolOperationCompleted);
            }
            this.InvokeAsync("CheckStorageVol", new object[] { ServiceSerial, FileSize, serviceType, serviceTypeSpecified }, this.CheckStorageVolOperationCompleted, userState);
        }

        private void OnCheckStorageVolOperationCompleted(object arg)
        {
            if (this.CheckStorageVolCompleted != null)
            {
                InvokeCompletedEventArgs invokeArgs = (InvokeCompletedEventArgs)arg;
                this.CheckStorageVolCompleted(this, new CheckStorageVolCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        // ---------------- CreateSerialList ----------------

        [SoapDocumentMethod("http://tempuri.org/ICSAMS/CreateSerialList", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement(IsNullable = true)]
        public string CreateSerialList([XmlElement(IsNullable = true)] string SvcSrlList)
        {
            object[] results = this.Invoke("CreateSerialList", new object[] { SvcSrlList });
            return (string)results[0];
        }

        public void CreateSerialListAsync(string SvcSrlList)
        {
            this.CreateSerialListAsync(SvcSrlList, null);
        }

        public void CreateSerialListAsync(string SvcSrlList, object userState)
        {
            if (this.CreateSerialListOperationCompleted == null)
            {
                this.CreateSerialListOperationCompleted = new SendOrPostCallback(this.OnCreateSerialListOperationCompleted);
            }
            this.InvokeAsync("CreateSerialList", new object[] { SvcSrlList }, this.CreateSerialListOperationCompleted, userState);
        }

        private void OnCreateSerialListOperationCompleted(object arg)
        {
            if (this.CreateSerialListCompleted != null)
            {
                InvokeCompletedEventArgs invokeArgs = (InvokeCompletedEventArgs)arg;
                this.CreateSerialListCompleted(this, new CreateSerialListCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        // ---------------- CancelSendFile ----------------

        [SoapDocumentMethod("http://tempuri.org/ICSAMS/CancelSendFile", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement(IsNullable = true)]
        public string CancelSendFile([XmlElement(IsNullable = true)] string szSerialKey, [XmlElement(IsNullable = true)] string szPassword, [XmlElement(IsNullable = true)] string szSCloudID, [XmlElement(IsNullable = true)] string szProductInfo, int nFileType, [XmlIgnore] bool nFileTypeSpecified, [XmlElement(IsNullable = true)] string szFileName)
        {
            object[] results = this.Invoke("CancelSendFile", new object[] { szSerialKey, szPassword, szSCloudID, szProductInfo, nFileType, nFileTypeSpecified, szFileName });
            return (string)results[0];
        }

        public void CancelSendFileAsync(string szSerialKey, string szPassword, string szSCloudID, string szProductInfo, int nFileType, bool nFileTypeSpecified, string szFileName)
        {
            this.CancelSendFileAsync(szSerialKey, szPassword, szSCloudID, szProductInfo, nFileType, nFileTypeSpecified, szFileName, null);
        }

        public void CancelSendFileAsync(string szSerialKey, string szPassword, string szSCloudID, string szProductInfo, int nFileType, bool nFileTypeSpecified, string szFileName, object userState)
        {
            if (this.CancelSendFileOperationCompleted == null)
            {
                this.CancelSendFileOperationCompleted = new SendOrPostCallback(this.OnCancelSendFileOperationCompleted);
            }
            this.InvokeAsync("CancelSendFile", new object[] { szSerialKey, szPassword, szSCloudID, szProductInfo, nFileType, nFileTypeSpecified, szFileName }, this.CancelSendFileOperationCompleted, userState);
        }

        private void OnCancelSendFileOperationCompleted(object arg)
        {
            if (this.CancelSendFileCompleted != null)
            {
                InvokeCompletedEventArgs invokeArgs = (InvokeCompletedEventArgs)arg;
                this.CancelSendFileCompleted(this, new CancelSendFileCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        // ---------------- ChangeSADBPass ----------------

        [SoapDocumentMethod("http://tempuri.org/ICSAMS/ChangeSADBPass", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement(IsNullable = true)]
        public string ChangeSADBPass([XmlElement(IsNullable = true)] string ServiceSerial, [XmlElement(IsNullable = true)] string szPass, [XmlElement(IsNullable = true)] string NewPass)
        {
            object[] results = this.Invoke("ChangeSADBPass", new object[] { ServiceSerial, szPass, NewPass });
            return (string)results[0];
        }

        public void ChangeSADBPassAsync(string ServiceSerial, string szPass, string NewPass)
        {
            this.ChangeSADBPassAsync(ServiceSerial, szPass, NewPass, null);
        }

        public void ChangeSADBPassAsync(string ServiceSerial, string szPass, string NewPass, object userState)
        {
            if (this.ChangeSADBPassOperationCompleted == null)
            {
                this.ChangeSADBPassOperationCompleted = new SendOrPostCallback(this.OnChangeSADBPassOperationCompleted);
            }
            this.InvokeAsync("ChangeSADBPass", new object[] { ServiceSerial, szPass, NewPass }, this.ChangeSADBPassOperationCompleted, userState);
        }

        private void OnChangeSADBPassOperationCompleted(object arg)
        {
            if (this.ChangeSADBPassCompleted != null)
            {
                InvokeCompletedEventArgs invokeArgs = (InvokeCompletedEventArgs)arg;
                this.ChangeSADBPassCompleted(this, new ChangeSADBPassCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        // ---------------- GetSerialList ----------------

        [SoapDocumentMethod("http://tempuri.org/ICSAMS/GetSerialList", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement(IsNullable = true)]
        public string GetSerialList([XmlElement(IsNullable = true)] string SvcSrlList, int serviceType, [XmlIgnore] bool serviceTypeSpecified, [XmlArray(IsNullable = true)] [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Evnevo.CSAMSRole", IsNullable = false)] out SerialStruct[] arSerialList)
        {
            object[] results = this.Invoke("GetSerialList", new object[] { SvcSrlList, serviceType, serviceTypeSpecified });
            arSerialList = (SerialStruct[])results[1];
            return (string)results[0];
        }

        public void GetSerialListAsync(string SvcSrlList, int serviceType, bool serviceTypeSpecified)
        {
            this.GetSerialListAsync(SvcSrlList, serviceType, serviceTypeSpecified, null);
        }

        public void GetSerialListAsync(string SvcSrlList, int serviceType, bool serviceTypeSpecified, object userState)
        {
            if (this.GetSerialListOperationCompleted == null)
            {
                this.GetSerialListOperationCompleted = new SendOrPostCallback(this.OnGetSerialListOperationCompleted);
            }
            this.InvokeAsync("GetSerialList", new object[] { SvcSrlList, serviceType, serviceTypeSpecified }, this.GetSerialListOperationCompleted, userState);
        }

        private void OnGetSerialListOperationCompleted(object arg)
        {
            if (this.GetSerialListCompleted != null)
            {
                InvokeCompletedEventArgs invokeArgs = (InvokeCompletedEventArgs)arg;
                this.GetSerialListCompleted(this, new GetSerialListCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        // ---------------- DeleteFile ----------------

        [SoapDocumentMethod("http://tempuri.org/ICSAMS/DeleteFile", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement(IsNullable = true)]
        public string DeleteFile([XmlElement(IsNullable = true)] string szSerialKey, [XmlElement(IsNullable = true)] string szPassword, [XmlElement(IsNullable = true)] string szSCloudID, [XmlElement(IsNullable = true)] string szProductInfo, int nFileType, [XmlIgnore] bool nFileTypeSpecified, [XmlArray(IsNullable = true)] [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")] string[] szFileName, bool isTuki, [XmlIgnore] bool isTukiSpecified)
        {
            object[] results = this.Invoke("DeleteFile", new object[] { szSerialKey, szPassword, szSCloudID, szProductInfo, nFileType, nFileTypeSpecified, szFileName, isTuki, isTukiSpecified });
            return (string)results[0];
        }

        public void DeleteFileAsync(string szSerialKey, string szPassword, string szSCloudID, string szProductInfo, int nFileType, bool nFileTypeSpecified, string[] szFileName, bool isTuki, bool isTukiSpecified)
        {
            this.DeleteFileAsync(szSerialKey, szPassword, szSCloudID, szProductInfo, nFileType, nFileTypeSpecified, szFileName, isTuki, isTukiSpecified, null);
        }

        public void DeleteFileAsync(string szSerialKey, string szPassword, string szSCloudID, string szProductInfo, int nFileType, bool nFileTypeSpecified, string[] szFileName, bool isTuki, bool isTukiSpecified, object userState)
        {
            if (this.DeleteFileOperationCompleted == null)
            {
                this.DeleteFileOperationCompleted = new SendOrPostCallback(this.OnDeleteFileOperationCompleted);
            }
            this.InvokeAsync("DeleteFile", new object[] { szSerialKey, szPassword, szSCloudID, szProductInfo, nFileType, nFileTypeSpecified, szFileName, isTuki, isTukiSpecified }, this.DeleteFileOperationCompleted, userState);
        }

        private void OnDeleteFileOperationCompleted(object arg)
        {
            if (this.DeleteFileCompleted != null)
            {
                InvokeCompletedEventArgs invokeArgs = (InvokeCompletedEventArgs)arg;
                this.DeleteFileCompleted(this, new DeleteFileCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        // ---------------- DeleteFiles ----------------

        [SoapDocumentMethod("http://tempuri.org/ICSAMS/DeleteFiles", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement(IsNullable = true)]
        public string DeleteFiles([XmlElement(IsNullable = true)] string szSerialKey, [XmlElement(IsNullable = true)] string szPassword, [XmlElement(IsNullable = true)] string szSCloudID, [XmlElement(IsNullable = true)] string szProductInfo, int nFileType, [XmlIgnore] bool nFileTypeSpecified, [XmlArray(IsNullable = true)] [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")] string[] szFileName)
        {
            object[] results = this.Invoke("DeleteFiles", new object[] { szSerialKey, szPassword, szSCloudID, szProductInfo, nFileType, nFileTypeSpecified, szFileName });
            return (string)results[0];
        }

        public void DeleteFilesAsync(string szSerialKey, string szPassword, string szSCloudID, string szProductInfo, int nFileType, bool nFileTypeSpecified, string[] szFileName)
        {
            this.DeleteFilesAsync(szSerialKey, szPassword, szSCloudID, szProductInfo, nFileType, nFileTypeSpecified, szFileName, null);
        }

        public void DeleteFilesAsync(string szSerialKey, string szPassword, string szSCloudID, string szProductInfo, int nFileType, bool nFileTypeSpecified, string[] szFileName, object userState)
        {
            if (this.DeleteFilesOperationCompleted == null)
            {
                this.DeleteFilesOperationCompleted = new SendOrPostCallback(this.OnDeleteFilesOperationCompleted);
            }
            this.InvokeAsync("DeleteFiles", new object[] { szSerialKey, szPassword, szSCloudID, szProductInfo, nFileType, nFileTypeSpecified, szFileName }, this.DeleteFilesOperationCompleted, userState);
        }

        private void OnDeleteFilesOperationCompleted(object arg)
        {
            if (this.DeleteFilesCompleted != null)
            {
                InvokeCompletedEventArgs invokeArgs = (InvokeCompletedEventArgs)arg;
                this.DeleteFilesCompleted(this, new DeleteFilesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        // ---------------- common ----------------

        public new void CancelAsync(object userState)
        {
            base.CancelAsync(userState);
        }

        private bool IsLocalFileSystemWebService(string url)
        {
            if (url == null || url == string.Empty)
            {
                return false;
            }
            Uri wsUri = new Uri(url);
            if (wsUri.Port >= 1024 && string.Compare(wsUri.Host, "localHost", StringComparison.OrdinalIgnoreCase) == 0)
            {
                return true;
            }
            return false;
        }
    }
}
