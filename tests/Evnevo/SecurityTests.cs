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
        [Fact]
        public void PasswordPolicyFromAppSettings()
        {
            var policy = new SrPasswdPolicy();
            var sha = "prev-hash";
            Assert.Equal(SrPasswdPolicy.PasswdResultSamePrev, policy.AdjustPasswd("prev-hash", "abc12345", sha));
            Assert.Equal(SrPasswdPolicy.PasswdResultTooShort, policy.AdjustPasswd("new", "abc1234", sha));
            Assert.Equal(SrPasswdPolicy.PasswdResultBadFormat, policy.AdjustPasswd("new", "abcdefgh", sha));
            Assert.Equal(SrPasswdPolicy.PasswdResultSuccess, policy.AdjustPasswd("new", "abcd1234", sha));

            int days = -1;
            var updated = new DateTime(2024, 1, 1, 15, 30, 0);
            Assert.Equal(SrPasswdPolicy.PasswdDateResultSuccess, policy.AdjustPasswdDate("p", updated, new DateTime(2024, 3, 1), ref days));
            Assert.Equal(30, days); // expires 2024-03-31
            Assert.Equal(SrPasswdPolicy.PasswdDateResultWarning, policy.AdjustPasswdDate("p", updated, new DateTime(2024, 3, 24), ref days));
            Assert.Equal(7, days);
            Assert.Equal(SrPasswdPolicy.PasswdDateResultExpire, policy.AdjustPasswdDate("p", updated, new DateTime(2024, 3, 31), ref days));
            Assert.Equal(0, days);
        }

        [Fact]
        public void NamedPolicyReadsItsOwnSection()
        {
            var policy = new SrNamedPasswdPolicy("adminPolicy");
            // "no": the previous password may be used again; 12 characters needed.
            Assert.Equal(SrPasswdPolicy.PasswdResultTooShort, policy.AdjustPasswd("same", "abcd12345", "same"));
            Assert.Equal(SrPasswdPolicy.PasswdResultSuccess, policy.AdjustPasswd("same", "abcd12345678", "same"));
            int days = 0;
            Assert.Equal(SrPasswdPolicy.PasswdDateResultExpire, policy.AdjustPasswdDate("p", new DateTime(2024, 1, 1), new DateTime(2024, 1, 31), ref days));
        }

        [Fact]
        public void SerialNumbersWithBadShapeOrCheckDigitAreRefused()
        {
            Assert.Equal(SrSerialNumber.ValidateResult.ERR_FORMAT, SrSerialNumber.ValidateSerialNumber("12345"));
            Assert.Equal(SrSerialNumber.ValidateResult.ERR_FORMAT, SrSerialNumber.ValidateSerialNumber("1234-5678-9012-3456"));
            Assert.Equal(SrSerialNumber.ValidateResult.ERR_FORMAT, SrSerialNumber.ValidateSerialNumber("12345678901234ab"));
            // 1111…: the weighted sum 6×3 + 6 gives check digit 6, not 1.
            Assert.Equal(SrSerialNumber.ValidateResult.ERR_CHECK_DIGIT, SrSerialNumber.ValidateSerialNumber("1111111111111111"));
            Assert.Equal(SrSerialNumber.ValidateResult.ERR_CHECK_DIGIT, SrSerialNumber.ValidateSerialNumber("1111-1111-11111-111"));
            Assert.False(SrSerialNumber.IsOk("1111111111111111"));
        }

        [Fact]
        public void MyNumberCheckDigits()
        {
            Assert.Equal(SrMyNumber.ValidateResult.OK, SrMyNumber.ValidateMyNumber("123456789018"));
            Assert.Equal(SrMyNumber.ValidateResult.ERR_CHECK_DIGIT, SrMyNumber.ValidateMyNumber("123456789019"));
            Assert.Equal(SrMyNumber.ValidateResult.OK, SrMyNumber.ValidateMyNumber("7123456789012"));
            Assert.Equal(SrMyNumber.ValidateResult.ERR_CHECK_DIGIT, SrMyNumber.ValidateMyNumber("6123456789012"));
            Assert.Equal(SrMyNumber.ValidateResult.ERR_FORMAT, SrMyNumber.ValidateMyNumber("12345678901"));
            Assert.Equal(SrMyNumber.ValidateResult.ERR_FORMAT, SrMyNumber.ValidateMyNumber("12345678901a"));
        }

        [Fact]
        public void EncryptionRoundTripsAndUrlSafeBase64()
        {
            var secret = SrEncrypt.EncryptString("会計データ 123", "key-one");
            Assert.NotEqual("会計データ 123", secret);
            Assert.Equal("会計データ 123", SrEncrypt.DecryptString(secret, "key-one"));
            Assert.NotEqual("会計データ 123", SafeDecrypt(secret, "other-key"));

            var bytes = new byte[] { 0xfb, 0xff, 0xfe };
            var encoded = SrEncrypt.UrlSafeEncodeBase64(bytes);
            Assert.Equal("-__-", encoded);
            Assert.Equal(bytes, SrEncrypt.UrlSafeDecodeBase64(encoded));
            Assert.Equal("ab?", SrEncrypt.UrlSafeDecodeBase64String(SrEncrypt.UrlSafeEncodeBase64String("ab?")));
        }

        static string SafeDecrypt(string s, string key)
        {
            try { return SrEncrypt.DecryptString(s, key); }
            catch (Exception) { return null; }
        }
    }
}
