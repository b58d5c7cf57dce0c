using System.Collections.Generic;

namespace Evnevo.DSAM.Mgrs
{
    class DSAMMgr
    {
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
            string sRet;
            _dicDsamStateMsg.TryGetValue(id, out sRet);
            return sRet;
        }
    }
}
