/*
 * Runs OCR through the API client and turns the OCR JSON (from the server, a file or a string) into
 * an OcrProcessResult: the mapper for the JSON's documentType gives the domain document, the
 * assembler the editor DTO, and the "boxes" and type="file" records are read with Newtonsoft (their
 * classes carry Newtonsoft converters). Saving corrections and listing a request's files go to the
 * API client.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using OCRClient.Application.Common;
using OCRClient.Application.DTOs;
using OCRClient.Application.Interfaces.Ocr;

namespace OCRClient.Application.Services
{
    public class OcrProcessingService : IOcrProcessingService
    {
        private readonly IOcrApiClient _apiClient;
        private readonly IOcrParser _parser;
        private readonly IOcrMapperFactory _mapperFactory;
        private readonly IOcrDocumentAssembler _assembler;

        public OcrProcessingService(
            IOcrApiClient apiClient,
            IOcrParser parser,
            IOcrMapperFactory mapperFactory,
            IOcrDocumentAssembler assembler)
        {
            _apiClient = apiClient;
            _parser = parser;
            _mapperFactory = mapperFactory;
            _assembler = assembler;
        }

        public async Task<OcrProcessResult> ProcessAsync(IReadOnlyList<string> files, CancellationToken ct = default)
        {
            var raw = await _apiClient.RunAsync(files);
            ct.ThrowIfCancellationRequested();
            using (var json = JsonDocument.Parse(raw))
            {
                return Build(json, raw, files);
            }
        }

        public Task SaveCorrectedJsonAsync(Guid requestId, string correctedJson, CancellationToken ct = default)
        {
            return _apiClient.UpdateCorrectedJsonAsync(requestId, correctedJson);
        }

        public Task<OcrProcessResult> ProcessFromJsonAsync(string jsonPath, CancellationToken ct = default)
        {
            using (var json = _parser.Parse(jsonPath))
            {
                return Task.FromResult(Build(json, json.RootElement.GetRawText(), null));
            }
        }

        public Task<OcrProcessResult> ProcessFromRawJsonAsync(string rawJson, CancellationToken ct = default)
        {
            using (var json = JsonDocument.Parse(rawJson))
            {
                return Task.FromResult(Build(json, rawJson, null));
            }
        }

        public Task<List<string>> GetRequestFilePathsAsync(Guid requestId, CancellationToken ct = default)
        {
            return _apiClient.GetRequestFilePathsAsync(requestId);
        }

        /// <summary>
        /// sourceFiles が無い（保存済み JSON から開く）ときは JSON の type="file" のファイル名を元ファイルとする。
        /// </summary>
        private OcrProcessResult Build(JsonDocument json, string raw, IReadOnlyList<string> sourceFiles)
        {
            var root = json.RootElement;
            var documentType = root.TryGetProperty("documentType", out var t) && t.ValueKind == JsonValueKind.String
                ? t.GetString()
                : throw new InvalidDataException("OCR JSON に documentType がありません。");

            var domain = _mapperFactory.GetMapper(documentType).Map(json);
            var files = (sourceFiles ?? domain.FilePaths).ToList();
            var dto = _assembler.ToDto(domain, documentType, files);

            var token = JObject.Parse(raw);
            var boxes = token["boxes"]?.ToObject<List<BoundingBox>>() ?? new List<BoundingBox>();
            var fileInfos = (token["files"] as JArray ?? new JArray())
                .Where(f => (string)f["type"] == "file")
                .Select(f => f.ToObject<OcrFileInfo>())
                .ToList();

            return new OcrProcessResult(files, domain, dto, raw, documentType, boxes, fileInfos);
        }
    }
}
