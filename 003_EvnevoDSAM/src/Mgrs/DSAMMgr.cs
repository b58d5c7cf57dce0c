/*
 * Maps DSAM state numbers to display text. The enum names the same numbers that serve as
 * dictionary keys.
 */
using System.Collections.Generic;

namespace Evnevo.DSAM.Mgrs
{
    class DSAMMgr
    {
        /// <summary>
        /// DSAM の状態（GetDsamStateMsg の番号）
        /// </summary>
        public enum DsaM : byte
        {
            None = 0,           // なし
            Updating = 1,       // 更新中
            Adding = 2,         // 追加中
            Reading = 3,        // 照会中
            OtherUser = 4,      // 他ユーザー利用中
            Deleted = 5,        // 削除
            DeletedAck = 6,     // 削除確認済み
        }

        /// <summary>
        /// 自分以外のユーザーがDSAMを使用中か
        /// </summary>
        private static Dictionary<byte, string> _dicDsamStateMsg = new Dictionary<byte, string>() {
            { 0 ,""},
            { 1 ,"更新中"},
            { 2 ,"追加中"},
            { 3 ,"照会中"},
            { 4 ,"他ユーザー利用中"},
            { 5 ,""},
            { 6 ,""},
        };

        /// <param name="id">timestamp_mng.procからとっている、timestamp_mngにはない(＝０の)場合もあり</param>
        public static string GetDsamStateMsg(byte id)
        {
            // Only states 1 to 4 have text, and 0, 5 and 6 map to an empty string. A number
            // outside 0 to 6 returns null, because TryGetValue leaves sRet null.
            string sRet;
            _dicDsamStateMsg.TryGetValue(id, out sRet);
            return sRet;
        }
    }
}
