/*
 * Defines the COM-visible contract that host products call, together with the value structs it
 * hands back. Clients first set properties such as SerialKey, Password, FileName and Company, then
 * call a parameterless method that works from those values and returns a result string.
 * List-building calls fill a list that is then read through a count method and an index getter,
 * and ClearList discards lists built by the Create calls. The structs are value types, so editing
 * a received copy never changes the stored list.
 */
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Evnevo.CSAM.Common;
using Evnevo.CSAM.WebReference;
using Newtonsoft.Json;
using Microsoft.Win32;

namespace Evnevo.CSAM
{
    //最新データ情報 
    public struct LatestDataStruct
    {
        /// <summary>
        /// Takes Def.OSFILE_OLD (0) or Def.OSFILE_NEW (1).
        /// </summary>
        public int OSFile;      //OS区分(0:古いフレームワーク, 1:新しいフレームワーク)
        public int FileTime;    //最終更新時刻
        public int FileDate;    //最終更新日付
    }

    //ファイル情報 
    public struct FileDataStruct
    {
        public string RowKey;   //保存先（パブリックフォルダ、社内共有フォルダ）
        public string FileName; //ファイル名
        public string Company;  //PCの事業所設定
        public int FileDate;    //最終更新日付
        public int FileTime;    //最終更新時刻
        public int FileType;    //ファイルタイプ
        public string KshId;    //最終更新者ID
        public string KshCode;  //最終更新者コード
        public string DataID;   //ID
        public string FileInfo; //ファイル情報
        public bool FileError;  //ファイルエラー
        public string ProductInfo; //送信元プロダクト情報
        /// <summary>
        /// NowYM and PayYM are long here, while CompanyDataStruct.PayYM is int, so copying a value
        /// between them needs an explicit cast.
        /// </summary>
        public long NowYM;     //データ年月(ファイル管理用)
        public long PayYM;     //給与年月(給与連動用)
    }

    //利用者情報をとるためのイテレータ
    public struct CompanyDataStruct
    {
        public string szPartitionKey;
        public int CompanyID;
        public string CompanyName;
        public string Biko;
        public int PayYM;
    }

    //勤怠区分情報イテレータ
    public struct KintaiDetailDataStruct
    {
        public string KintaiID;
        public int KintaiKind;
        public string KintaiName;
        public int KintaiTimeCount;
    }

    //打刻データ情報イテレータ
    public struct DakokuDataStruct
    {
        public int DakokuYMD;
        public int GoTime;
        public int OutTime;
        public int InTime;
        public int LeaveTime;
    }

    //部門情報イテレータ
    public struct BumonStruct
    {
        public string PartitionKey;
        public int CompanyID;
        public int BumonID;
        public string BumonName;
        public int DaiIchiCode;
        public int ChuIchiCode;
        public int ShoIchiCode;
    }

    //SADB Funcitonイテレータ
    public struct FunctionInfo
    {
        public string FunctionID;
        public long SadbCheck;
        public long SadbPdfCheck;
    }


    /// <summary>
    /// A dual interface with a fixed GUID: built clients bind by this GUID and by member order, so
    /// adding, removing or reordering members, or changing the GUID, breaks existing callers.
    /// </summary>
    [ComVisible(true), Guid("A61C4E16-5F64-46A1-A6E7-D169ED1028BC"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ICSAccess
    {
        #region プロパティ
        /// <summary>
        /// Holds a parent window handle as a 64-bit integer, which is wide enough for a pointer in
        /// either process bitness; new IntPtr(value) wrapped in WindowWrapper turns it back into a
        /// dialog owner.
        /// </summary>
        Int64 ParentWnd { get; set; }
        string SerialKey { get; set; }
        string ProductInfo { get; set; }
        string BSymbol { get; set; }
        string Password { get; set; }
        string RowKey { get; set; }
        string FromFilePath { get; set; }
        string ToFilePath { get; set; }
        string FileName { get; set; }
        string Company { get; set; }
        int FileDate { get; set; }
        int FileTime { get; set; }
        int FileType { get; set; }
        string KshId { get; set; }
        string KshCode { get; set; }
        string FileInfo { get; set; }
        string DataID { get; set; }
        /// <summary>
        /// A struct-typed property: reading it yields a copy, so to change one field a client must
        /// read the struct, modify it and assign the whole struct back.
        /// </summary>
        LatestDataStruct LatestData { get; set; }
        Int64 SplitSize { get; set; }
        bool SaveToSadb { get; set; }
        bool ShowSadbLogin { get; set; }
        bool ShowBackup { get; set; }
        bool IsUserLoggedIn { get; set; }
        int Progress_MaxVal { get; set; }
        int Progress_MinVal { get; set; }
        int Progress_Mode { get; set; }
        int Auth_Mode { get; set; }
        //0: 製品認証 1: サーバー認証
        string SettingFilePath { get; set; }
        //設定情報ファイルパス

        string CurrVersion { get; set; }
        string CompanyName { get; set; }
        string Biko { get; set; }
        Int32 PayYM { get; set; }
        Int32 CompanyID { get; set; }
        int BumonID { get; set; }
        string BumonName { get; set; }
        Int32 DaiIchiCode { get; set; }
        Int32 ChuIchiCode { get; set; }
        Int32 ShoIchiCode { get; set; }

        string UserID { get; set; }
        Int32 UserType { get; set; }
        Int32 ShainID { get; set; }

        string ShainName { get; set; }
        Int32 GroupID { get; set; }

        string GroupName { get; set; }

        string EncPass { get; set; }
        int ShowAddUser { get; set; }

        #endregion

        //認証APを使用した認証（__APIに内包）（更新管理作成）
        string Authenticate();

        //利用者の存在確認
        string IsExistUser();

        //ファイル送信
        string SendFile();

        //ファイルの削除
        string DeleteFile([In, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)] string[] DeleteFileList, int arraySize, int filetype, long lDeleteType);

        //ユーザーの全てのファイル情報を取得（更新管理作成）
        string GetFileList();

        string GetFileListEx(bool bAllProduct,long lOrder);

        //SortFileListExを行う場合は、事前にデータ取得時に値を入れておくこと。
        void SortFileList(long lOrder);

        string GetFileListEx_paynumber(long lOrder);
        void SortFileList_paynumber(long lOrder);

        //指定データをファイルダウンロードを行う
        string GetFile();

        //指定データをファイルダウンロードを行う(暗号化解凍無し)
        string GetFileDirect();

        //マスタ送信
        string CheckLatestData();

        /// <summary>
        /// Paired with GetOneFileData: read the count, then request indexes from 0 to count minus
        /// one.
        /// </summary>
        int GetListCount();
        FileDataStruct GetOneFileData(int index);
        //マスタ受信
        string CheckFileExist();
        //指定のファイルの件数を含む件数を返す
        int GetSameFileCount();

        //jsonファイルのファイル出力
        string SaveSettings(string szFilePath);

        //jsonファイルの読込
        string LoadSettings(string szFilePath);

        //ログイン用のユーザー情報を設定
        string ResetUserLoggedIn(string szFilePath);

        //進捗画面終了
        void EndProgress();

        //最大容量
        string GetStorageMaxVol();

        //使用量
        string GetStorageUseVol();

        //利用者情報一覧を取得
        string GetCompanyDataList();

        //利用者情報件数取得
        int GetCompanyListCount();

        //利用者情報一覧から、インデックス指定で、利用者情報を取得
        CompanyDataStruct GetOneCompanyData(int index);

        //利用者情報を追加
        string AddCompData();

        //利用者情報削除
        string DeleteCompData();

        //利用者情報を更新
        string UpdateCompData();

        //部門情報を追加
        void AddBumonData();

        //部門情報全削除し新規追加
        string AddBumonAllData();

        //タイムレコーダー部門情報の削除
        string DeleteBumonAllData();

        //部門情報の同期
        string SynchronizedBumonData();

        //給与情報連動用　入力ユーザー全削除し新規追加
        void AddInputUserData();
        string AddInputUserAllData();

        //給与情報連動用　入力ユーザー削除
        string DeleteInputUserAllData();

        //給与情報連動用　入力ユーザー同期
        string SynchronizedInputUserData();

        //給与情報連動用　勤怠区分設定
        void AddKintaiData(string id, int itemkind, string itemname, int timecount);

        //給与情報連動用　全削除し新規追加
        string AddKintaiAllData();

        //給与情報連動用　勤怠区分設定削除
        string DeleteKintaiAllData();

        //給与情報連動用　勤怠区分設定同期
        string SynchronizedKintaiData();

        //シリアルナンバーに対して暗号化を行う。
        void EncryptSerial();

        //指定されたIDで取得した利用者情報一覧から，利用者名，備考を返す
        string GetCompanyDataByID(
            Int32 companyID,
            out string companyName,
            out string biko);

        string CreateInputUserDataList(Int32 companyID);

        //利用者情報一覧の中にShainNameが存在しているかをチェック。
        bool IsExistShainName(Int32 shainID, string shainName);

        //対象年月の勤怠一覧を超高速で取得（指定Indexを使用するヤツ狙い、自動抽出なし）
        string GetKintaiDetailDataList(
            Int32 companyID, 
            Int32 shainID,
            string shainName,
            Int32 payYM);

        //対象社員IDと年月の勤怠一覧を高速で取得（指定Indexを使用するヤツ狙い、勤怠区分は社員IDまでで自動抽出した後、さらに指定）
        string CreateKintaiDetailDataList(
            Int32 companyID,
            Int32 payYM);

        /// <summary>
        /// Narrows the list built by CreateKintaiDetailDataList to one employee, so that call must
        /// come first; it returns a bool rather than a result string.
        /// </summary>
        bool CreateOneKintaiDetailData(Int32 shainID);

        //createで取得したリストから、指定インデックスで、勤怠区分一覧の情報を取得。
        int GetKintaiDetailListCount();

        /// <summary>
        /// Reads one entry of the narrowed list; GetKintaiDetailListCount gives the exclusive upper
        /// bound for the index.
        /// </summary>
        KintaiDetailDataStruct GetOneKintaiDetailData(int index);

        string GetDakokuDataList(
            Int32 companyID,
            Int32 shainID,
            string shainName,
            Int32 dakokuStartYMD,
            Int32 dakokuEndYMD);

        //対象社員IDと年月日の打刻一覧を高速で取得（指定Indexを使用するヤツ狙い、社員IDまでで自動抽出した後、さらに指定）
        string CreateDakokuDataList(
            Int32 companyID,
            Int32 dakokuStartYMD,
            Int32 dakokuEndYMD);

        /// <summary>
        /// Follows the same two-step order as the attendance calls: CreateDakokuDataList must run
        /// first, and this call then narrows the result to one employee and one date range.
        /// </summary>
        bool CreateOneDakokuData( Int32 shainID, Int32 StartYMD, Int32 EndYMD);

        //createで取得したリストから、指定インデックスで、打刻区分一覧の情報を取得。
        int GetDakokuListCount();
        /// <summary>
        /// Valid indexes run from 0 to GetDakokuListCount() minus one.
        /// </summary>
        DakokuDataStruct GetOneDakokuData(int index);

        string DeleteDakokuAllData();

        //createで取得し保持したリストを削除
        void ClearList();

        //プロキシ情報をiniファイルから取得しセットする
        void SetProxyInfo(string IniFilePath);

        //Function情報を取得する
        FunctionInfo GetFunctionInfo(string functionId);

        //Function情報を更新する
        bool SetFunctionInfo(FunctionInfo funcInfo);
    }
}
