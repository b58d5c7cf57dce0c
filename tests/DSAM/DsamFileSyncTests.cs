using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text;
using Evnevo.DSAM;
using Evnevo.DSAM.Constants;
using Evnevo.DSAM.Entities;
using Evnevo.DSAM.Utilities;
using Evnevo.DSAM.Web;
using Xunit;

namespace Evnevo.Tests.DSAM
{
    // D8, the accounting-data file sync, below the progress form: what UploadFileProc, DownloadFileProc and
    // CancelSynchroModeProc run, against the SOAP stand-in (chunks of 1000 bytes, set in Evnevo.DSAM.config).
    public partial class DsamWebApiTests
    {
        static string NewDir()
        {
            var dir = Path.Combine(Path.GetTempPath(), "dsam-sync-" + Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            return dir;
        }

        static readonly MethodInfo SendFileMethod = typeof(DSAccess).GetMethod("SendFile", BindingFlags.NonPublic | BindingFlags.Static);

        // UploadFileProc: start, each file in chunks (a backup is checked by AccCabUtil), client details, end;
        // on a refusal the upload is ended with Cancel.
        static SimpleResult Upload(DSAccess ds, Kanyo kanyo, SyncMode mode, params Tuple<string, int>[] files)
        {
            var ctx = Context(ds);
            using (var helper = new ClientHelper<IACCClient>(ClientFactory.CreateIACCClient))
            using (var cancel = new Cancelable())
            {
                string uploadId;
                var r = helper.Client.UploadStartEx(out uploadId, ctx, kanyo.UniKCd, mode);
                if (r.ErrCode != DsamResultCode.Succeeded) { return r; }
                foreach (var f in files)
                {
                    r = (SimpleResult)SendFileMethod.Invoke(null, new object[] { helper, cancel, ctx, kanyo.UniKCd, uploadId, f.Item1, f.Item2 });
                    if (r.ErrCode != DsamResultCode.Succeeded)
                    {
                        helper.Client.UploadEndEx(ctx, kanyo.UniKCd, uploadId, UploadMode.Cancel);
                        return r;
                    }
                }
                r = helper.Client.KanyoDataUpdateEx(ctx, uploadId, kanyo);
                return r.ErrCode != DsamResultCode.Succeeded ? r : helper.Client.UploadEndEx(ctx, kanyo.UniKCd, uploadId, UploadMode.Update);
            }
        }

        // DownloadFileProc: the file list (taking the sync lock), then each file chunk by chunk. The job reads
        // the chunks through BeginGetFileURLData / EndGetFileURLData; Mono's WCF client drops the out
        // parameters of an End method (the bytes come back null), so the chunks are read here through the
        // same contract's synchronous GetFileURLData.
        static SimpleResult Download(DSAccess ds, long uniKCd, SyncMode mode, out Dictionary<int, byte[]> files)
        {
            files = new Dictionary<int, byte[]>();
            var ctx = Context(ds);
            using (var helper = new ClientHelper<IACCClient>(ClientFactory.CreateIACCClient))
            {
                string json;
                var r = helper.Client.GetFileListEx(out json, ctx, uniKCd, mode);
                if (r.ErrCode != DsamResultCode.Succeeded) { return r; }
                foreach (var f in JsonUtil.Deserialize<IEnumerable<DsamFile>>(json))
                {
                    var data = new List<byte>();
                    foreach (var chunk in f.ChunkFileList.OrderBy(c => c.ChunkFileIndex))
                    {
                        string err;
                        byte[] bytes;
                        Assert.Equal(0, helper.Client.GetFileURLData(out err, out bytes, ctx.KikCd, ctx.UserId, ctx.Password, (int)ctx.UserClass, uniKCd, chunk.ChunkFileURL));
                        Assert.Equal(chunk.ChunkFileSize, bytes.Length);
                        data.AddRange(bytes);
                    }
                    Assert.Equal(f.FileLength, data.Count);
                    files[(int)f.IAccFileType] = data.ToArray();
                }
                return r;
            }
        }

        static SimpleResult SyncCancel(DSAccess ds, long uniKCd)
        {
            using (var helper = new ClientHelper<IACCClient>(ClientFactory.CreateIACCClient))
            {
                return helper.Client.SyncCancelEx(Context(ds), uniKCd);
            }
        }

        static string Backup(string dir, string name, int entryBytes)
        {
            var path = Path.Combine(dir, name);
            using (var zip = ZipFile.Open(path, ZipArchiveMode.Create))
            {
                var rnd = new Random(entryBytes);
                var data = new byte[entryBytes];
                rnd.NextBytes(data);
                using (var s = zip.CreateEntry("data.bin", CompressionLevel.NoCompression).Open()) { s.Write(data, 0, data.Length); }
            }
            return path;
        }

        static Kanyo Client(long uniKCd, string kshName)
        {
            return new Kanyo { UniKCd = uniKCd, KshCode = "0012-0034", KshName = kshName, HojinKojinKubun = HojinKojinKbn.Kojin, KimatsuDate = 1231, SchemaVersion = "3", Bikou = "" };
        }

        [Fact]
        public void UploadThenDownloadGivesTheSameBytesAndTheSyncLockIsHeld()
        {
            var _dir = NewDir();
            var yamada = Session("yamada", "pass1234");
            Assert.Equal(0, Login(yamada));
            var backup = Backup(_dir, "backup.acc", 2500);            // three chunks of 1000 bytes
            var journal = Path.Combine(_dir, "journal.txt");
            File.WriteAllText(journal, string.Concat(Enumerable.Repeat("2024/04/01,現金,売上,1000\n", 40)), Encoding.UTF8);

            var up = Upload(yamada, Client(9001, "青空太郎（更新）"), SyncMode.Update,
                Tuple.Create(backup, (int)DsamFileType.Backup), Tuple.Create(journal, (int)DsamFileType.TsuikaShiwake));
            Assert.Equal(DsamResultCode.Succeeded, up.ErrCode);
            Assert.Equal(File.ReadAllBytes(backup), _fx.Server.PublishedFile(12345, 9001, 1));
            // KanyoDataUpdate changed the client row the Web API serves
            KanyosakiInfo2 row;
            string err;
            Assert.Equal(0, yamada.GetKanyosakiInfo2(9001, out row, out err));
            Assert.Equal("青空太郎（更新）", row.KshName);

            Dictionary<int, byte[]> files;
            Assert.Equal(DsamResultCode.Succeeded, Download(yamada, 9001, SyncMode.Update, out files).ErrCode);
            Assert.Equal(File.ReadAllBytes(backup), files[1]);
            Assert.Equal(File.ReadAllBytes(journal), files[4]);
            Assert.Equal("yamada", _fx.Server.SyncLockHolder(12345, 9001));

            // another user can neither download nor upload while yamada holds the client
            var suzuki = Session("suzuki", "pass5678");
            Assert.Equal(DsamResultCode.SyncLocked, Download(suzuki, 9001, SyncMode.Update, out files).ErrCode);
            Assert.Equal(DsamResultCode.SyncLocked, Upload(suzuki, Client(9001, "x"), SyncMode.Update, Tuple.Create(journal, 4)).ErrCode);
            // CancelSynchroMode releases it
            Assert.Equal(DsamResultCode.Succeeded, SyncCancel(yamada, 9001).ErrCode);
            Assert.Null(_fx.Server.SyncLockHolder(12345, 9001));
            // a modeless download takes no lock
            Assert.Equal(DsamResultCode.Succeeded, Download(suzuki, 9001, SyncMode.Modeless, out files).ErrCode);
            Assert.Null(_fx.Server.SyncLockHolder(12345, 9001));
        }

        [Fact]
        public void BrokenBackupIsRefusedByTheCheckAndNothingIsPublished()
        {
            var _dir = NewDir();
            var yamada = Session("yamada", "pass1234");
            Assert.Equal(0, Login(yamada));
            var broken = Path.Combine(_dir, "broken.acc");
            File.WriteAllBytes(broken, Encoding.ASCII.GetBytes(new string('x', 1500)));

            // AccCabUtil answers 7 (broken content), which the client reads as VerifyErr6
            var up = Upload(yamada, Client(9002, "緑山一郎"), SyncMode.Update, Tuple.Create(broken, (int)DsamFileType.Backup));
            Assert.Equal(DsamResultCode.VerifyErr6, up.ErrCode);
            Assert.Null(_fx.Server.PublishedFile(12345, 9002, 1));
            Dictionary<int, byte[]> files;
            Assert.Equal(DsamResultCode.FileNotFound, Download(yamada, 9002, SyncMode.Read, out files).ErrCode);
        }

        [Fact]
        public void FileSendKeepsTheDocumentsWithTheirFileInfo()
        {
            var dir = NewDir();
            var yamada = Session("yamada", "pass1234");
            Assert.Equal(0, Login(yamada));
            var zip = Backup(dir, "docs.zip", 300);
            var infos = new[] { new DsamPDFFileInfo { no = 1, fName = "請求書.pdf", fSize = 12.5, pageNo = 2 } };
            var before = _fx.Server.FileSendIds.Count;
            string err;
            int rc = yamada.FileSend(9001, infos, infos.Length, zip, out err);

            // start, document, end: the stand-in keeps the zip and the file list
            var id = Assert.Single(_fx.Server.FileSendIds.Skip(before));
            var doc = Assert.Single(_fx.Server.SentDocuments(id));
            Assert.Equal(File.ReadAllBytes(zip), doc.Item2);
            Assert.Contains("\"fName\":\"請求書.pdf\"", doc.Item1);
            Assert.Contains("\"pageNo\":2", doc.Item1);
            // Then the job opens the portal page with Process.Start(url), which Mono cannot hand to a browser:
            // the job reports 901 with that error (on Windows 0).
            Assert.True(rc == 0 || (rc == 901 && err.Contains("Win32Exception")), rc + " " + err);

            // an unknown client is refused at the start and nothing is kept
            Assert.Equal(4, yamada.FileSend(9999, infos, infos.Length, zip, out err));
            Assert.Equal(before + 1, _fx.Server.FileSendIds.Count);
        }

        // The file jobs run inside the progress form; their DoWork procedures take no form, so they run here
        // after the public call has set the job's values (under Mono the form itself ends the call with 901).
        internal static void RunProc(DSAccess ds, string proc)
        {
            typeof(DSAccess).GetMethod(proc, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(ds, new object[] { null, new System.ComponentModel.DoWorkEventArgs(null) });
        }

        [Fact]
        public void ReturnedClaimsAreSentAndComeBackInTheClinicFiles()
        {
            var dir = NewDir();
            var yamada = Session("yamada", "pass1234");
            Assert.Equal(0, Login(yamada));
            string err;
            var bnf = new[]
            {
                new Evnevo.DSAM.ClinicStructs.BNFInfo { Nengetsu = 20240401, Kubun = 1, Kingaku = 1200 },
                new Evnevo.DSAM.ClinicStructs.BNFInfo { Nengetsu = 20240401, Kubun = 2, Kingaku = 300 },
                new Evnevo.DSAM.ClinicStructs.BNFInfo { Nengetsu = 20240501, Kubun = 1, Kingaku = 800 },
                // a self-pay amount of a month with no insured amount is sent too
                new Evnevo.DSAM.ClinicStructs.BNFInfo { Nengetsu = 20240601, Kubun = 2, Kingaku = 50 },
            };
            Assert.Equal(0, yamada.MAUploadBNFInfo(9001, bnf, bnf.Length, out err));

            var graph = Path.Combine(dir, "graph.csv");
            if (yamada.MADownloadClinicGraph(9001, 20240401, 20240430, 2, graph, out err) != 0) { RunProc(yamada, "MADownloadClinicGraphProc"); }
            var lines = File.ReadAllLines(graph);
            Assert.Contains("population 2", lines[0]);
            Assert.Equal(new[] { "Date,SumHoken,SumFree", "20240401,1200,300" }, lines.Skip(1));

            var five = Path.Combine(dir, "five.csv");
            if (yamada.MADownloadComp5TermSheet(9001, 20240630, five, out err) != 0) { RunProc(yamada, "MADownloadComp5TermSheetProc"); }
            Assert.Equal(new[] { "Date,SumHoken,SumFree", "20240401,1200,300", "20240501,800,0", "20240601,0,50" }, File.ReadAllLines(five).Skip(1));
        }

        [Fact]
        public void ThreeTermSheetReplacesTheFileWithTheRowsOfItsTerm()
        {
            var dir = NewDir();
            var yamada = Session("yamada", "pass1234");
            Assert.Equal(0, Login(yamada));
            string err;
            var bnf = new[]
            {
                new Evnevo.DSAM.ClinicStructs.BNFInfo { Nengetsu = 20240301, Kubun = 1, Kingaku = 500 },
                new Evnevo.DSAM.ClinicStructs.BNFInfo { Nengetsu = 20240401, Kubun = 1, Kingaku = 700 },
                new Evnevo.DSAM.ClinicStructs.BNFInfo { Nengetsu = 20240601, Kubun = 1, Kingaku = 900 },
                new Evnevo.DSAM.ClinicStructs.BNFInfo { Nengetsu = 20240601, Kubun = 2, Kingaku = 90 },
            };
            Assert.Equal(0, yamada.MAUploadBNFInfo(9002, bnf, bnf.Length, out err));

            // an existing file is replaced
            var three = Path.Combine(dir, "three.csv");
            File.WriteAllText(three, "old");
            if (yamada.MADownloadComp3TermSheet(9002, 20240401, 20240630, 4, three, out err) != 0) { RunProc(yamada, "MADownloadComp3TermSheetProc"); }
            var lines = File.ReadAllLines(three);
            Assert.Contains("three-term sheet 12345/9002 population 4", lines[0]);
            Assert.Equal(new[] { "Date,SumHoken,SumFree", "20240401,700,0", "20240601,900,90" }, lines.Skip(1));
        }
    }
}
