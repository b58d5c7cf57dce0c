/*
 * Represents sets of daily time windows and of absolute date-time windows. SrTimeOfDayRange parses
 * text such as "09:00-12:00,22:00-02:00" and stores each window as an SrRange<TimeSpan>. When a
 * window's end is earlier than its start, the end is moved past midnight, and IsInside tests a
 * time both as is and shifted by one day. SrDateTimeRange handles full date-time windows the same
 * way but never wraps, keeping only windows whose start is not after the end. Both classes drop
 * malformed items silently, so text with no valid item gives a range that contains nothing.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Linq;

namespace Evnevo.Types
{
    /// <summary>
    /// 稼働時間を表現する 時刻の範囲を表現するクラス
    /// 時刻だけなので単一のRange<decimal>でも良いかもしれないけど　余計な処理を避けるための派生クラス
    /// </summary>
    [Serializable]
    public class SrTimeOfDayRange
    {
        /// <summary>
        /// Each stored window has Min below 24 hours, Max below 48 hours, and Min &lt;= Max.
        /// </summary>
        private List<SrRange<TimeSpan>> timeRangeList;

        public SrTimeOfDayRange(TimeSpan startTime, TimeSpan endTime)
        {
            timeRangeList = new List<SrRange<TimeSpan>>(1);
            // Values of a day or more are first reduced to their time of day, so 25:00 to 26:00
            // becomes 01:00..02:00.
            timeRangeList.Add(GetTimeRangeItem(startTime, endTime));
        }

        public SrTimeOfDayRange(string timeRange)
        {
            // timeRange must not be null; items are separated by commas and each has the form
            // "HH:mm-HH:mm".
            var array = timeRange.Split(',');
            timeRangeList = new List<SrRange<TimeSpan>>(array.Length);

            foreach (var item in array)
            {
                DateTime start, end;
                // Invalid items are skipped rather than reported; call ValidateRangeFormat first
                // to detect them.
                if (ValidateRangeFormat(item, out start, out end))
                {
                    var range = GetTimeRangeItem(start.TimeOfDay, end.TimeOfDay);
                    timeRangeList.Add(range);    
                }
            }
        }

        public static bool ValidateRangeFormat(string rangeString, out DateTime start, out DateTime end)
        {
            // The outputs are reset so they hold DateTime.MinValue whenever false is returned
            // early.
            start = end = DateTime.MinValue;
            // Exactly one hyphen is allowed: "09:00-12:00" splits into two parts, while "09:00" or
            // "09:00-10:00-11:00" fail.
            var values = rangeString.Trim().Split('-');
            if(values.Length != 2)
                return false;

            if (!ValidateFormat(values[0].Trim(), out start) || !ValidateFormat(values[1].Trim(), out end))
            {
                return false;
            }
 
            return true;
        }

        /// <summary>
        /// 時刻を保持しているかどうかを調べる
        /// </summary>
        /// <param name="dateTime"></param>
        /// <returns></returns>
        public bool IsInside(DateTime dateTime)
        {
            return IsInside(dateTime.TimeOfDay);
        }

        /// <summary>
        /// 時刻を保持しているかどうかを調べる
        /// </summary>
        /// <param name="timeOfDay"></param>
        /// <returns></returns>
        public bool IsInside(TimeSpan timeOfDay)
        {
            // The input is reduced to its time of day so that the one-day shift below lands in the
            // 24h..48h band.
            timeOfDay = GetTimeOfDay(timeOfDay);

            // The shifted test catches the after-midnight part of a wrapped window: for
            // 22:00..26:00, stored from "22:00-02:00", 01:00 fails as itself but 25:00 is inside.
            return timeRangeList.Exists(rangeItem => rangeItem.IsInside(timeOfDay) || rangeItem.IsInside(timeOfDay.Add(TimeSpan.FromDays(1.0))));
        }


        #region プレゼンテーション
        /// <summary>
        /// 稼働時間の表示用文字列を取得する。
        /// 出力例) 9:00～12:00, 15:30～
        /// </summary>
        public string ToDispString()
        {
            var dispList = new List<string>();
            this.timeRangeList.ForEach(timeRange =>
            {
                var start = (TimeSpan)timeRange.Min;
                var end = (TimeSpan)timeRange.Max;
                // TimeSpan.Hours is taken modulo a day, so the wrapped window 22:00..26:00 prints
                // as "22:00～2:00"; hours have no leading zero and minutes always have two digits.
                dispList.Add(String.Format("{0}:{1:D2}～{2}:{3:D2}",
                    start.Hours, start.Minutes, end.Hours, end.Minutes));
            });
            return string.Join(", ", dispList.ToArray());
        }
        #endregion

        #region プライベートメソッド
        private TimeSpan GetTimeOfDay(TimeSpan time)
        {
            // Whole days are removed, so 1 day 1:30 becomes 1:30; values below one day pass
            // through unchanged.
            return time >= TimeSpan.FromDays(1) ? time.Subtract(TimeSpan.FromDays(time.Days)) : time;
        }

        private SrRange<TimeSpan> GetTimeRangeItem(TimeSpan startTime, TimeSpan endTime)
        {
            startTime = GetTimeOfDay(startTime);
            endTime = GetTimeOfDay(endTime);

            // An end earlier than the start means the window crosses midnight; equal times give a
            // window of a single instant.
            if (startTime > endTime)
            {
                endTime = endTime.Add(TimeSpan.FromDays(1));
            }
            return new SrRange<TimeSpan>(startTime, endTime);
        }
        #endregion
        public static bool ValidateFormat(string timeString, out DateTime dateTime)
        {
            // HH and mm each need two digits in the 0-23 and 0-59 ranges, so "9:00" and "24:00"
            // fail. NoCurrentDateDefault places the time on DateTime's first day, so only
            // TimeOfDay carries information.
            return DateTime.TryParseExact(timeString, Format, null, DateTimeStyles.NoCurrentDateDefault, out dateTime);
        }

        private const string Format = "HH:mm";

    }

    /// <summary>
    /// 稼働時間を表現する 日時の範囲を表現するクラス
    /// 時刻だけなので単一のRange<decimal>でも良いかもしれないけど　余計な処理を避けるための派生クラス
    /// </summary>
    [Serializable]
    public class SrDateTimeRange
    {
        private List<SrRange<DateTime>> timeRangeList;
        /// <summary>
        /// Minute and second precision are both accepted, and neither format contains '-', so
        /// ValidateRangeFormat can split on it without ambiguity.
        /// </summary>
        private static string[] Formats = new []{"yyyy/MM/dd HH:mm", "yyyy/MM/dd HH:mm:ss"};

        public SrDateTimeRange(string timeRange)
        {
            var array = timeRange.Split(',');
            timeRangeList = new List<SrRange<DateTime>>(array.Length);

            foreach (var item in array)
            {
                DateTime start, end;
                if (ValidateRangeValue(item, out start, out end))
                {
                    var range = new SrRange<DateTime>(start, end);
                    timeRangeList.Add(range);
                }
            }
        }

        public static bool ValidateRangeFormat(string rangeString, out DateTime start, out DateTime end)
        {
            start = end = DateTime.MinValue;
            var values = rangeString.Trim().Split('-');
            if(values.Length != 2)
                return false;

            if (!ValidateFormat(values[0].Trim(), out start) || !ValidateFormat(values[1].Trim(), out end))
            {
                return false;
            }
 
            return true;
        }

        public static bool ValidateRangeValue(string rangeString, out DateTime start, out DateTime end)
        {
            if (!ValidateRangeFormat(rangeString, out start, out end))
                return false;
            // A window whose start is after its end is rejected, so no midnight wrapping is
            // needed; equal values are kept.
            return start.CompareTo(end) <= 0;
        }


        /// <summary>
        /// 時刻を保持しているかどうかを調べる
        /// </summary>
        /// <param name="dateTime"></param>
        /// <returns></returns>
        public bool IsInside(DateTime dateTime)
        {
            // True when any window contains the value, with both ends inclusive.
            return timeRangeList.Any(r => r.IsInside(dateTime));
        }


        public static bool ValidateFormat(string dateTimeString, out DateTime dateTime)
        {
            return DateTime.TryParseExact(dateTimeString, Formats, null, DateTimeStyles.None, out dateTime);
        }
    }

}
