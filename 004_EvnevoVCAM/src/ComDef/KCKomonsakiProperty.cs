using System.Runtime.InteropServices;

namespace Evnevo.VCAM.ComDef
{
    // For COM

    [ComVisible(true)]
    public struct KCKomonsakiProperty
    {
        /// <summary>
        /// 内部コード
        /// </summary>
        [MarshalAs(UnmanagedType.I8)]
        public long InternalCode;

        /// <summary>
        /// 顧問先コード
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string Code;

        /// <summary>
        /// 顧問先名
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string Name;

        /// <summary>
        /// 0:担当顧問先以外、1:担当顧問先
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int TantoFlg;
    }
}
