/*
 * Section name constants held in a static class named Enum, not a real enum. Inside
 * OCRClient.Application.Common that name hides System.Enum, and Sections refers to it as
 * Common.Enum.
 */
using OCRClient.Application.Common.Validation;
using System;
using System.ComponentModel.DataAnnotations;

namespace OCRClient.Application.Common
{
    public static class Enum
        
    {
        public const string BaseInfo = "BaseInfo";
        public const string Shunyu = "Shunyu";
        public const string Genka = "Genka";
        public const string Ikusei = "Ikusei";
        public const string Kojinhi = "Kojinhi";

        public const string SenjushaKyuyo = "SenjushaKyuyo";
        public const string NonsanIgaiTana = "NonsanIgaiTana";

        public const string BS_Kari = "BS_Kari";
        public const string BS_Kashi = "BS_Kashi";
    }
}
