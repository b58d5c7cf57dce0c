/*
 * Checks the type helpers that parse strings into values and ranges, plus the command-line parser,
 * IP address arithmetic and file-name cleanup. Conversions return a default or a given fallback
 * instead of throwing, ranges fill missing ends from the given limits, and the parser sorts
 * arguments into options and plain parameters.
 */
using System;
using Evnevo.IO;
using Evnevo.IPAddress;
using Evnevo.Text;
using Evnevo.Types;
using Xunit;

namespace Evnevo.Tests.Library
{
    public class TypesTests
    {
        [Fact]
        public void ConversionsFallBackInsteadOfThrowing()
        {
            // Thousands separators are accepted, but a fraction is not, so 12.5 gives the default
            // 0 rather than a truncated 12.
            Assert.Equal(1234, SrConvert.ToInt("1,234"));
            Assert.Equal(0, SrConvert.ToInt("12.5"));
            Assert.Equal(-1, SrConvert.ToInt("x", -1));
            Assert.Equal(7, SrConvert.ToInt('7'));
            // 300 does not fit a byte, so 0 comes back rather than the wrapped 44.
            Assert.Equal(0, SrConvert.ToByte(300));
            Assert.Equal(12.5m, SrConvert.ToDecimal("12.5"));
            Assert.True(SrConvert.ToBool("TRUE"));
            // 1 yields false here, the fallback given.
            Assert.False(SrConvert.ToBool("1", false));
            Assert.Equal(DateTime.MinValue, SrConvert.ToDateTime("not a date"));
            Assert.Null(SrConvert.ToDateTimeOrNull("not a date"));
            // Unparsable and empty entries are dropped, not turned into zeros.
            Assert.Equal(new[] { 65, 66 }, SrConvert.ToIntArray("65,x,,66"));
        }

        [Fact]
        public void RangesParseWithDefaults()
        {
            // The limits 0 and 999 fill an end left out of the string; both given ends are
            // inclusive.
            var r = SrRangeHelper.ParseInt32("100,500", 0, 999);
            Assert.True(r.IsInside(100) && r.IsInside(500));
            Assert.False(r.IsInside(501));
            // Justify clamps into the range: 900 comes down to 500 and 1 goes up to 100.
            Assert.Equal(500, r.Justify(900));
            Assert.Equal(100, r.Justify(1));
            r = SrRangeHelper.ParseInt32("100,", 0, 999);
            Assert.Equal(999, r.Max);
            // A single value makes a one-point range.
            r = SrRangeHelper.ParseInt32("300", 0, 999);
            Assert.Equal(300, r.Min);
            Assert.Equal(300, r.Max);
            // A reversed range is kept as given, not swapped, so 300 is not inside it.
            Assert.False(SrRangeHelper.ParseInt32("500,100", 0, 999).IsInside(300));
            // The separator is a parameter, here ～.
            var d = SrRangeHelper.ParseDecimal("1.5～2.5", '～', 0, 10);
            Assert.True(d.IsInside(2.5m));
            Assert.False(d.IsInside(1.4m));
        }

        [Fact]
        public void TimeOfDayRangesWrapPastMidnight()
        {
            // Each comma-separated span is parsed on its own; the unparsable entry is skipped and
            // the rest are kept.
            var range = new SrTimeOfDayRange("09:00-12:00, 22:00-02:00, bad");
            Assert.True(range.IsInside(new TimeSpan(9, 0, 0)));
            // 22:00-02:00 ends before it starts, so it wraps past midnight and 1:30 is inside.
            Assert.True(range.IsInside(new TimeSpan(1, 30, 0)));
            // A DateTime is tested by its time of day only.
            Assert.True(range.IsInside(new DateTime(2024, 1, 1, 23, 0, 0)));
            Assert.False(range.IsInside(new TimeSpan(13, 0, 0)));
            // The display form drops leading hour zeros and uses ～ between the ends.
            Assert.Equal("9:00～12:00, 22:00～2:00", range.ToDispString());
            Assert.False(SrTimeOfDayRange.ValidateRangeFormat("09:00", out _, out _));
            // A span needs both ends, and an hour of 25 is rejected.
            Assert.False(SrTimeOfDayRange.ValidateRangeFormat("09:00-25:00", out _, out _));

            var dates = new SrDateTimeRange("2024/01/01 00:00-2024/01/31 23:59");
            Assert.True(dates.IsInside(new DateTime(2024, 1, 15)));
            Assert.False(dates.IsInside(new DateTime(2024, 2, 1)));
            // A range whose end is before its start fails validation.
            Assert.False(SrDateTimeRange.ValidateRangeValue("2024/02/01 00:00-2024/01/01 00:00", out _, out _));
        }

        [Fact]
        public void CommandLineOptionsValuesAndParameters()
        {
            var parser = new SrCommandLineParser();
            // The second array names the switches that take no value; both - and / mark options.
            parser.Parse(new[] { "-w", "snack", "in.txt", "/s", "-?", "out.txt" }, new[] { "s", "?" });
            Assert.Equal("snack", parser.Options["w"]);
            Assert.True(parser.HasOption("s"));
            // A switch is stored with a null value.
            Assert.Null(parser.Options["s"]);
            Assert.True(parser.HasUsage);
            Assert.Equal(new[] { "in.txt", "out.txt" }, parser.Parameters);

            var last = new SrCommandLineParser();
            last.Parse(new[] { "-a", "-b" });
            // An option not named as a switch takes the next argument as its value, even when that
            // argument looks like an option.
            Assert.Equal("-b", last.Options["a"]);
            // Repeating an option throws rather than overwriting its value.
            Assert.Throws<ArgumentException>(() => new SrCommandLineParser().Parse(new[] { "-x", "1", "-x", "2" }));
        }

        [Fact]
        public void AddressesAndFileNames()
        {
            // Each octet is weighted by 2^24, 2^16, 2^8 and 1: 192×16777216 + 168×65536 + 10×256 +
            // 20 = 3232238100.
            long ip = SrIPAddress.IpToLong(192, 168, 10, 20);
            Assert.Equal(3232238100L, ip);
            Assert.Equal(ip, SrIPAddress.IpToLong(new byte[] { 192, 168, 10, 20 }));
            Assert.Equal("192.168.10.20", SrIPAddress.LongToIP(ip));
            // Only the leading 24 bits are compared, so the two values match on those bits.
            Assert.True(SrIPAddress.LongToIPCompare(ip, SrIPAddress.IpToLong(192, 168, 10, 0), 24));
            // The third octet differs within the first 24 bits, so the comparison fails.
            Assert.False(SrIPAddress.ByteIPCompare(new byte[] { 192, 168, 11, 1 }, new byte[] { 192, 168, 10, 0 }, 24));

            // Spaces are removed, and %, / and . each become an underscore.
            Assert.Equal("report2024_a_b_csv", SrPathUtil.GetValidFileName("report 2024%a/b.csv"));
            // A full-width space is removed as well.
            Assert.Equal("会計データ", SrPathUtil.GetValidFileName("会計　データ"));
        }
    }
}
