/*
 * Drives the CSAM file service against the test server held by CsamFixture. Listing, sorting and
 * deletion go through ClCSAccess. Chunked upload, the existence check, download as parts or by
 * URL, and cancellation call the CSAMS proxy directly with the session's serial and encrypted
 * password. Each test logs in under its own product code, and the list assertions count only that
 * product's entries.
 */
using System;
using System.Linq;
using System.Text;
using Evnevo.CSAM;
using Evnevo.CSAM.WebReference;
using Xunit;

namespace Evnevo.Tests.CSAM
{
    // SendFile, GetFile, GetFileDirect and CheckFileExist run inside ProgressForm, which hosts the WPF
    // ScaleControl and cannot be loaded under Mono: their service calls are made here through the
    // proxy with the arguments the workers build; the list, its parsing and DeleteFile go through
    // ClCSAccess.
    [Collection("CSAM")]
    public class FileTests
    {
        readonly CsamFixture _fx;

        public FileTests(CsamFixture fx)
        {
            _fx = fx;
        }

        [Fact]
        public void FileListOfTheProductAndOfAllProductsSorted()
        {
            // The BKF list is expected to hold exactly two entries, both tagged with that product.
            var cs = _fx.LoggedIn("BKF");
            Assert.Equal("001|正常終了", cs.GetFileList());
            Assert.Equal(2, cs.GetListCount());
            Assert.All(Enumerable.Range(0, 2), i => Assert.Equal("BKF", cs.GetOneFileData(i).ProductInfo));
            // Out of range gives an empty entry.
            Assert.Null(cs.GetOneFileData(5).FileName);

            // All products, order 2: newest date first.
            Assert.Equal("001|正常終了", cs.GetFileListEx(true, 2));
            // Across products, b_0501.cab is the newest, kyuyo.pdf (20240425) sits between, and
            // b_0401.cab is the oldest.
            Assert.Equal(new[] { "b_0501.cab", "kyuyo.pdf", "b_0401.cab" }, Enumerable.Range(0, cs.GetListCount()).Select(i => cs.GetOneFileData(i).FileName));
            // Order 1: by company, then newest first.
            cs.SortFileList(1);
            Assert.Equal(new[] { "kyuyo.pdf", "b_0401.cab", "b_0501.cab" }, Enumerable.Range(0, cs.GetListCount()).Select(i => cs.GetOneFileData(i).FileName));
            var f = cs.GetOneFileData(0);
            Assert.Equal(20240425, f.FileDate);
            Assert.Equal(120000, f.FileTime);
            Assert.Equal(2, f.FileType);
            // The product setting is put back after the all-products list.
            Assert.Equal("BKF", cs.ProductInfo);
        }

        [Fact]
        public void ChunkedUploadIsListedReadBackAndDeleted()
        {
            // FileType is set to 3, the type every chunk below is sent with and that DeleteFile is
            // given.
            var cs = _fx.LoggedIn("ZZZ");
            cs.FileType = 3;
            var svc = new CSAMS { Url = _fx.Server.Url };
            // The bytes follow i % 251, and 1000 is not a multiple of 251, so each chunk starts at
            // a different point of the pattern; chunks joined in the wrong order would not match.
            var content = Enumerable.Range(0, 2500).Select(i => (byte)(i % 251)).ToArray();
            // The file info travels as Base64 of UTF-16 text, and the list entry later shows it as
            // the plain text.
            string info = Convert.ToBase64String(Encoding.Unicode.GetBytes("202404|202403|給与"));
            // SendFileProgress with SplitSize 1000: 1000 + 1000 + 500, chunks numbered from 1.
            long split = 1000, count = (content.Length + split - 1) / split;
            // count = (2500 + 999) / 1000 = 3 with integer division, so chunk 3 carries bytes 2000
            // to 2499.
            for (int start = 1; start <= count; start++)
            {
                var data = content.Skip((int)((start - 1) * split)).Take((int)split).ToArray();
                string ret = svc.SendFile(CsamFixture.Serial, cs.EncryptedPass, "", "ZZZ", "up.cab", DateTime.UtcNow, true, "C社",
                    20240410, true, 101500, true, 3, true, "K01", "ID01", "D01", info, data, "" + data.Length, start, true, (int)count, true, "", "" + content.Length);
                Assert.Equal("OK|正常終了|S000", ret);
                // Until the last chunk is in, the file is not listed.
                Assert.Equal(start == count ? 1 : 0, ListNames(cs).Count(n => n == "up.cab"));
            }
            // Reads the list left loaded by the last ListNames call, where up.cab is expected at
            // index 0.
            var entry = cs.GetOneFileData(0);
            Assert.Equal("202404|202403|給与", entry.FileInfo);
            Assert.Equal("C社", entry.Company);
            Assert.Equal(3, entry.FileType);

            Assert.Equal("OK|正常終了|S000", svc.CheckFileExist(CsamFixture.Serial, cs.EncryptedPass, "", "ZZZ", 3, true, "up.cab", out string exist));
            Assert.Equal("TRUE", exist);
            // Only the concatenation of the returned parts is compared, not how the content is
            // split.
            Assert.Equal("OK|正常終了|S000", svc.GetFile(CsamFixture.Serial, cs.EncryptedPass, "", "ZZZ", 3, true, "up.cab", out byte[][] parts));
            Assert.Equal(content, parts.SelectMany(p => p).ToArray());
            Assert.Equal("OK|正常終了|S000", svc.GetFileOneDataList(CsamFixture.Serial, cs.EncryptedPass, "", "ZZZ", 3, true, "up.cab", out string[] urls));
            // There is one URL per stored chunk, three for the three chunks sent; each is fetched
            // with GetFileURLData and joined in list order.
            Assert.Equal(3, urls.Length);
            Assert.Equal(content, urls.SelectMany(u =>
            {
                Assert.Equal("OK|正常終了|S000", svc.GetFileURLData(CsamFixture.Serial, cs.EncryptedPass, "", "ZZZ", 3, true, "up.cab", u, out byte[] b));
                return b;
            }).ToArray());

            // DeleteFile through ClCSAccess; a second delete finds nothing (M007 → 100).
            Assert.Equal("001|正常終了", cs.DeleteFile(new[] { "up.cab" }, 1, 3, 1));
            Assert.DoesNotContain("up.cab", ListNames(cs));
            Assert.Equal("100|取得対象ファイルが存在しない", cs.DeleteFile(new[] { "up.cab" }, 1, 3, 1));
            // After deletion the raw proxy call ends its answer string with the status M007.
            Assert.EndsWith("|M007", svc.GetFile(CsamFixture.Serial, cs.EncryptedPass, "", "ZZZ", 3, true, "up.cab", out parts));
        }

        [Fact]
        public void CancelledUploadLeavesNothing()
        {
            var cs = _fx.LoggedIn("ZZY");
            var svc = new CSAMS { Url = _fx.Server.Url };
            var data = new byte[10];
            // This is the first chunk of an upload declared as two chunks totalling 20 bytes.
            // After CancelSendFile the second chunk still gets the success string, yet the file
            // never appears in the list.
            Assert.Equal("OK|正常終了|S000", svc.SendFile(CsamFixture.Serial, cs.EncryptedPass, "", "ZZY", "half.cab", DateTime.UtcNow, true, "", 0, true, 0, true, 1, true,
                "", "", "", "", data, "10", 1, true, 2, true, "", "20"));
            svc.CancelSendFile(CsamFixture.Serial, cs.EncryptedPass, "", "ZZY", 1, true, "half.cab");
            Assert.Equal("OK|正常終了|S000", svc.SendFile(CsamFixture.Serial, cs.EncryptedPass, "", "ZZY", "half.cab", DateTime.UtcNow, true, "", 0, true, 0, true, 1, true,
                "", "", "", "", data, "10", 2, true, 2, true, "", "20"));
            Assert.DoesNotContain("half.cab", ListNames(cs));
        }

        /// <summary>
        /// Reloads the product's list and returns its names in index order; the list stays loaded
        /// in cs, so later GetOneFileData calls read from it.
        /// </summary>
        static string[] ListNames(ClCSAccess cs)
        {
            Assert.Equal("001|正常終了", cs.GetFileList());
            return Enumerable.Range(0, cs.GetListCount()).Select(i => cs.GetOneFileData(i).FileName).ToArray();
        }
    }
}
