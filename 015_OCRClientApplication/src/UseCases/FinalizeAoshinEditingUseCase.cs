/*
 * Finalizes an edited Aoshin document. The DTO is validated first, and only a passing result lets
 * the corrected JSON be handed to a background queue for saving. The caller gets the validation
 * result back at once. The save runs later, and its outcome never reaches the caller.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using OCRClient.Application.Common;
using OCRClient.Application.Common.Validation;
using OCRClient.Application.DTOs;
using OCRClient.Application.Interfaces.Ocr;
using OCRClient.Application.Validators;

namespace OCRClient.Application.UseCases
{
    /// <summary>
    /// 青色申告OCRフォーマットの修正確定ユースケース。
    ///
    /// 責務:
    /// 1. サーバ側で <see cref="AoshinFinalValidator"/> による必須チェックを実行し、
    ///    不整合があれば保存せず <see cref="ValidationException"/> をスローして呼び出し側へ通知する。
    /// 2. 検証通過後、修正済みJSONの事後保存をバックグラウンドキューへ投入する
    ///    （UI応答性維持のため。失敗は体験を壊さないためログに記録して継続）。
    /// </summary>
    public class FinalizeAoshinEditingUseCase
    {
        private readonly AoshinFinalValidator _validator;
        private readonly IOcrProcessingService _processingService;
        private readonly IBackgroundTaskQueue _queue;

        public FinalizeAoshinEditingUseCase(
            AoshinFinalValidator validator,
            IOcrProcessingService processingService,
            IBackgroundTaskQueue queue)
        {
            _validator = validator;
            _processingService = processingService;
            _queue = queue;
        }

        /// <summary>
        /// 検証を実行し、結果を返す。検証失敗時は保存処理をキューに入れず ValidationException を送出する。
        /// </summary>
        public async Task<FieldValidationResult> ExecuteAsync(
            Guid requestId,
            AoshinDocumentDto doc,
            string correctedJson,
            CancellationToken ct = default)
        {
            var result = _validator.Validate(doc);
            if (!result.IsValid)
            {
                // Throwing before anything is queued guarantees that nothing is saved for an
                // invalid document. The full result travels inside the exception.
                throw new ValidationException(result);
            }

            // 保存はバックグラウンドキューへ（UI応答性維持）
            _queue.Enqueue(async () =>
            {
                try
                {
                    // The save uses a default token rather than ct, so cancelling the caller's
                    // token has no effect on the queued save.
                    await _processingService.SaveCorrectedJsonAsync(requestId, correctedJson, default(CancellationToken));
                }
                catch (Exception ex)
                {
                    // UIを落とさないよう例外はログに記録して継続する。
                    System.Diagnostics.Trace.TraceError(
                        "SaveCorrectedJsonAsync failed for request {0}: {1}", requestId, ex);
                }
            });

            // This is returned as soon as the save is queued, so a valid result does not mean the
            // JSON has been written.
            return result;
        }
    }
}
