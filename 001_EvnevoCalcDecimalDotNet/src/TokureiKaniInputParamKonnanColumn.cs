using System.Runtime.InteropServices;

namespace Evnevo.CalcDecimalDotNet
{
    /// <summary>	
    /// 特例計算比率の混在列計算における入力パラメータ用クラス	
    /// </summary>	
    [StructLayout(LayoutKind.Sequential)]
    [ComVisible(true)]
    public struct TokureiKaniInputParamKonnanColumn
    {
        /// <summary>	
        /// (com)
        /// 事業区分	
        /// </summary>	
        public int JigyoBunrui;
        /// <summary>	
        /// (com)
        /// true=上記混在列の場合のみ : true=割合を計算(固定資産の譲渡)
        /// </summary>	
        public bool IsWariaiKeisanKonnan;
        /// <summary>	
        /// (com)
        /// 上記混在列の場合のみ : 混在税込売上
        /// </summary>	
        [MarshalAs(UnmanagedType.Currency)]
        public decimal KonnanZeikomiUriage;
        /// <summary>	
        /// (com)
        /// 上記混在列の場合のみ : 混在税込売上返還等
        /// </summary>	
        [MarshalAs(UnmanagedType.Currency)]
        public decimal KonnanZeikomiUriageHenkan;
        /// <summary>	
        /// (com)
        /// 上記混在列の場合のみ : 混在税込貸倒れ
        /// </summary>	
        [MarshalAs(UnmanagedType.Currency)]
        public decimal KonnanZeikomiKashidaore;
        /// <summary>	
        /// (com)
        /// 上記混在列の場合のみ : 混在税込貸倒れ回収
        /// </summary>	
        [MarshalAs(UnmanagedType.Currency)]
        public decimal KonnanZeikomiKashidaoreKaisyu;
        /// <summary>	
        /// (com)
        /// 上記混在列の場合のみ : 混在売上げ対価を得ない割合(比率)の分子
        /// </summary>	
        [MarshalAs(UnmanagedType.Currency)]
        public decimal KeigenWariaiBunshi;
        /// <summary>	
        /// (com)
        /// 上記混在列の場合のみ : 混在売上げ対価を得ない割合(比率)の分母
        /// </summary>	
        [MarshalAs(UnmanagedType.Currency)]
        public decimal KeigenWariaiBunbo;
    }	
}
