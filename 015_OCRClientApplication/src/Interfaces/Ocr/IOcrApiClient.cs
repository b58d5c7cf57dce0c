/*
 * RunAsync submits the files and returns a string; the other two act on an earlier request by its
 * Guid. None of the three takes a cancellation token.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace OCRClient.Application.Interfaces.Ocr
{
    /// <summary>
    /// Ocr で OCR 処理を実行するアプリケーション側インターフェース
    /// </summary>
    public interface IOcrApiClient
    {
        Task<string> RunAsync(IReadOnlyList<string> files);

        Task UpdateCorrectedJsonAsync(
            System.Guid requestId,
            string correctedJson);

        Task<List<string>> GetRequestFilePathsAsync(
            System.Guid requestId);
    }
}
