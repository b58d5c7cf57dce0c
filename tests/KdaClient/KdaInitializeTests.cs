/*
 * Checks that KdaClient.Initialize takes the server URL from one INI file and the proxy host,
 * port, user and encrypted password from another. It does this by sending the client's token
 * request through a local TCP listener that acts as an HTTP proxy requiring credentials. The
 * listener answers a request without credentials with 407, then keeps the header block of the
 * request that carries Proxy-Authorization and returns a JSON token. The test then checks that
 * request line and the Basic credentials, and finally that a missing proxy file or a server file
 * without the URL key gives OtherError. Each test instance gets its own temporary directory,
 * created in the constructor and deleted recursively in Dispose.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Evnevo.Kda.Api.Client;
using Evnevo.Security;
using Xunit;

namespace Evnevo.Tests.KdaClient
{
    // KdaClient.Initialize reads its two INI files through kernel32 GetPrivateProfileString (the
    // Windows API stand-in): the server URL and the proxy settings must reach the requests it makes.
    public class KdaInitializeTests : IDisposable
    {
        /// <summary>
        /// A GUID in "N" form has no dashes, and a new one is made per instance, so each test run
        /// writes to a directory of its own.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "evnevo-kda-" + Guid.NewGuid().ToString("N"));

        public KdaInitializeTests() { Directory.CreateDirectory(dir); }

        public void Dispose() { Directory.Delete(dir, true); }

        static readonly Encoding Sjis = Encoding.GetEncoding("shift_jis");

        string WriteIni(string name, params byte[][] parts)
        {
            var path = Path.Combine(dir, name);
            // Concatenates the parts in order, so Shift_JIS text and the raw encrypted password
            // bytes can share one file without the binary part being re-encoded.
            File.WriteAllBytes(path, parts.SelectMany(p => p).ToArray());
            return path;
        }

        [Fact]
        public void InitializeReadsServerUrlAndProxyFromIniFiles()
        {
            // Port 0 lets the system choose a free port, which is read back after Start so the
            // proxy INI can name it.
            var proxy = new TcpListener(System.Net.IPAddress.Loopback, 0);
            proxy.Start();
            var port = ((IPEndPoint)proxy.LocalEndpoint).Port;
            // The proxy asks for credentials once, then records the request that carries them.
            var seen = Task.Run(() =>
            {
                string request = null;
                // At most two connections are accepted, because each answer sends Connection:
                // close and the client must reconnect for its retry with credentials.
                for (var i = 0; i < 2; i++)
                {
                    using (var c = proxy.AcceptTcpClient())
                    using (var s = c.GetStream())
                    {
                        var head = ReadHead(s);
                        // Substring(15) skips the 15 characters of "Content-Length:". With no such
                        // header, FirstOrDefault gives 0 and no body is read.
                        var bodyLength = head.Split('\n').Where(l => l.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                            .Select(l => int.Parse(l.Substring(15).Trim())).FirstOrDefault();
                        // The body is drained byte by byte before answering, so the whole request
                        // has been consumed.
                        for (var n = 0; n < bodyLength; n++) s.ReadByte();
                        string answer;
                        if (head.IndexOf("Proxy-Authorization:", StringComparison.OrdinalIgnoreCase) < 0)
                            answer = "HTTP/1.1 407 Proxy Authentication Required\r\nProxy-Authenticate: Basic realm=\"p\"\r\nContent-Length: 0\r\nConnection: close\r\n\r\n";
                        else
                        {
                            request = head;
                            var body = "{\"access_token\":\"t1\",\"token_type\":\"bearer\",\"expires_in\":60}";
                            answer = "HTTP/1.1 200 OK\r\nContent-Type: application/json\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n" + body;
                        }
                        var bytes = Encoding.ASCII.GetBytes(answer);
                        s.Write(bytes, 0, bytes.Length);
                        // Leaves the loop after the request with credentials. The task returns
                        // null only if neither connection carried them.
                        if (request != null) break;
                    }
                }
                return request;
            });

            // Section and key names in another case, blanks around '=', a comment line.
            var serverIni = WriteIni("Server.ini", Sjis.GetBytes("; KDA\r\n[katikuinfo]\r\nServerUrl = http://kda.example.invalid/base/\r\n"));
            var password = "Secret-1 x";
            var proxyIni = WriteIni("OnlineUpdate.ini",
                Sjis.GetBytes("[NetConn]\r\nProxyUsed=1\r\nProxyBrowserUsed=0\r\nProxyAddress=127.0.0.1\r\nProxyPort=" + port
                              + "\r\nProxyUserID=kda-user\r\nProxyPassword="),
                SrIniPassword.EncryptShiftJisString(password).ToArray(),
                Sjis.GetBytes("\r\n"));

            try
            {
                var client = new Evnevo.Kda.Api.Client.KdaClient { UserId = "u1", Password = "p1" };
                Assert.Equal(ResultValue.Success, client.Initialize(serverIni, proxyIni));
                Assert.Equal(ResultValue.Success, client.Authenticate());
                Assert.Equal("t1", client.KdaToken.AccessToken);

                // Allows ten seconds for the listener task, whose result is the header block of
                // the request that carried credentials.
                Assert.True(seen.Wait(10000));
                var head = seen.Result;
                // Through a proxy the request line holds the absolute URI: the configured base URL
                // with token appended. This shows ServerUrl was read despite the differently cased
                // section name, the spaces around '=' and the comment line.
                Assert.StartsWith("POST http://kda.example.invalid/base/token ", head);
                var auth = head.Split('\n').First(l => l.StartsWith("Proxy-Authorization:", StringComparison.OrdinalIgnoreCase));
                // Skips "Basic " (6 characters) and decodes the base64 user:password pair.
                // Matching the plain password shows the INI value was decrypted.
                var credentials = Convert.FromBase64String(auth.Substring(auth.IndexOf("Basic ") + 6).Trim());
                Assert.Equal("kda-user:" + password, Encoding.UTF8.GetString(credentials));
            }
            finally
            {
                proxy.Stop();
            }

            // A missing proxy file, or a server file without a usable URL, gives OtherError.
            var other = new Evnevo.Kda.Api.Client.KdaClient();
            // The server file is valid here, so OtherError comes from the missing proxy file
            // alone.
            Assert.Equal(ResultValue.OtherError, other.Initialize(serverIni, Path.Combine(dir, "none.ini")));
            var noUrl = WriteIni("NoUrl.ini", Sjis.GetBytes("[KatikuInfo]\r\nServer=http://x/\r\n"));
            // The key is Server instead of ServerUrl, so the section exists but the URL key does
            // not.
            Assert.Equal(ResultValue.OtherError, other.Initialize(noUrl, proxyIni));
        }

        /// <summary>
        /// Reads one byte at a time up to and including the first CRLF CRLF and leaves any body in
        /// the stream. Each byte becomes one char, and whatever was read is returned if the stream
        /// ends first.
        /// </summary>
        static string ReadHead(Stream s)
        {
            var sb = new StringBuilder();
            int b;
            while ((b = s.ReadByte()) >= 0)
            {
                sb.Append((char)b);
                if (sb.Length >= 4 && sb.ToString(sb.Length - 4, 4) == "\r\n\r\n") break;
            }
            return sb.ToString();
        }
    }
}
