/*
 * One file record from the OCR JSON: the file name, empty by default, and a nullable width and
 * height, each marked to use NullableIntConverter.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;//たぶんnumber型にnullが入ったら0にするための変換用

namespace OCRClient.Application.Common
{
    /// <summary>
    /// type="file" の1レコード
    /// (例: {"type":"file","filename":"kdata0.png"})
    /// </summary>
    public class OcrFileInfo
    {
        [Newtonsoft.Json.JsonConverter(typeof(NullableIntConverter))]
        public int? Width { get; set; }

        [Newtonsoft.Json.JsonConverter(typeof(NullableIntConverter))]
        public int? Height { get; set; }
        public string FileName { get; set; } = "";
    }
}
