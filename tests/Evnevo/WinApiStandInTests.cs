/*
 * Round-trips a file through SrTzCrypt and checks SrDate's conversions between UTC and Japan time.
 * Each test gets its own temp folder, created in the constructor and removed with its contents in
 * Dispose, so the source, encrypted and decrypted files never collide between runs.
 */
using System;
using System.IO;
using Evnevo.Security;
using Evnevo.Types;
using Xunit;

namespace Evnevo.Tests.Library
{
    // SrTzCrypt (kernel32 LoadLibraryEx + TzCryptLib) and SrDate ("Tokyo Standard Time" from TZDIR)
    // through the Windows API stand-in.
    public class WinApiStandInTests : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "evnevo-tz-" + Guid.NewGuid().ToString("N"));

        public WinApiStandInTests() { Directory.CreateDirectory(dir); }

        public void Dispose() { Directory.Delete(dir, true); }

        [Fact]
        public void TzCryptEncryptsAndDecryptsAFileBack()
        {
            var src = Path.Combine(dir, "data.csv");
            var enc = Path.Combine(dir, "data.enc");
            var dec = Path.Combine(dir, "data.dec");
            // Arbitrary bytes, including 0x00 and 0xff, so the round trip must be byte exact.
            var data = new byte[] { 0x82, 0xa0, 0x2c, 0x31, 0x0d, 0x0a, 0x00, 0xff };
            File.WriteAllBytes(src, data);

            Assert.Equal(SrTzCrypt.ResultCode.Success, SrTzCrypt.Encrypt(src, enc, "key-1"));
            // The encrypted file must differ from the input, and decrypting with the same key must
            // restore it.
            Assert.NotEqual(data, File.ReadAllBytes(enc));
            Assert.Equal(SrTzCrypt.ResultCode.Success, SrTzCrypt.Decrypt(enc, dec, "key-1"));
            Assert.Equal(data, File.ReadAllBytes(dec));

            // A file that was never encrypted does not decrypt; a missing file is a file error.
            Assert.Equal(SrTzCrypt.ResultCode.DecryptFailed, SrTzCrypt.Decrypt(src, dec, "key-1"));
            Assert.Equal(SrTzCrypt.ResultCode.FileError, SrTzCrypt.Encrypt(Path.Combine(dir, "none"), enc, "key-1"));
        }

        [Fact]
        public void SrDateConvertsBetweenUtcAndTokyoTime()
        {
            // Japan keeps UTC+9 all year, no daylight saving.
            var utc = new DateTime(2024, 12, 31, 15, 30, 0, DateTimeKind.Utc);
            // 15:30 UTC plus 9 hours crosses midnight into the next day and year.
            Assert.Equal(new DateTime(2025, 1, 1, 0, 30, 0), SrDate.ToJst(utc));
            // An Unspecified value is read as Japan time and moved back 9 hours.
            Assert.Equal(utc, SrDate.ToUtc(new DateTime(2025, 1, 1, 0, 30, 0, DateTimeKind.Unspecified)));
            Assert.Equal(new DateTime(2024, 7, 1, 9, 0, 0), SrDate.ToJst(new DateTime(2024, 7, 1, 0, 0, 0, DateTimeKind.Utc)));

            var jst = SrDate.JstNow();
            // JstNow must equal UTC plus 9 hours; the window allows for the gap between the two
            // clock reads.
            Assert.InRange((jst - DateTime.UtcNow.AddHours(9)).TotalSeconds, -5, 1);
        }
    }
}
