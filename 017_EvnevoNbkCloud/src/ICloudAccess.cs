/*
 * The COM contract of CloudAccess that the host program (and SendAnshinDb) calls, in the style of
 * 013's ICSAccess: the caller sets properties, then calls a method that works from them and returns
 * "code|message". GetFileList fills a list read through GetListCount and GetOneFileData.
 */
using System;
using System.Runtime.InteropServices;

namespace Evnevo.Nbk.Cloud
{
    /// <summary>
    /// クラウドストレージのデータ一覧の１行
    /// </summary>
    public struct CloudFileDataStruct
    {
        public string FileName; //データ名
        public string FilePath; //保存元のパス
        public int FileDate;    //更新日付(yyyyMMdd)
        public int FileTime;    //更新時刻(hhmmss)
    }

    [ComVisible(true), Guid("5E0C2B7A-4C1D-4F7B-9A4E-2D6B8C1F0A17"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ICloudAccess
    {
        #region プロパティ
        Int64 ParentWnd { get; set; }
        string ProductInfo { get; set; }
        string SerialKey { get; set; }
        string Password { get; set; }
        string PasswordEncrypt { get; set; }
        bool ShowSadbLogin { get; set; }
        bool IsUserLoggedIn { get; set; }
        int Auth_Mode { get; set; }
        string FromFilePath { get; set; }
        int FileType { get; set; }
        string FileName { get; set; }
        Int64 FileDate { get; set; }
        Int64 FileTime { get; set; }
        string Company { get; set; }
        string DataID { get; set; }
        string ToFilePath { get; set; }
        bool CanUseSadb { get; set; }
        bool IsScreenDisplay { get; set; }
        bool ShowProgress { get; set; }
        bool SaveToSadb { get; set; }
        bool ShowBackup { get; set; }
        string RevisionVer { get; set; }
        string RevisionDate { get; set; }
        string RevisionDateSvc { get; set; }
        bool ShouldConfirm { get; set; }
        #endregion

        #region メソッド
        string Authenticate();
        string SendFile();
        string IsExistUser();
        string CancelSendFile();
        string GetFileList();
        string GetFileListCount();
        int GetListCount();
        CloudFileDataStruct GetOneFileData(int index);
        string DelFile();
        string CheckFileExist();
        string GetFile();
        int GetSameFileCount();
        string LoadSettings(string settingFilePath);
        string SaveSettings(string settingFilePath);
        void DisplayLicenseForm();
        string GetAgree();
        #endregion
    }
}
