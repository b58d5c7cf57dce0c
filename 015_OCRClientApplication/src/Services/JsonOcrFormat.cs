/*
 * OcrFormat.Json: writes an edited document DTO to a UTF-8 JSON file and reads it back, and the two
 * factories that hand out an importer or exporter by format. Newtonsoft.Json does the work, because
 * the converters on BoundingBox and OcrFileInfo are Newtonsoft converters.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using OCRClient.Application.Common;
using OCRClient.Application.DTOs;
using OCRClient.Application.Interfaces.Export;
using OCRClient.Application.Interfaces.Import;

namespace OCRClient.Application.Services
{
    /// <summary>
    /// 帳票 DTO を JSON ファイルへ出力する。戻り値は出力したファイルのフルパス。
    /// </summary>
    public class JsonOcrExporter : IOcrExporter
    {
        /// <summary>
        /// OcrExportFactory picks exporters by this value; if two exporters reported the same
        /// format, only the first in its list could be reached.
        /// </summary>
        public OcrFormat Format => OcrFormat.Json;

        public Task<string> ExportAoshinAsync(AoshinDocumentDto document, string outputPath, CancellationToken cancellationToken = default)
            => WriteAsync(document, outputPath, cancellationToken);

        public Task<string> ExportShushiAsync(ShushiDocumentDto document, string outputPath, CancellationToken cancellationToken = default)
            => WriteAsync(document, outputPath, cancellationToken);

        /// <summary>
        /// Both DTO types share one path: the document is serialized with Newtonsoft indented
        /// formatting, then written as UTF-8 without a BOM over any existing file, and the absolute
        /// path is returned.
        /// </summary>
        private static async Task<string> WriteAsync(object document, string outputPath, CancellationToken ct)
        {
            if (document == null) throw new ArgumentNullException(nameof(document));
            // A relative outputPath is resolved against the current directory, so the caller
            // always gets an absolute path back.
            var fullPath = Path.GetFullPath(outputPath);
            var json = JsonConvert.SerializeObject(document, Formatting.Indented);
            using (var writer = new StreamWriter(fullPath, false, new UTF8Encoding(false)))
            {
                // Cancellation is checked once, after the file has already been created or emptied
                // and before the text goes in, so a token cancelled here leaves an empty file; the
                // write itself gets no token.
                ct.ThrowIfCancellationRequested();
                await writer.WriteAsync(json);
            }
            return fullPath;
        }
    }

    /// <summary>
    /// JsonOcrExporter が出力した JSON ファイルから帳票 DTO を読み込む。
    /// </summary>
    public class JsonOcrImporter : IOcrImporter
    {
        public OcrFormat Format => OcrFormat.Json;

        public Task<AoshinDocumentDto> ImportAoshinAsync(string inputPath, CancellationToken cancellationToken = default)
            => ReadAsync<AoshinDocumentDto>(inputPath, cancellationToken);

        public Task<ShushiDocumentDto> ImportShushiAsync(string inputPath, CancellationToken cancellationToken = default)
            => ReadAsync<ShushiDocumentDto>(inputPath, cancellationToken);

        /// <summary>
        /// The whole file is read before cancellation is checked, so the token only stops
        /// deserialization. A BOM is still accepted because StreamReader detects byte-order marks
        /// by default, and a missing file throws from the StreamReader constructor.
        /// </summary>
        private static async Task<T> ReadAsync<T>(string inputPath, CancellationToken ct)
        {
            string json;
            using (var reader = new StreamReader(inputPath, Encoding.UTF8))
            {
                json = await reader.ReadToEndAsync();
            }
            ct.ThrowIfCancellationRequested();
            // DeserializeObject returns null for a file holding only the JSON literal null or
            // nothing, and that case becomes an InvalidDataException naming the path.
            return JsonConvert.DeserializeObject<T>(json)
                ?? throw new InvalidDataException($"{inputPath} に帳票データがありません。");
        }
    }

    public class OcrExportFactory : IOcrExportFactory
    {
        private readonly IEnumerable<IOcrExporter> _exporters;

        public OcrExportFactory(IEnumerable<IOcrExporter> exporters)
        {
            _exporters = exporters;
        }

        /// <summary>
        /// The exporters are searched in their given order on every call. The first one with a
        /// matching Format wins, and no match throws NotSupportedException instead of returning
        /// null.
        /// </summary>
        public IOcrExporter GetExporter(OcrFormat format)
            => _exporters.FirstOrDefault(e => e.Format == format)
               ?? throw new NotSupportedException($"エクスポート形式 {format} には対応していません。");
    }

    public class OcrImportFactory : IOcrImportFactory
    {
        private readonly IEnumerable<IOcrImporter> _importers;

        public OcrImportFactory(IEnumerable<IOcrImporter> importers)
        {
            _importers = importers;
        }

        /// <summary>
        /// Same lookup as the export factory, here over the importers.
        /// </summary>
        public IOcrImporter GetImporter(OcrFormat format)
            => _importers.FirstOrDefault(i => i.Format == format)
               ?? throw new NotSupportedException($"インポート形式 {format} には対応していません。");
    }
}
