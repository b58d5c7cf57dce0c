/*
 * Declares the COM-visible structs that IDSAccess methods exchange with unmanaged callers: records
 * keyed by UniKCd, permission entries, proxy settings, KmkInfo items, master rows and the import
 * bookkeeping passed to the ClinicAutoSwk calls. String fields cross as BSTRs. Every struct keeps
 * the default sequential layout, so field order is the binary contract. Adding, removing or
 * reordering a field breaks callers that were built against the current layout.
 */
using System;
using System.Runtime.InteropServices;

namespace Evnevo.DSAM
{
    /// <summary>
    /// GetKanyosakiInfo returns this record singly and GetKanyosakiInfoList returns it as an array.
    /// It is also handed to UploadFiles by [In] ref, so changes the callee makes to it are not
    /// copied back to a COM caller.
    /// </summary>
    [ComVisible(true)]
    public struct KanyosakiInfo
    {
        /// <summary>
        /// This 64-bit key matches the long UniKCd parameter that most IDSAccess members take.
        /// </summary>
        public Int64 UniKCd;                                //関与先内部コード
        [MarshalAs(UnmanagedType.BStr)]
        public String KnyCd;                                //関与先コード
        [MarshalAs(UnmanagedType.BStr)]
        public String KnyName;                              //関与先名
        [MarshalAs(UnmanagedType.BStr)]
        public String KshCode;                              //関与先識別コード
        [MarshalAs(UnmanagedType.BStr)]
        public String KshName;                              //関与先識別名
        public Byte HojinKojinKubun;                        //個人法人区分 1：法人 2：個人
        public Int32 KimatsuDate;                           //期末
        [MarshalAs(UnmanagedType.BStr)]
        public String SchemaVersion;                        //スキーマバージョン
        /// <summary>
        /// This is a raw byte, so nothing in the struct limits it to the values listed in its
        /// comment.
        /// </summary>
        public Byte State;                                  //状態（0=通常/1=エアポケット（直前がロック）/2=ロック）
        [MarshalAs(UnmanagedType.BStr)]
        public String Bikou;                                //備考
        public Int32 TabKaiRenkeiStatus;                    //TabChart連携登録状態フラグ
        /// <summary>
        /// 最終取込日付
        /// </summary>
        public Int32 TabKaiLastImportDate;
        public Int32 TabKaiLastImportTime;
        /// <summary>
        /// クラウドMR区分 -1：送らない / 0～：クラウドMRのMrType（事業所カウンタ ⇒ 6100000, 全社カウンタ ⇒ 1600000）
        /// </summary>
        public Int32 MrType;                                //クラウドMR区分

    }
    /// <summary>
    /// GetKanyosakiInfo2 returns this record. Unlike KanyosakiInfo, it has no UniKCd or State
    /// field, and it adds RegistryData, SbrCd and MlType. Because the layouts differ, the two
    /// structs cannot be swapped for each other in a call.
    /// </summary>
    [ComVisible(true)]
    public struct KanyosakiInfo2
    {
        [MarshalAs(UnmanagedType.BStr)]
        public String KnyCd;                                //関与先コード
        [MarshalAs(UnmanagedType.BStr)]
        public String KnyName;                              //関与先名
        [MarshalAs(UnmanagedType.BStr)]
        public String KshCode;                              //関与先識別コード
        [MarshalAs(UnmanagedType.BStr)]
        public String KshName;                              //関与先識別名
        public Byte HojinKojinKubun;                        //個人法人区分 1：法人 2：個人
        public Int32 KimatsuDate;                           //期末
        [MarshalAs(UnmanagedType.BStr)]
        public String SchemaVersion;                        //スキーマバージョン
        [MarshalAs(UnmanagedType.BStr)]
        public String Bikou;                                //備考
        public Byte RegistryData;							//レジストリ情報の有無
        public Int32 TabKaiRenkeiStatus;                    //TabChart連携登録状態フラグ
        public Int32 TabKaiLastImportDate;                  //最終取込日付
        public Int32 TabKaiLastImportTime;
        public Int32 MrType;                                //クラウドMR区分 -1：送らない / 0～：クラウドMRのMrType（事業所カウンタ ⇒ 6100000, 全社カウンタ ⇒ 1600000）
        /// <summary>
        /// 事業所コード
        /// </summary>
        public Int32 SbrCd;
        /// <summary>
        /// マスターローカル変更情報
        /// </summary>
        public Int32 MlType;
    }
    /// <summary>
    /// Each entry of the array that GetKengenList returns has this shape; Role is a single byte.
    /// </summary>
    [ComVisible(true)]
    public struct KengenInfo
    {
        public Int32 KcatCode;
        public Byte Role;
    }
    /// <summary>
    /// Sent by [In] ref to SetProxyInfo. By default, Boolean fields inside a struct marshal as
    /// 4-byte Win32 BOOLs, not 1-byte values. Port is carried as text rather than a number, so
    /// callers format it as a string themselves.
    /// </summary>
    [ComVisible(true)]
    public struct ProxyInfo
    {
        public Boolean UseProxy;                            //プロキシ情報を使用する
        public Boolean UseIESetting;                        //IE(インターネットオプションの接続にある設定を使用する)
        [MarshalAs(UnmanagedType.BStr)]
        public String Address;                              //アドレス
        [MarshalAs(UnmanagedType.BStr)]
        public String Port;                                 //ポート
        [MarshalAs(UnmanagedType.BStr)]
        public String UserId;                               //ユーザーID
        [MarshalAs(UnmanagedType.BStr)]
        public String Password;                             //パスワード
    }
    /// <summary>
    /// MA1KamokuUpdate receives these items as an LPArray, together with an explicit element count
    /// in KmkInfoSize.
    /// </summary>
    [ComVisible(true)]
    public struct KmkInfo
    {
        public Int32 KmkNo;                                 //科目No. 1.2.3...
        public Int32 KmkCode;                               //科目コード 0.1.2...
        public Int32 KmkParentCode;                         //科目親コード
        [MarshalAs(UnmanagedType.BStr)]
        public String KmkName;                              //科目名
        [MarshalAs(UnmanagedType.BStr)]
        public String KmkShortName;                         //科目略名
        [MarshalAs(UnmanagedType.BStr)]
        public String KmkRensoName;                         //科目連想名
        public Int32 KmkType;                               //科目種別
        public Int32 KmkTaishakuKubun;                      //科目貸借区分
        public Int32 KmkDRKazeiCode;                        //科目借方課税コード
        public Int32 KmkCRKazeiCode;                        //科目貸方課税コード
        public Int32 KmkJigyoBunrui;                        //科目事業区分
        public Int32 KmkShohizeiRate;                       //科目消費税率 0 or 8 or 10
        public Int32 KmkKeikaCode;                          //科目経過コード
        public Int32 KmkSeikaku;                            //科目性格
    }
    /// <summary>
    /// GetClinicSuitoMasterMr2 returns these rows as an array. The I4 attributes only restate the
    /// default marshaling for Int32. UpdateTime is kept as a string, not a date type, so callers
    /// parse it themselves.
    /// </summary>
    [ComVisible(true)]
    public struct SuitoMasterMR2
    {
        [MarshalAs(UnmanagedType.I4)]
        public Int32 Kubun;                                 //需要区分
        [MarshalAs(UnmanagedType.I4)]
        public Int32 JunNo;                                 //表示順番
        [MarshalAs(UnmanagedType.I4)]
        public Int32 Yukou;                                 //有効
        [MarshalAs(UnmanagedType.BStr)]
        public String Name;                                 //名
        [MarshalAs(UnmanagedType.BStr)]
        public String Kankamoku;                            //関与科目
        [MarshalAs(UnmanagedType.BStr)]
        public String Hokamoku;                             //補科目
        [MarshalAs(UnmanagedType.BStr)]
        public String UpdateTime;                           //更新時刻
    }
    /// <summary>
    /// ClinicAutoSwkGetMr2 receives these entries as an LPArray sized by its arraySize parameter.
    /// Each entry pairs a TorihikiMonth with a ShiwakeGetDate and ShiwakeGetTime.
    /// </summary>
    [ComVisible(true)]
    public struct ImportedDateInfo
    {
        [MarshalAs(UnmanagedType.I4)]
        public Int32 TorihikiMonth;                                 //取引月
        [MarshalAs(UnmanagedType.I4)]
        public Int32 ShiwakeGetDate;                                //仕訳データ取得日付
        [MarshalAs(UnmanagedType.I4)]
        public Int32 ShiwakeGetTime;                                //仕訳データ取得時刻
    }
    /// <summary>
    /// ClinicAutoSwkUpdateMr2 receives these entries as an LPArray sized by its arraySize
    /// parameter. IAccDataNo and DenSerNo together point to a single line.
    /// </summary>
    [ComVisible(true)]
    public struct ImportedSwkInfo
    {
        [MarshalAs(UnmanagedType.I4)]
        public Int32 DataKbn;                                       //電卓データ区分
        [MarshalAs(UnmanagedType.I4)]
        public Int32 UniCd;                                         //連番
        [MarshalAs(UnmanagedType.I4)]
        public Int32 IAccDataNo;                                     //会計システムの取引番号
        [MarshalAs(UnmanagedType.I4)]
        public Int32 DenSerNo;                                      //会計システムの取引行番号
    }
}
