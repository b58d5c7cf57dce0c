// The OCRClient use cases composed as the client program composes them, against the OCR server
// stand-in (stubs/OcrServer) started here on a free 127.0.0.1 port with its fixtures.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading.Tasks;
using Newtonsoft.Json;
using OCRClient.Application.Common;
using OCRClient.Application.Common.Validation;
using OCRClient.Application.DTOs;
using OCRClient.Application.Interfaces.Export;
using OCRClient.Application.Interfaces.Import;
using OCRClient.Application.Interfaces.Ocr;
using OCRClient.Application.Services;
using OCRClient.Application.UseCases;
using OCRClient.Application.Validators;
using OcrServer;
using Xunit;

namespace Evnevo.Tests.Ocr
{
    /// <summary>
    /// Starts one stub OCR server per test class on a free loopback port, with its fixture files
    /// and a storage folder under a temporary directory, and writes the PNG files the tests upload.
    /// </summary>
    public sealed class OcrServerFixture : IDisposable
    {
        public string Dir { get; } = Path.Combine(Path.GetTempPath(), "ocr-test-" + Guid.NewGuid().ToString("N"));
        public OcrStubServer Server { get; }
        public string BaseUrl { get; }

        public OcrServerFixture()
        {
            var root = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            // Walks up from the test binaries until an ancestor holds stubs/OcrServer/fixtures. If
            // none does, Parent eventually returns null and the loop throws.
            while (!Directory.Exists(Path.Combine(root.FullName, "stubs", "OcrServer", "fixtures")))
                root = root.Parent;
            // Binding to port 0 lets the OS pick a free port; the listener is stopped at once so
            // the server can take that port.
            var probe = new TcpListener(System.Net.IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            // The server reads its answers from the fixtures folder and stores uploads under
            // Dir/server.
            Server = new OcrStubServer(Path.Combine(root.FullName, "stubs", "OcrServer", "fixtures"), Path.Combine(Dir, "server"), port);
            Server.Start();
            BaseUrl = "http://127.0.0.1:" + port;
        }

        /// <summary>A PNG header of the given size (all the stand-in reads) under the given name.</summary>
        public string Png(string name, int width, int height)
        {
            var path = Path.Combine(Dir, name);
            // The eight-byte PNG signature, the IHDR chunk length 13 and its type, then width and
            // height: 24 bytes in all, with no CRC or image data.
            var bytes = new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10, 0, 0, 0, 13, (byte)'I', (byte)'H', (byte)'D', (byte)'R' }
                .Concat(BigEndian(width)).Concat(BigEndian(height)).ToArray();
            File.WriteAllBytes(path, bytes);
            return path;
        }

        /// <summary>
        /// Most significant byte first, as PNG requires; for example, 420 gives 0, 0, 1, 164.
        /// </summary>
        static byte[] BigEndian(int v) => new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v };

        public void Dispose()
        {
            Server.Dispose();
            // An IOException while deleting is ignored, so disposal does not fail the run.
            try { Directory.Delete(Dir, true); } catch (IOException) { }
        }
    }

    public class OcrUseCaseTests : IClassFixture<OcrServerFixture>
    {
        readonly OcrServerFixture _server;
        readonly OcrProcessingService _processing;
        readonly ImportOcrUseCase _import;
        readonly ExportOcrUseCase _export;
        /// <summary>
        /// xunit creates a new instance per test, so each test gets its own queue. The finalize use
        /// case saves through it, and WhenIdleAsync lets a test wait for that save.
        /// </summary>
        readonly BackgroundTaskQueue _queue = new BackgroundTaskQueue();
        readonly FinalizeAoshinEditingUseCase _finalize;

        public OcrUseCaseTests(OcrServerFixture server)
        {
            _server = server;
            // Png writes into Dir, so the directory must exist before any test asks for a file.
            Directory.CreateDirectory(server.Dir);
            // Composed as the client composes it: the API client, the parser, a mapper per
            // document type and the assembler form one processing service, shared by the import
            // and finalize use cases.
            _processing = new OcrProcessingService(new OcrApiClient(server.BaseUrl), new OcrParser(),
                new OcrMapperFactory(new IOcrMapper[] { new AoshinOcrMapper(), new ShushiOcrMapper() }), new OcrDocumentAssembler());
            _import = new ImportOcrUseCase(_processing, new OcrImportFactory(new IOcrImporter[] { new JsonOcrImporter() }));
            _export = new ExportOcrUseCase(new OcrExportFactory(new IOcrExporter[] { new JsonOcrExporter() }));
            _finalize = new FinalizeAoshinEditingUseCase(new AoshinFinalValidator(OcrValidationTests.Sections()), _processing, _queue);
        }

        /// <summary>
        /// Two pages of different sizes; the tests below see these names come back as an AOSHIN
        /// document.
        /// </summary>
        Task<OcrProcessResult> OcrAoshin() =>
            _import.ExecuteAsync(new[] { _server.Png("aoshin_p1.png", 210, 297), _server.Png("aoshin_p2.png", 420, 594) });

        [Fact]
        public async Task RunOcrOnFilesGivesTheDocumentTheBoxesAndTheRequestsFiles()
        {
            var p1 = _server.Png("aoshin_p1.png", 210, 297);
            var p2 = _server.Png("aoshin_p2.png", 420, 594);
            var result = await _import.ExecuteAsync(new[] { p1, p2 });

            Assert.Equal("AOSHIN", result.DocumentType);
            Assert.Equal(new[] { p1, p2 }, result.SourceFiles);
            // Width and height come back as written into the PNG headers above.
            Assert.Equal(new[] { ("aoshin_p1.png", 210, 297), ("aoshin_p2.png", 420, 594) },
                result.Files.Select(f => (f.FileName, f.Width.Value, f.Height.Value)));
            // The fixture's second page is the second upload.
            Assert.Equal(8, result.BoundingBoxes.Count);
            // The MapKey joins the uploaded file name with the section and key:
            // "aoshin_p2.png|Genka[0].Wariai".
            Assert.Equal("aoshin_p2.png|Genka[0].Wariai", result.BoundingBoxes.Single(b => b.Key == "Wariai").MapKey);

            var doc = result.Dto.ToAoshinDocument();
            Assert.Equal(result.Domain.RequestID, doc.RequestID);
            var name = doc.BaseInfo.Single(b => b.Code == "NAME");
            Assert.Equal(("梓 太郎", 420), (name.Value, name.CellBoundingBoxes["Name"].X));
            // The kana name has no box of its own and shares the Name box on the first page.
            Assert.Equal("aoshin_p1.png", doc.BaseInfo.Single(b => b.Code == "NAMEKANA").CellBoundingBoxes["Name"].FileName);
            Assert.Equal(new[] { ("田畑", "米", "6,500"), ("果樹", "りんご", "12,000") }, doc.Shunyu.Select(r => (r.Bunrui, r.Kubun, r.Shukaku)));
            Assert.Equal(900, doc.Shunyu[0].CellBoundingBoxes["HanbaiKin"].X);
            // Each depreciation row keeps only the first entry of its period list.
            Assert.Equal(new[] { "12", "12" }, doc.Genka.Select(g => g.Kikan));
            Assert.Equal(new[] { "現金", "普通預金" }, doc.BsShisan.Select(r => r.Name));
            Assert.Equal("900,000", doc.BsFusai.Single().Kimatsu);
            Assert.Equal(("飼料・肥料等", "肥料"), (doc.NonsanIgaiTana.Single().Bunrui, doc.NonsanIgaiTana[0].Seihinmei));

            // The server keeps what was uploaded under the request.
            var stored = await _processing.GetRequestFilePathsAsync(result.Domain.RequestID.Value);
            Assert.Equal(new[] { "aoshin_p1.png", "aoshin_p2.png" }, stored.Select(Path.GetFileName));
            // The second stored file has the bytes of the second upload, so the upload order is
            // kept.
            Assert.Equal(File.ReadAllBytes(p2), File.ReadAllBytes(stored[1]));

            var shushi = await _import.ExecuteAsync(new[] { _server.Png("shushi_p1.png", 100, 141) });
            Assert.Equal("SHUSHI", shushi.DocumentType);
            var s = shushi.Dto.ToShushiDocument();
            Assert.Equal(("鉾田 次郎", "12"), (s.BaseInfo.Single(b => b.Code == "NAME").Value, s.Genka.Single().Kikan));
            Assert.Equal(("畜産物・その他", "鶏卵"), (s.Shunyu.Single().Bunrui, s.Shunyu[0].Kubun));
        }

        [Fact]
        public async Task RunOcrRefusesNoFilesAndDocumentsTheServerDoesNotKnow()
        {
            await Assert.ThrowsAsync<ArgumentException>(() => _import.ExecuteAsync(new string[0]));
            // A document the server does not know fails as an HTTP error, and so does asking for
            // the files of a request the server never saw.
            await Assert.ThrowsAsync<HttpRequestException>(() => _import.ExecuteAsync(new[] { _server.Png("invoice.png", 10, 10) }));
            await Assert.ThrowsAsync<HttpRequestException>(() => _processing.GetRequestFilePathsAsync(Guid.NewGuid()));
        }

        [Fact]
        public async Task FinalizeRefusesAnInvalidDocumentAndSavesTheCorrectedOne()
        {
            var result = await OcrAoshin();
            var requestId = result.Domain.RequestID.Value;
            var saved = Path.Combine(_server.Server.RequestDir(requestId), "corrected.json");
            var doc = result.Dto.ToAoshinDocument();

            // The fixture's business share reads "1OO": refused, nothing queued.
            var ex = await Assert.ThrowsAsync<ValidationException>(() => _finalize.ExecuteAsync(requestId, doc, "{}"));
            // The single error points at the business share of the first depreciation row.
            Assert.Equal("Genka[0].Wariai", ex.Result.Errors.Select(e => $"{e.Section}[{e.RowIndex}].{e.Field}").Single());
            // Waiting for the queue first means the missing file is a real result, not a save that
            // has not run yet.
            await _queue.WhenIdleAsync();
            Assert.False(File.Exists(saved));

            doc.Genka[0].Wariai = "100";
            var corrected = JsonConvert.SerializeObject(doc);
            // Once the queue drains, the saved file holds exactly this JSON text.
            var valid = await _finalize.ExecuteAsync(requestId, doc, corrected);
            Assert.True(valid.IsValid);
            await _queue.WhenIdleAsync();
            Assert.Equal(corrected, File.ReadAllText(saved));
        }

        [Fact]
        public async Task ExportThenImportGivesTheSameDocument()
        {
            var doc = (await OcrAoshin()).Dto.ToAoshinDocument();
            // The exporter returns the path it wrote, which here is the one it was given.
            var path = await _export.ExecuteAoshinAsync(doc, Path.Combine(_server.Dir, "export.json"), OcrFormat.Json);

            Assert.Equal(Path.Combine(_server.Dir, "export.json"), path);
            Assert.Contains("\"梓 太郎\"", File.ReadAllText(path));
            var back = await _import.ExecuteAoshinAsync(path, OcrFormat.Json);
            // A coordinate the OCR left null (the fixture's BS_Kari[0] height) reads back as 0.
            Assert.Equal(JsonConvert.SerializeObject(doc).Replace("\"Height\":null", "\"Height\":0"), JsonConvert.SerializeObject(back));
            // Apart from that null-to-0 change, the round trip keeps every value and box.
            Assert.Equal(0, back.BsShisan[0].CellBoundingBoxes["Kimatsu"].Height);
            Assert.Equal("Genka[0]", back.Genka[0].CellBoundingBoxes["Wariai"].Section);
        }

        [Fact]
        public async Task SavedOcrJsonReopensFromAFileAndFromText()
        {
            var first = await OcrAoshin();
            var path = Path.Combine(_server.Dir, "ocr.json");
            File.WriteAllText(path, first.RawJsonText);

            // Both results are built before the loop: one from the saved file's path, the other
            // from the raw text.
            foreach (var again in new[] { await _processing.ProcessFromJsonAsync(path), await _processing.ProcessFromRawJsonAsync(first.RawJsonText) })
            {
                Assert.Equal(first.Domain.RequestID, again.Domain.RequestID);
                // Without uploaded paths the source files are the names the JSON lists.
                Assert.Equal(new[] { "aoshin_p1.png", "aoshin_p2.png" }, again.SourceFiles);
                Assert.Equal(first.BoundingBoxes.Count, again.BoundingBoxes.Count);
                Assert.Equal(JsonConvert.SerializeObject(first.Dto.Sections), JsonConvert.SerializeObject(again.Dto.Sections));
            }
            // A document type without a mapper is refused with NotSupportedException.
            await Assert.ThrowsAsync<NotSupportedException>(() => _processing.ProcessFromRawJsonAsync("{\"documentType\":\"INVOICE\"}"));
        }
    }
}
