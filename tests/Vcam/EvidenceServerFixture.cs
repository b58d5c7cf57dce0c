// Starts the evidence web API stand-in (stubs/VcamServer) on a free 127.0.0.1 port over a data
// folder made here, and points Evnevo.VCAM.dll.config next to the tested assembly at it. Every test
// class that talks to the server joins the "evidence server" collection, so they run one after another.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Evnevo.VCAM.ComDef;
using Evnevo.VCAM.ComInterface;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Evnevo.Tests.Vcam
{
    [CollectionDefinition("evidence server")]
    public class EvidenceServerCollection : ICollectionFixture<EvidenceServerFixture> { }

    public class EvidenceServerFixture : IDisposable
    {
        public const string UserId = "tanaka", Password = "pw-7", Nendo = "NENDO-2026", OldNendo = "NENDO-2025";
        public const int UniCCd = 2001, UniKCd = 801, OtherCCd = 2002;
        public const long UserUniCd = 90001;
        public static readonly string[] BigUuids = Enumerable.Range(1, 3).Select(i => "big-" + i).ToArray();

        public VcamServer.EvidenceServer Server { get; }
        public string DataDir { get; }
        public int Port { get; }

        public EvidenceServerFixture()
        {
            DataDir = Path.Combine(Path.GetTempPath(), "vcam-data-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(DataDir);
            File.WriteAllText(Path.Combine(DataDir, "accounts.json"),
                new JArray(new JObject { ["UserId"] = UserId, ["Password"] = Password, ["UserUniCd"] = UserUniCd }).ToString());
            File.WriteAllText(Path.Combine(DataDir, "invoice.json"), new JObject { [UniKCd.ToString()] = 25 }.ToString());
            var evidence = new JArray();
            var rnd = new Random(7);
            // three 600 KB images of this year (Base64 800 KB: one per 1 MB answer), kinds 1, 2, 1
            for (int i = 0; i < 3; i++)
            {
                var bytes = new byte[600 * 1024];
                rnd.NextBytes(bytes);
                File.WriteAllBytes(Path.Combine(DataDir, BigUuids[i] + ".jpg"), bytes);
                evidence.Add(Item(UniCCd, Nendo, BigUuids[i], i == 1 ? 2 : 1, new JArray(new JObject { ["dent_no"] = i + 1, ["gyo_no"] = 1, ["dr_kingaku"] = 1000 * (i + 1), ["tekiyo"] = "摘要" + i })));
            }
            // two small images of last year, one of another company
            foreach (var (ccd, nendo, uuid) in new[] { (UniCCd, OldNendo, "old-1"), (UniCCd, OldNendo, "old-2"), (OtherCCd, Nendo, "other-1") })
            {
                File.WriteAllBytes(Path.Combine(DataDir, uuid + ".jpg"), new byte[] { 0xFF, 0xD8, 1, 2, 3, 0xFF, 0xD9 });
                evidence.Add(Item(ccd, nendo, uuid, 1, new JArray()));
            }
            File.WriteAllText(Path.Combine(DataDir, "evidence.json"), evidence.ToString());

            var probe = new TcpListener(System.Net.IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Server = new VcamServer.EvidenceServer(DataDir, Port);
            Server.Start();

            // the shipped config with the API's URLs pointed at this server
            var config = typeof(KCAccess).Assembly.Location + ".config";
            var text = File.ReadAllText(config);
            text = System.Text.RegularExpressions.Regex.Replace(text, @"http://127\.0\.0\.1:\d+/", $"http://127.0.0.1:{Port}/");
            File.WriteAllText(config, text);
        }

        static JObject Item(int ccd, string nendo, string uuid, int kind, JArray shiwakes) => new JObject
        {
            ["UniCCd"] = ccd, ["UniKCd"] = UniKCd, ["NendoId"] = nendo, ["Uuid"] = uuid, ["GroupNo"] = 1,
            ["Kind"] = kind, ["EviNo"] = "E-" + uuid, ["FileName"] = uuid + ".jpg", ["ShiwakeList"] = shiwakes,
        };

        /// <summary>A KCAccess after Init, as the host makes it.</summary>
        public IKCAccess NewAccess()
        {
            IKCAccess kc = new KCAccess();
            string ex;
            Assert.Equal(KCAMErrCode.sSucceeded, kc.Init("VCAMTEST", false, false, "", 0, "", "", out ex));
            return kc;
        }

        public string Login(IKCAccess kc)
        {
            var account = new KCAccountProperty { UserId = UserId, Password = Password };
            string token, ex;
            long user = 0;
            Assert.Equal(KCAMErrCode.sSucceeded, kc.Authenticate(ref account, out token, ref user, out ex));
            return token;
        }

        public void Dispose()
        {
            Server.Dispose();
            try { Directory.Delete(DataDir, true); } catch (IOException) { }
        }
    }
}
