/*
 * Tests the library's password policies, its serial-number and My Number check-digit validators,
 * and its string encryption and URL-safe Base64. The policy checks run inside a fresh AppDomain: a
 * static method there computes an int array and stores it under "results" with SetData, and
 * InFreshDomain reads it back with GetData before unloading the domain. The other tests call the
 * static validators directly.
 */
using System;
using Evnevo.Security;
using Evnevo.Types;
using Xunit;

namespace Evnevo.Tests.Library
{
    public class SecurityTests
    {
        // The policies come from tests/App.config: appSettings 90 days, warning 7, length 8,
        // letters and digits, not the same as before; section "adminPolicy" 30 days, length 12.
        // Mono's configuration system can lose the test config's settings once another part has
        // opened a mapped configuration, so each policy is read in a fresh AppDomain over that file.
        static int[] InFreshDomain(CrossAppDomainDelegate run)
        {
            // The new domain gets the current setup, so it reads the same test App.config and
            // loads the same assemblies.
            var domain = AppDomain.CreateDomain("policy", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                // The delegate runs inside the new domain, and the int[] it stores is serialized
                // across the boundary when it is read back.
                domain.DoCallBack(run);
                return (int[])domain.GetData("results");
            }
            finally
            {
                // Unloaded in finally, so a throwing callback does not leave the domain alive.
                AppDomain.Unload(domain);
            }
        }

        static void AppSettingsPolicy()
        {
            var policy = new SrPasswdPolicy();
            var sha = "prev-hash";
            // With 90 days counted from 2024-01-01, expiry falls on 2024-03-31 (30 days left in
            // January, then 29 in February and 31 in March). That leaves 30 days on 03-01, 7 on
            // 03-24 (exactly the warning limit) and 0 on 03-31.
            var updated = new DateTime(2024, 1, 1, 15, 30, 0);
            int d1 = -1, d2 = -1, d3 = -1;
            // In order: a new value equal to the previous one (sha), 7 characters, 8 letters
            // without digits, and 8 letters and digits. Each date call is followed by the days it
            // wrote through ref.
            AppDomain.CurrentDomain.SetData("results", new[]
            {
                policy.AdjustPasswd("prev-hash", "abc12345", sha),
                policy.AdjustPasswd("new", "abc1234", sha),
                policy.AdjustPasswd("new", "abcdefgh", sha),
                policy.AdjustPasswd("new", "abcd1234", sha),
                policy.AdjustPasswdDate("p", updated, new DateTime(2024, 3, 1), ref d1), d1,
                policy.AdjustPasswdDate("p", updated, new DateTime(2024, 3, 24), ref d2), d2,
                policy.AdjustPasswdDate("p", updated, new DateTime(2024, 3, 31), ref d3), d3,
            });
        }

        [Fact]
        public void PasswordPolicyFromAppSettings()
        {
            Assert.Equal(new[]
            {
                SrPasswdPolicy.PasswdResultSamePrev,
                SrPasswdPolicy.PasswdResultTooShort,
                SrPasswdPolicy.PasswdResultBadFormat,
                SrPasswdPolicy.PasswdResultSuccess,
                SrPasswdPolicy.PasswdDateResultSuccess, 30, // expires 2024-03-31
                SrPasswdPolicy.PasswdDateResultWarning, 7,
                SrPasswdPolicy.PasswdDateResultExpire, 0,
            }, InFreshDomain(AppSettingsPolicy));
        }

        static void NamedPolicy()
        {
            // "abcd12345" has 9 characters, below 12; "abcd12345678" has 12 and succeeds although
            // it equals the previous value; 30 days from 01-01 reaches 01-31, which expires.
            var policy = new SrNamedPasswdPolicy("adminPolicy");
            int days = 0;
            AppDomain.CurrentDomain.SetData("results", new[]
            {
                policy.AdjustPasswd("same", "abcd12345", "same"),
                policy.AdjustPasswd("same", "abcd12345678", "same"),
                policy.AdjustPasswdDate("p", new DateTime(2024, 1, 1), new DateTime(2024, 1, 31), ref days),
            });
        }

        [Fact]
        public void NamedPolicyReadsItsOwnSection()
        {
            // "no": the previous password may be used again; 12 characters needed.
            Assert.Equal(new[]
            {
                SrPasswdPolicy.PasswdResultTooShort,
                SrPasswdPolicy.PasswdResultSuccess,
                SrPasswdPolicy.PasswdDateResultExpire,
            }, InFreshDomain(NamedPolicy));
        }

        [Fact]
        public void SerialNumbersWithBadShapeOrCheckDigitAreRefused()
        {
            // Five digits, 16 digits in dashed groups of four, and 16 characters ending in letters
            // are all refused before the check digit is computed.
            Assert.Equal(SrSerialNumber.ValidateResult.ERR_FORMAT, SrSerialNumber.ValidateSerialNumber("12345"));
            Assert.Equal(SrSerialNumber.ValidateResult.ERR_FORMAT, SrSerialNumber.ValidateSerialNumber("1234-5678-9012-3456"));
            Assert.Equal(SrSerialNumber.ValidateResult.ERR_FORMAT, SrSerialNumber.ValidateSerialNumber("12345678901234ab"));
            // 1111…: the weighted sum 6×3 + 6 gives check digit 6, not 1.
            Assert.Equal(SrSerialNumber.ValidateResult.ERR_CHECK_DIGIT, SrSerialNumber.ValidateSerialNumber("1111111111111111"));
            // This dashed form passes the format check and reaches the check digit, unlike the
            // 4-4-4-4 form above.
            Assert.Equal(SrSerialNumber.ValidateResult.ERR_CHECK_DIGIT, SrSerialNumber.ValidateSerialNumber("1111-1111-11111-111"));
            Assert.False(SrSerialNumber.IsOk("1111111111111111"));
        }

        [Fact]
        public void MyNumberCheckDigits()
        {
            // Both 12- and 13-digit inputs are accepted; changing only the last digit of the
            // 12-digit value, or the first digit of the 13-digit value, breaks the check.
            Assert.Equal(SrMyNumber.ValidateResult.OK, SrMyNumber.ValidateMyNumber("123456789018"));
            Assert.Equal(SrMyNumber.ValidateResult.ERR_CHECK_DIGIT, SrMyNumber.ValidateMyNumber("123456789019"));
            Assert.Equal(SrMyNumber.ValidateResult.OK, SrMyNumber.ValidateMyNumber("7123456789012"));
            Assert.Equal(SrMyNumber.ValidateResult.ERR_CHECK_DIGIT, SrMyNumber.ValidateMyNumber("6123456789012"));
            Assert.Equal(SrMyNumber.ValidateResult.ERR_FORMAT, SrMyNumber.ValidateMyNumber("12345678901"));
            Assert.Equal(SrMyNumber.ValidateResult.ERR_FORMAT, SrMyNumber.ValidateMyNumber("12345678901a"));
        }

        [Fact]
        public void MyNumberWithTrailingNewlineIsAFormatError()
        {
            // The trailing newline alone turns an otherwise valid number into a format error.
            Assert.Equal(SrMyNumber.ValidateResult.ERR_FORMAT, SrMyNumber.ValidateMyNumber("123456789018\n"));
        }

        class NoExpiryPolicy : SrPasswdPolicy
        {
            /// <summary>
            /// With PasswdDate at "0", the test expects plain success, with no warning even one day
            /// after the change.
            /// </summary>
            public NoExpiryPolicy() { PasswdDate = "0"; PasswdWarning = "7"; }
        }

        [Fact]
        public void NoExpiryGivesNoWarning()
        {
            int days = -1;
            Assert.Equal(SrPasswdPolicy.PasswdDateResultSuccess,
                new NoExpiryPolicy().AdjustPasswdDate("p", new DateTime(2024, 1, 1), new DateTime(2024, 1, 2), ref days));
        }

        [Fact]
        public void EncryptionRoundTripsAndUrlSafeBase64()
        {
            // The ciphertext differs from the plain text and decrypts back with the same key; a
            // different key must give another result, or an exception, which SafeDecrypt turns
            // into null.
            var secret = SrEncrypt.EncryptString("会計データ 123", "key-one");
            Assert.NotEqual("会計データ 123", secret);
            Assert.Equal("会計データ 123", SrEncrypt.DecryptString(secret, "key-one"));
            Assert.NotEqual("会計データ 123", SafeDecrypt(secret, "other-key"));

            var bytes = new byte[] { 0xfb, 0xff, 0xfe };
            var encoded = SrEncrypt.UrlSafeEncodeBase64(bytes);
            // Standard Base64 of FB FF FE is "+//+", since the bits split into 62, 63, 63, 62; the
            // URL-safe form swaps + for - and / for _, and three bytes need no padding.
            Assert.Equal("-__-", encoded);
            Assert.Equal(bytes, SrEncrypt.UrlSafeDecodeBase64(encoded));
            // Round-trips a string through the URL-safe string helpers unchanged.
            Assert.Equal("ab?", SrEncrypt.UrlSafeDecodeBase64String(SrEncrypt.UrlSafeEncodeBase64String("ab?")));
        }

        static string SafeDecrypt(string s, string key)
        {
            try { return SrEncrypt.DecryptString(s, key); }
            catch (Exception) { return null; }
        }
    }
}
