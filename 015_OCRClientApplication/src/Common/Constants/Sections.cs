/*
 * Aliases for the section names in Common.Enum, with identical values. Because they are const, the
 * values are copied into calling code at compile time, so changing them requires callers to be
 * rebuilt.
 */
namespace OCRClient.Application.Common.Constants
{
    public static class Sections
    {
        public const string BaseInfo = Common.Enum.BaseInfo;
        public const string Shunyu = Common.Enum.Shunyu;
        public const string Genka = Common.Enum.Genka;
        public const string Ikusei = Common.Enum.Ikusei;
        public const string Kojinhi = Common.Enum.Kojinhi;

        public const string SenjushaKyuyo = Common.Enum.SenjushaKyuyo;
        public const string NonsanIgaiTana = Common.Enum.NonsanIgaiTana;

        public const string BS_Kari = Common.Enum.BS_Kari;
        public const string BS_Kashi = Common.Enum.BS_Kashi;   // 貸借対照表 貸方（負債）
    }
}
