/*
 * Describes one journal entry sent in the SwkInfos array of SendResults. It carries identifying
 * Guids, the bank transaction it came from, and a debit (DR) and credit (CR) side with matching
 * fields. Then come the summary text, two tag codes, a memo, a presumption id and status, and
 * RequestingServiceId. Amounts are 64-bit integers, names BSTR strings, and codes and flags 4-byte
 * integers. The DR and CR blocks mirror each other field for field.
 */
using System;
using System.Runtime.InteropServices;

namespace Evnevo.MLCL.ComDef
{
    /// <summary>
    /// Sequential by default, so the COM side sees fields in declaration order. Inserting, removing
    /// or reordering one shifts every later offset for existing callers.
    /// </summary>
    [ComVisible(true)]
    public struct MLCLSwkInfo
    {
        /// <summary>
        /// Like the other Guid fields here, this marshals as a 16-byte GUID structure.
        /// </summary>
        public Guid DatId;
        public Guid OwnerId;
        /// <summary>
        /// MLCLPassbookInfo, sent in the same call, carries its own Guid identifiers OwnerSid and
        /// PassbookSid.
        /// </summary>
        public Guid PassbookId;

        public Guid IBMeisaiId;

        [MarshalAs(UnmanagedType.I4)]
        public int AddNo;

        /// <summary>
        /// The same name and type as MLCLPresumeRequest.DealingType.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int DealingType;

        /// <summary>
        /// MLCLPresumeRequest has a field of the same name, documented there as the counterparty
        /// name.
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string DealingRemarks;

        [MarshalAs(UnmanagedType.I4)]
        public int TorihikiDate;




        /// <summary>借方勘定科目名</summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string DRKnjKmkName;

        /// <summary>借方補助科目名</summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string DRHojKmkName;

        /// <summary>借方部門名</summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string DRBmnName;

        /// <summary>借方課税区分</summary>
        [MarshalAs(UnmanagedType.I4)]
        public int DRKazeiKubun;

        /// <summary>借方課税売上額</summary>
        [MarshalAs(UnmanagedType.I8)]
        public long DRKin;

        /// <summary>借方消費税額</summary>
        [MarshalAs(UnmanagedType.I8)]
        public long DRShohizeiKin;

        /// <summary>借方税処理</summary>
        [MarshalAs(UnmanagedType.I4)]
        public int DRZeishori;

        /// <summary>借方消費税率</summary>
        [MarshalAs(UnmanagedType.I4)]
        public int DRShohizeiRate;

        /// <summary>借方軽減税率</summary>
        [MarshalAs(UnmanagedType.I4)]
        public int DRKeigenZeiritu;

        /// <summary>借方経過措置</summary>
        [MarshalAs(UnmanagedType.I4)]
        public int DRKeikaCode;

        /// <summary>借方事業区分</summary>
        [MarshalAs(UnmanagedType.I4)]
        public int DRJigyoBunrui;

        /// <summary>貸方勘定科目名</summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string CRKnjKmkName;

        /// <summary>貸方補助科目名</summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string CRHojKmkName;

        /// <summary>貸方部門名</summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string CRBmnName;

        /// <summary>貸方課税区分</summary>
        [MarshalAs(UnmanagedType.I4)]
        public int CRKazeiKubun;

        /// <summary>貸方課税売上額</summary>
        [MarshalAs(UnmanagedType.I8)]
        public long CRKin;

        /// <summary>貸方消費税額</summary>
        [MarshalAs(UnmanagedType.I8)]
        public long CRShohizeiKin;

        /// <summary>貸方税処理</summary>
        [MarshalAs(UnmanagedType.I4)]
        public int CRZeishori;

        /// <summary>貸方消費税率</summary>
        [MarshalAs(UnmanagedType.I4)]
        public int CRShohizeiRate;

        /// <summary>貸方軽減税率</summary>
        [MarshalAs(UnmanagedType.I4)]
        public int CRKeigenZeiritu;

        /// <summary>貸方経過措置</summary>
        [MarshalAs(UnmanagedType.I4)]
        public int CRKeikaCode;

        /// <summary>貸方事業区分</summary>
        [MarshalAs(UnmanagedType.I4)]
        public int CRJigyoBunrui;




        /// <summary>摘要</summary>
        /// <remarks>
        /// [摘要]|[貸方通帳名]入出金
        /// </remarks>
        [MarshalAs(UnmanagedType.BStr)]
        public string Tekiyo;

        /// <summary>付箋１</summary>
        /// <remarks>
        /// 付箋１　推測ビュッフェ用
        /// YRGlobal.FSN1_ONLINE_PRESUME 推測失敗
        /// YRGlobal.FSN1_ONLINE_PRESUME_1_0 推測1.0
        /// YRGlobal.FSN1_ONLINE_PRESUME_2_0 ML推測2.0
        /// YRGlobal.FSN1_ONLINE_PRESUME_2_0_EXTENSION		ML推測2.0 赤伝対応用
        /// YRGlobal.FSN1_ONLINE_PRESUME_2_0_AUTO_INPUT	ML推測2.0 自動計上対応
        /// </remarks>
        [MarshalAs(UnmanagedType.I4)]
        public int Fusen1;

        /// <summary>付箋２</summary>
        /// <remarks>
        /// YRGlobal.FSN2_ONLINE_PRESUME_SELECT_FAILD					選定ロジック失敗
        /// YRGlobal.FSN2_ONLINE_PRESUME_SELECT_JIGYO					選定ロジック・業種固有
        /// YRGlobal.FSN2_ONLINE_PRESUME_SELECT_RENKAKU_1				選定ロジック・連携項目先頭一致
        /// YRGlobal.FSN2_ONLINE_PRESUME_SELECT_RENKAKU_2				選定ロジック・連携項目部分一致
        /// YRGlobal.FSN2_ONLINE_PRESUME_SELECT_TEKIYO_1				選定ロジック・摘要先頭一致
        /// YRGlobal.FSN2_ONLINE_PRESUME_SELECT_TEKIYO_2				選定ロジック・摘要部分一致
        /// YRGlobal.FSN2_ONLINE_PRESUME_SELECT_TORIHIKI				選定ロジック・取引先登録
        /// YRGlobal.FSN2_ONLINE_PRESUME_SELECT_RULE					選定ロジック・推測ルール
        /// YRGlobal.FSN2_ONLINE_PRESUME_SELECT_7						選定ロジック・自動入力
        /// 
        /// YRGlobal.FSN2_ONLINE_PRESUME_SELECT_TEKIYO_PRIORITY		選定ロジック・仕訳帳の内容を最優先（例外処理)
        /// </remarks>
        [MarshalAs(UnmanagedType.I4)]
        public int Fusen2;

        /// <summary>取引区分</summary>
        [MarshalAs(UnmanagedType.I4)]
        public int TorihikiKubun;

        /// <summary>メモ</summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string Memo;

        /// <summary>
        /// A Guid is 16 bytes, the same size as the PresumeId byte array in MLCLPresumeResult,
        /// though the two are declared with different types.
        /// </summary>
        public Guid PresumeId;

        /// <summary>推測ステータス（1：推測完了、5：推測対象外、初期値="1"））</summary>
        /// <remarks>
        /// データ推測単体テスト仕様書.xlsx
        /// 添付08.推測スキーマ、データの永続化に関する注意点.xls
        /// WizardSet.Wzd0340 推測ステータス 
        /// YRGlobal.KOUMOKU_0003
        /// </remarks>
        [MarshalAs(UnmanagedType.I4)]
        public int PresumeStatus;

        /// <summary>=RequestingServiceId</summary>
        [MarshalAs(UnmanagedType.I4)]
        public int RequestingServiceId;
    }
}
