/*
 * Describes one synchronization record: codes, names, remarks and two state bytes whose message
 * text is looked up through DSAMMgr on every read. The constructor runs Init, so new instances
 * start from fixed defaults. IsExistContainer decides from the two state bytes whether the record
 * still counts as present.
 */
using System;
using System.Xml.Serialization;
using System.Windows;
using Evnevo.DSAM.Mgrs;

namespace Evnevo.DSAM.ClinicModels
{
    public class SynchroData
    {
        #region プロパティ
        /// <summary>UniKCd</summary>
        public Int64 UniKCd { get; set; }
        /// <summary>KshCode</summary>
        public string KshCode { get; set; }
        /// <summary>KnyName</summary>
        public string KnyName { get; set; }
        byte _state_MR;
        /// <summary>マスタ共通情報 State メール返信情報 与フラグ</summary>
        public string State_MR { get { return DSAMMgr.GetDsamStateMsg(_state_MR); } }
        /// <summary>マスタ共通情報 State メール返信情報 与フラグ</summary>
        public byte State_Byte_MR { get { return _state_MR; } set { _state_MR = value; } }

        byte _state_MA;
        /// <summary>マスタ共通情報 State マスタ情報 与フラグ</summary>
        public string State_MA { get { return DSAMMgr.GetDsamStateMsg(_state_MA); } }
        /// <summary>マスタ共通情報 State マスタ情報 与フラグ</summary>
        public byte State_Byte_MA { get { return _state_MA; } set { _state_MA = value; } }
        /// <summary>Bikou</summary>
        public string Bikou { get; set; }
        /// <summary>HojinKojinKubun</summary>
        public Byte HojinKojinKubun { get; set; }
        /// <summary>KimatsuDate</summary>
        public Int32 KimatsuDate { get; set; }
        /// <summary>KnyCd</summary>
        public string KnyCd { get; set; }
        /// <summary>KshName</summary>
        public string KshName { get; set; }        
        /// <summary>今回実装したシステムにより必要となったXMLスキーマの版を示す字配テーブルの属性情報SchemaVersion3</summary>
        public string SchemaVersion { get; set; }
        #endregion

        #region  コンストラクタ

        /// <summary>
        /// 子供の存在チェック
        /// </summary>
        /// <returns></returns>
        public bool IsExistContainer()
        {
            // Returns false only when both state bytes equal DeletedAck; any other value in either
            // one makes the record count as existing.
            if (State_Byte_MR == (Byte)DSAMMgr.DsaM.DeletedAck &&
                State_Byte_MA == (Byte)DSAMMgr.DsaM.DeletedAck) return false;
            return true;
        }

        /// <summary>
        /// SynchroDataクラスのコンストラクタ
        /// </summary>
        public SynchroData()
        {
            // Construction relies on Init, so any default added there also applies to new
            // instances.
            Init();
        }
        #endregion

        #region メソッド

        /// <summary>
        /// 変数初期化
        /// </summary>
        public void Init()
        {
            // UniKCd starts at -1 and the strings at empty rather than null. HojinKojinKubun,
            // KimatsuDate, KnyCd, KshName and SchemaVersion are not touched: after construction
            // they hold 0 or null, and a later Init call leaves their current values in place.
            UniKCd = -1;
            KshCode = "";
            KnyName = "";
            State_Byte_MR = 0;
            State_Byte_MA = 0;
            Bikou = "";
        }
        #endregion
    }
}
