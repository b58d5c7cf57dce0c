/*
 * Format keys for the import and export factories; Json is the only one.
 */
namespace OCRClient.Application.Common
{
    /// <summary>
    /// OCR帳票フォーマット共通定義
    /// </summary>
    public enum OcrFormat
    {
        Json,
    }
}
