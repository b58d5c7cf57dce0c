// A second evidence server (stubs/VcamServer) for the viewer: one company and year with real JPEG
// images, large enough that a 1 MB answer carries one file and the rest come by the image timer.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Evnevo.Tests.EV1
{
    /// <summary>
    /// Gives the "viewer" collection one ViewerServerFixture, which xUnit creates before the
    /// collection's first test and disposes after its last.
    /// </summary>
    [CollectionDefinition("viewer")]
    public class ViewerCollection : ICollectionFixture<ViewerServerFixture> { }

    public class ViewerServerFixture : IDisposable
    {
        public const string UserId = "sato", Password = "pw-ev1";
        public const long Company = 5001;
        /// <summary>
        /// Used in "N" form (32 hex digits, no dashes) both in the cache folder names and in the
        /// host arguments.
        /// </summary>
        public static readonly Guid Nendo = new Guid("5f0e0d0c-0b0a-4909-8807-060504030201");
        // linked already (sent by the host as a key), two new receipts, one attachment
        public static readonly string Linked = "e1000000000000000000000000000001", New1 = "e2000000000000000000000000000002",
            New2 = "e3000000000000000000000000000003", Attach = "e4000000000000000000000000000004";

        public VcamServer.EvidenceServer Server { get; }
        public string DataDir { get; }
        public int Port { get; }

        public ViewerServerFixture()
        {
            // A fresh temporary folder for each fixture, so data from earlier runs is never
            // reused.
            DataDir = Path.Combine(Path.GetTempPath(), "ev1-data-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(DataDir);
            // The only account; HostArgs sends this same password unless a caller overrides it.
            File.WriteAllText(Path.Combine(DataDir, "accounts.json"),
                new JArray(new JObject { ["UserId"] = UserId, ["Password"] = Password, ["UserUniCd"] = 77 }).ToString());
            // Keyed by the company number as a string.
            File.WriteAllText(Path.Combine(DataDir, "invoice.json"), new JObject { [Company.ToString()] = 3 }.ToString());
            var evidence = new JArray();
            int n = 0;
            foreach (var uuid in new[] { Linked, New1, New2, Attach })
            {
                n++;
                // n runs from 1 to 4 and also seeds the noise. Attach is 40×40, and the other
                // three are 1100×1400 of random pixels, which JPEG compresses poorly, so those
                // files stay large.
                NoisyJpeg(Path.Combine(DataDir, uuid + ".jpg"), uuid == Attach ? 40 : 1100, uuid == Attach ? 40 : 1400, n);
                // Attach has no journal entries. Each other file has one entry numbered n with
                // amounts of 1100 × n and tekiyo "receipt" + n, so New1 (n = 2) gives 2200 and
                // "receipt2", as ViewerTests expects.
                var shiwakes = uuid == Attach ? new JArray() : new JArray(new JObject
                {
                    ["dent_no"] = n, ["gyo_no"] = 1, ["dent_date"] = 20260400 + n, ["dr_kmk_code"] = 7421, ["dr_kingaku"] = 1100 * n, ["cr_kmk_code"] = 1111, ["cr_kingaku"] = 1100 * n, ["tekiyo"] = "receipt" + n,
                });
                // Kind is 2 for Attach and 1 for the others, and GroupNo and JunNo both equal n.
                evidence.Add(new JObject
                {
                    ["UniCCd"] = Company, ["UniKCd"] = 9, ["NendoId"] = Nendo.ToString("N"), ["Uuid"] = uuid, ["GroupNo"] = n, ["JunNo"] = n,
                    ["Kind"] = uuid == Attach ? 2 : 1, ["EviNo"] = "EV" + n, ["FileName"] = uuid + ".jpg", ["ShiwakeList"] = shiwakes,
                });
            }
            File.WriteAllText(Path.Combine(DataDir, "evidence.json"), evidence.ToString());

            // Binding to port 0 lets the system choose a free loopback port, which is read back
            // and released before the server takes it.
            var probe = new TcpListener(System.Net.IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Server = new VcamServer.EvidenceServer(DataDir, Port);
            Server.Start();
        }

        static void NoisyJpeg(string path, int width, int height, int seed)
        {
            // A fixed seed gives the same image bytes on every run.
            var rnd = new Random(seed);
            using (var bmp = new Bitmap(width, height, PixelFormat.Format24bppRgb))
            {
                var bits = bmp.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, bmp.PixelFormat);
                // Stride can be larger than width × 3 because of row padding, so the buffer covers
                // every padded row and the whole locked area is filled.
                var bytes = new byte[bits.Stride * height];
                rnd.NextBytes(bytes);
                Marshal.Copy(bytes, 0, bits.Scan0, bytes.Length);
                bmp.UnlockBits(bits);
                bmp.Save(path, ImageFormat.Jpeg);
            }
        }

        /// <summary>
        /// Every home handed out, kept so Dispose can remove it.
        /// </summary>
        readonly System.Collections.Generic.List<string> _homes = new System.Collections.Generic.List<string>();

        public string NewHome()
        {
            var home = Path.Combine(Path.GetTempPath(), "ev1-home-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(home);
            _homes.Add(home);
            return home;
        }

        /// <summary>
        /// Without a mode the --mode flag is left out and EV1 starts as a viewer. Linked is always
        /// sent as the only key, so HostArgs("/SGET") ends "--keys &lt;Linked&gt; --mode /SGET".
        /// </summary>
        public string HostArgs(string mode = null, string password = Password) =>
            $"--user {UserId} --password {password} --company {Company} --nendo {Nendo:N} --keys {Linked}" + (mode == null ? "" : " --mode " + mode);

        public void Dispose()
        {
            // The server is stopped before its data folder is deleted below; Process.Start may
            // return null, hence the ?. before WaitForExit.
            Server.Dispose();
            // the viewer's folder names hold backslashes, which Mono's recursive delete does not follow
            foreach (var dir in _homes.Concat(new[] { DataDir }))
                System.Diagnostics.Process.Start("rm", "-rf \"" + dir + "\"")?.WaitForExit();
        }
    }
}
