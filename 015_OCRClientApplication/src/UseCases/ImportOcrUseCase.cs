/*
 * Entry point for importing OCR input. ExecuteAsync forwards a non-empty file list to the
 * processing service. ExecuteAoshinAsync resolves a format-specific importer from the factory and
 * returns its Aoshin DTO. The two paths are independent, and each uses only its own dependency.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using OCRClient.Application.Common;
using OCRClient.Application.DTOs;
using OCRClient.Application.Interfaces.Import;
using OCRClient.Application.Interfaces.Ocr;

namespace OCRClient.Application.UseCases
{
    /// <summary>
    /// 「PDF群選択 → インポート実行」ユースケースを完結させる。
    ///
    /// 青色申告（Aoshin）フォーマットは、ファクトリで OcrFormat から解決したインポーター経由で取り込む。
    /// </summary>
    public class ImportOcrUseCase
    {
        private readonly IOcrProcessingService _ocrProcessingService;
        private readonly IOcrImportFactory _importFactory;

        public ImportOcrUseCase(
            IOcrProcessingService ocrProcessingService,
            IOcrImportFactory importFactory)
        {
            _ocrProcessingService = ocrProcessingService;
            _importFactory = importFactory;
        }

        /// <summary>
        /// 入力ファイル群を解析し、解析結果を返す。
        /// </summary>
        public async Task<OcrProcessResult> ExecuteAsync(IReadOnlyList<string> files, CancellationToken ct = default)
        {
            // A null or empty list is rejected with ArgumentException before the service is
            // called.
            if (files == null || files.Count == 0)
            {
                throw new ArgumentException("入力ファイルが指定されていません。", nameof(files));
            }

            // ct is passed straight through, so the caller can cancel processing.
            return await _ocrProcessingService.ProcessAsync(files, ct);
        }

        /// <summary>
        /// 青色申告（Aoshin）フォーマットのファイルを Import する。
        /// 戻り値は画面ビューモデルへ流し込むための抽象DTO（<see cref="AoshinDocumentDto"/>）。
        /// </summary>
        public async Task<AoshinDocumentDto> ExecuteAoshinAsync(
            string inputPath,
            OcrFormat format,
            CancellationToken ct = default)
        {
            // The importer is resolved on each call from format, so which implementation reads
            // inputPath depends entirely on the factory's mapping.
            var importer = _importFactory.GetImporter(format);
            return await importer.ImportAoshinAsync(inputPath, ct);
        }
    }
}
