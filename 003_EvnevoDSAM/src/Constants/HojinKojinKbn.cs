/*
 * COM-visible enum stored in one byte; None is 0, and Npo is an alias of NPO sharing value 3.
 */
using System;
using System.Runtime.InteropServices;

namespace Evnevo.DSAM.Constants
{
    [ComVisible(true)]
    public enum HojinKojinKbn : Byte
    {
        None = 0,           // 指定無し
        Hojin = 1,          // 法人区分

        Kojin = 2,          // 個人区分
        NPO = 3,            // NPO法人
        Npo = NPO,          // NPO法人（別名）
        Kaigo = 4,          // 介護
    }
}
