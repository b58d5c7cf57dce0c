// The client program's part for OCRClient (015/016): it composes the use cases as the client's
// composition root does and runs them. OCR on the files through the OCR server (appSettings
// OcrApiBaseUrl in HostExample.exe.config; the stand-in is stubs/OcrServer), finalize editing of the
// blue-return statement (validation errors printed; when valid the corrected JSON goes to the server
// through the background queue), export to JSON, import it back, and the request's files on the server.
// HostExample ocr <output folder> <file> [<file> ...]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using OCRClient.Application.Common;
using OCRClient.Application.Common.Validation;
using OCRClient.Application.Interfaces.Export;
using OCRClient.Application.Interfaces.Import;
using OCRClient.Application.Interfaces.Ocr;
using OCRClient.Application.Interfaces.Validation;
using OCRClient.Application.Services;
using OCRClient.Application.UseCases;
using OCRClient.Application.Validators;
using OCRClient.Application.Validators.Sections;

namespace HostExample
{
    static class OcrExample
    {
        /// <summary>
        /// The first argument is the output folder and each later one is an input file, so "out
        /// a.png b.png" gives folder out and files a.png and b.png.
        /// </summary>
        public static int Run(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: HostExample ocr <output folder> <file> [<file> ...]");
                return 2;
            }
            try
            {
                // GetAwaiter().GetResult() blocks on the async work and rethrows its exception
                // unwrapped, not as an AggregateException. That lets the catch below see an
                // HttpRequestException directly; any other exception propagates out of Run.
                return RunAsync(args[0], args.Skip(1).ToList()).GetAwaiter().GetResult();
            }
            catch (HttpRequestException ex)
            {
                Console.Error.WriteLine("OCR server: " + ex.Message);
                return 1;
            }
        }

        static async Task<int> RunAsync(string outputFolder, List<string> files)
        {
            // One processing service is shared by the import and finalize use cases and is also
            // asked directly for the request's server files. The mapper factory receives two
            // mappers and the assembler.
            var processing = new OcrProcessingService(new OcrApiClient(), new OcrParser(),
                new OcrMapperFactory(new IOcrMapper[] { new AoshinOcrMapper(), new ShushiOcrMapper() }), new OcrDocumentAssembler());
            // The import and export factories each receive only a JSON implementation, which
            // matches the OcrFormat.Json used for export and re-import below.
            var importUseCase = new ImportOcrUseCase(processing, new OcrImportFactory(new IOcrImporter[] { new JsonOcrImporter() }));
            var exportUseCase = new ExportOcrUseCase(new OcrExportFactory(new IOcrExporter[] { new JsonOcrExporter() }));
            // The same queue goes to the finalize use case, so awaiting it later waits for the
            // work that finalize queued.
            var queue = new BackgroundTaskQueue();
            // The final validator receives nine section validators; validation errors surface as
            // the ValidationException caught below.
            var validator = new AoshinFinalValidator(new IDocumentSectionValidator[]
            {
                new BaseInfoValidator(), new ShunyuValidator(), new GenkaValidator(), new IkuseiValidator(), new BsShisanValidator(),
                new BsFusaiValidator(), new KojinhiValidator(), new NonsanIgaiTanaValidator(), new SenjushaKyuyoValidator(),
            });
            var finalizeUseCase = new FinalizeAoshinEditingUseCase(validator, processing, queue);

            var result = await importUseCase.ExecuteAsync(files);
            // The request ID is used for the server file listing, for finalize and as the exported
            // file name.
            var requestId = result.Domain.RequestID.Value;
            Console.WriteLine($"OCR: request {requestId}, document {result.DocumentType}, {result.BoundingBoxes.Count} boxes");
            foreach (var file in result.Files)
                Console.WriteLine($"  file {file.FileName} {file.Width}x{file.Height}");
            foreach (var section in result.Dto.Sections)
                Console.WriteLine($"  {section.SectionCode} {section.SectionName}: {section.Items.Count}");
            // The server listing runs before the document-type check, so it prints for every
            // document type.
            Console.WriteLine("files on the server: " + string.Join(", ", await processing.GetRequestFilePathsAsync(requestId)));
            // Any type other than AOSHIN ends with 0 after the listing, skipping finalize, export
            // and re-import.
            if (result.DocumentType != "AOSHIN")
            {
                Console.WriteLine("finalize and export are for the blue-return statement (AOSHIN) only");
                return 0;
            }

            // One converted document serves as the finalize input, the export source and the
            // comparison baseline.
            var doc = result.Dto.ToAoshinDocument();
            try
            {
                // The document's own serialization is passed as the corrected JSON. WhenIdleAsync
                // holds the success message until the queued work drains; if ExecuteAsync throws,
                // that wait is skipped.
                await finalizeUseCase.ExecuteAsync(requestId, doc, JsonConvert.SerializeObject(doc));
                await queue.WhenIdleAsync();
                Console.WriteLine("validation: no errors; corrected JSON sent to the OCR server");
            }
            catch (ValidationException ex)
            {
                // After validation errors the run continues, so the export and re-import below
                // happen whether validation passed or not.
                Console.WriteLine($"validation: {ex.Message} ({ex.Result.Errors.Count}); nothing sent");
                foreach (var e in ex.Result.Errors)
                    Console.WriteLine($"  {e.Section}[{e.RowIndex}].{e.Field}: {e.Message}");
            }

            Directory.CreateDirectory(outputFolder);
            // Export writes <request ID>.json in the output folder, which was created just above,
            // and returns the path used for the re-import.
            var path = await exportUseCase.ExecuteAoshinAsync(doc, Path.Combine(outputFolder, requestId + ".json"), OcrFormat.Json);
            Console.WriteLine("exported: " + path);
            var back = await importUseCase.ExecuteAoshinAsync(path, OcrFormat.Json);
            // The round trip counts as equal only when the serialized JSON of the imported
            // document matches that of the exported one exactly.
            Console.WriteLine($"imported: {back.BaseInfo.Count} header items, {back.Shunyu.Count} income rows, {back.Genka.Count} depreciation rows, " +
                $"{back.BsShisan.Count}+{back.BsFusai.Count} balance rows; same as exported: {JsonConvert.SerializeObject(back) == JsonConvert.SerializeObject(doc)}");
            return 0;
        }
    }
}
