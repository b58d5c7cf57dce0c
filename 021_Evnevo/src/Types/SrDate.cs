/*
 * Gives the current time as formatted strings or packed integers, in UTC or in Japan time. Every
 * Japan-time value comes from JstNow, which takes DateTime.UtcNow and converts it with ToJst
 * through the Windows time zone "Tokyo Standard Time". ToUtc performs the reverse conversion for a
 * value that already holds Japan time.
 */
using System;


namespace Evnevo.Types
{
    public static class SrDate
    {
        #region createDateTime
        /// <summary>
        /// 現在の日付時刻(UTC版) HH:mm
        /// </summary>
        public static string GetUtcStr_HHmm()
        {
            return DateTime.UtcNow.ToString("HH:mm");
        }
        /// <summary>
        /// 現在の日付時刻(UTC版) HH:mm:ss
        /// </summary>
        public static string GetUtcStr_HHmmss()
        {
            return DateTime.UtcNow.ToString("HH:mm:ss");
        }
        
        /// <summary>
        /// 現在の日付時刻(JST版) HH:mm
        /// </summary>
        /// <returns></returns>
        public static string GetJstStr_HHmm()
        {
            return JstNow().ToString("HH:mm");
        }
        /// <summary>
        /// 現在の日付時刻(JST版) HH:mm:ss
        /// </summary>
        /// <returns></returns>
        public static string GetJstStr_HHmmss()
        {
            return JstNow().ToString("HH:mm:ss");
        }

        /// <summary>
        /// 現在の日付時刻(JST版) yyyyMMddHHmmss
        /// </summary>
        /// <returns></returns>
        public static string GetJstStr_yyyyMMddHHmmss()
        {
            return JstNow().ToString("yyyyMMddHHmmss");
        }
        #endregion

        #region getDateTimeInt
        /// <summary>
        /// 現在の日付時刻 HHmmss
        /// </summary>
        /// <returns></returns>
        public static int GetJstInt_HHmmss()
        {
            // A single snapshot is read, so the hour, minute and second all belong to the same
            // instant.
            var n = JstNow();
            // The packed digits read as HHmmss: 13:05:09 gives 13*10000 + 5*100 + 9 = 130509. The
            // hour's leading zero is lost, so 09:30:00 gives 93000.
            return n.Hour * 10000 + n.Minute * 100 + n.Second;
        }

        /// <summary>
        /// 現在の年月日 yyyyMMdd
        /// </summary>
        public static int GetJstInt_yyyyMMdd()
        {
            var n = JstNow();
            // Same packing for the date, so a larger value is a later day and integer comparison
            // follows calendar order.
            return n.Year * 10000 + n.Month * 100 + n.Day;
        }

        /// <summary>
        /// 現在の月日 MMdd
        /// </summary>
        public static int GetJstInt_MMdd()
        {
            var n = JstNow();
            // Month 3, day 7 gives 3*100 + 7 = 307.
            return n.Month * 100 + n.Day;
        }
        #endregion


        public static DateTime ToUtc(DateTime jst)
        {
            // The zone is looked up by its Windows ID on every call; if the system lacks that
            // zone, FindSystemTimeZoneById throws instead of falling back.
            return TimeZoneInfo.ConvertTimeToUtc(
                            jst,
                            TimeZoneInfo.FindSystemTimeZoneById("Tokyo Standard Time")
                            );
        }

        public static DateTime ToJst(DateTime utc)
        {
            return TimeZoneInfo.ConvertTimeFromUtc(
                                                    utc,
                                                    TimeZoneInfo.FindSystemTimeZoneById("Tokyo Standard Time")
                                                    );
        }



        /// <summary>
        /// 現在の日付時刻(JST版)
        /// </summary>
        /// <returns></returns>
        public static DateTime JstNow()
        {
            return ToJst(DateTime.UtcNow);
        }


    }
}
