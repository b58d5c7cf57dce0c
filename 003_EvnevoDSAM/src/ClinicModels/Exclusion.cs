/*
 * Holds one excluded user's name, two state bytes and a start date. Each state is stored as a raw
 * byte with a read-only message string derived from it, and the date is stored as an int with a
 * derived DateTime view.
 */
using System;
using System.Xml.Serialization;
using System.Windows;
using Evnevo.DSAM.Mgrs;

namespace Evnevo.DSAM.ClinicModels
{
    /// <summary>パフォーマンス計測用の除外者情報</summary>
    public class Exclusion
    {
        /// <summary>利用者名</summary>
        public string UserName { get; set; }

        byte _state_MR;
        /// <summary>マスタ共通情報 State メール返信情報 与フラグ</summary>
        public string State_MR { get { return DSAMMgr.GetDsamStateMsg(_state_MR); }}
        /// <summary>マスタ共通情報 State メール返信情報 与フラグ</summary>
        public byte State_Byte_MR { get { return _state_MR; } set { _state_MR = value; } }

        byte _state_MA;
        /// <summary>マスタ共通情報 State マスタ情報 与フラグ</summary>
        public string State_MA { get { return DSAMMgr.GetDsamStateMsg(_state_MA); }}
        /// <summary>マスタ共通情報 State マスタ情報 与フラグ</summary>
        public byte State_Byte_MA { get { return _state_MA; } set { _state_MA = value; } }

        int _StartDate;
        /// <summary>除外対象者とする対象期間の開始日付（以後）</summary>
        public DateTime StartDate { get { 
            // The int is read as yyyymmdd: year = value / 10000, month = value / 100 % 100, day =
            // value % 100. Any length other than 8 characters, including 0, gives
            // DateTime.MinValue. Digits that form no real month or day make the constructor throw.
            return (_StartDate.ToString().Length == 8)? new DateTime(_StartDate / 10000, _StartDate / 100 % 100, _StartDate % 100, new System.Globalization.GregorianCalendar()) : DateTime.MinValue; }
            // Assignments here are discarded; StartDate_int is the only way to change the date.
            set { }
        }
        /// <summary>除外対象者とする対象期間の開始日付（以後）</summary>
        public int StartDate_int { get { return _StartDate; } set { _StartDate = value; } }
    }
}
