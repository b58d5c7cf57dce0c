/*
 * Runs the file-exchange list and download work of DSAccess against a local stub server and
 * compares the results with the files the stub serves. The fixture picks a free loopback port,
 * starts the stub on its data folder, and writes a config holding only the file-exchange URL and
 * the timeout. The tests set the private inputs the work methods read, then call those private
 * methods by reflection as a BackgroundWorker would. They read the result code from
 * DoWorkEventArgs.Result and the other results from private fields.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using Evnevo.DSAM;
using Evnevo.DSAM.ComDef.FileShareService;
using Evnevo.DSAM.Constants.FileShareService;
using Evnevo.DSAM.Web.FileShareService;
using FssApi;
using Xunit;

namespace Evnevo.Tests.DSAM
{
    // Starts the file-exchange stand-in on a free port over stubs/FssApi/data and writes Evnevo.DSAM.config
    // next to the tests, as the host installs it.
    public sealed class FssApiFixture : IDisposable
    {
        public readonly FssApiServer Server;
        /// <summary>
        /// Exposed so tests can compare the listing and the downloaded bytes with the files the
        /// stub serves.
        /// </summary>
        public readonly string DataDir;
        readonly string _config = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Evnevo.DSAM.config");

        public FssApiFixture()
        {
            // The OS picks a free loopback port, which is freed again for the stub server to bind.
            var l = new TcpListener(System.Net.IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            DataDir = Path.Combine(DsamWebApiFixture.RepoDir, "stubs", "FssApi", "data");
            Server = new FssApiServer(port, DataDir);
            Server.Start();
            // This writes the same config path the other fixtures use, with only the keys the
            // file-exchange calls read.
            File.WriteAllText(_config,
                "<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration><appSettings>" +
                $"<add key=\"FssWebApiUrl\" value=\"{Server.BaseUrl}\" />" +
                "<add key=\"Timeout\" value=\"00:00:30\" />" +
                "</appSettings></configuration>");
        }

        public void Dispose()
        {
            Server.Dispose();
            File.Delete(_config);
        }
    }

    // FssDownloadFileList / FssDownloadFile run their work inside the progress dialog, which Mono cannot
    // load (WPF): the tests run that work, FssDownloadFileListProc / FssDownloadFileProc, as the dialog's
    // worker does, on a session set up by the host's calls.
    public class FssDownloadTests : IClassFixture<FssApiFixture>
    {
        readonly FssApiFixture _fx;

        public FssDownloadTests(FssApiFixture fx) { _fx = fx; }

        /// <summary>
        /// Holds only the values the file-exchange calls need; passing another password gives a
        /// session the service refuses.
        /// </summary>
        static DSAccess Session(string password = "pass1234")
        {
            var ds = new DSAccess();
            ds.SetKikCd(12345);
            ds.SetUserId("yamada");
            ds.SetPassword(password);
            ds.SetProductCd("MA1");
            var proxy = new ProxyInfo { UseProxy = false };
            string err;
            Assert.Equal(0, ds.SetProxyInfo(ref proxy, out err));
            return ds;
        }

        static T Field<T>(DSAccess ds, string name)
        {
            // Reads a private DSAccess field by name; the work methods leave their results in such
            // fields.
            return (T)typeof(DSAccess).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ds);
        }

        static FssRestReturn Work(DSAccess ds, string proc, long uniKCd, string fileId = null)
        {
            // The work methods read the client and file id from these private fields. Both are set
            // on every call, so a list call clears an earlier file id.
            typeof(DSAccess).GetField("_uniKCd", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(ds, uniKCd);
            typeof(DSAccess).GetField("_fileId", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(ds, fileId);
            var e = new DoWorkEventArgs(null);
            // The method gets a null sender and a fresh DoWorkEventArgs, as a BackgroundWorker
            // passes, and its result is read back from e.Result.
            typeof(DSAccess).GetMethod(proc, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(ds, new object[] { null, e });
            return (FssRestReturn)e.Result;
        }

        [Fact]
        public void ListAndDownloadMatchTheClientsFolder()
        {
            var ds = Session();
            var folder = new DirectoryInfo(Path.Combine(_fx.DataDir, "12345", "2001"));
            Assert.Equal(0, Work(ds, "FssDownloadFileListProc", 2001).ErrCode);
            var infos = Field<FssFileInfo[]>(ds, "_fssFileInfos");
            // The list is expected in ordinal name order, with each UpdateDate as the yyyyMMdd
            // integer of the file's local last-write time.
            var files = folder.GetFiles().OrderBy(f => f.Name, StringComparer.Ordinal).ToArray();
            Assert.Equal(files.Select(f => f.Name), infos.Select(i => i.Name));
            Assert.Equal(files.Select(f => int.Parse(f.LastWriteTime.ToString("yyyyMMdd"))), infos.Select(i => i.UpdateDate));

            var csv = infos.Single(i => i.Name.EndsWith(".csv"));
            Assert.Equal(0, Work(ds, "FssDownloadFileProc", 2001, csv.Id).ErrCode);
            // The download is written to the path in _filePath, keeping the listed name and the
            // exact bytes.
            var path = Field<string>(ds, "_filePath");
            Assert.Equal(csv.Name, Path.GetFileName(path));
            Assert.Equal(File.ReadAllBytes(Path.Combine(folder.FullName, csv.Name)), File.ReadAllBytes(path));
        }

        [Fact]
        public void AnUnknownClientOrFileOrAWrongLoginIsRefused()
        {
            var ds = Session();
            // 30000 + HTTP 404
            Assert.Equal(30404, Work(ds, "FssDownloadFileListProc", 2999).ErrCode);
            // A failed list leaves _fssFileInfos null, and a failed download leaves _filePath
            // null; a fresh session starts with both null.
            Assert.Null(Field<FssFileInfo[]>(ds, "_fssFileInfos"));
            Assert.Equal(30404, Work(ds, "FssDownloadFileProc", 2999, "trial-balance-202404.csv").ErrCode);
            Assert.Equal(30404, Work(ds, "FssDownloadFileProc", 2001, "missing.csv").ErrCode);
            Assert.Null(Field<string>(ds, "_filePath"));

            // A wrong password: the service's authentication error for the list, HTTP 401 for the download.
            ds = Session("wrong");
            Assert.Equal((int)FssResultCode.eServiceAuthError, Work(ds, "FssDownloadFileListProc", 2001).ErrCode);
            Assert.Null(Field<FssFileInfo[]>(ds, "_fssFileInfos"));
            Assert.Equal((int)FssResultCode.eHttpUnauthorized, Work(ds, "FssDownloadFileProc", 2001, "trial-balance-202404.csv").ErrCode);
        }
    }
}
