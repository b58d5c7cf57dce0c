/*
 * Records where one recognised cell sits: its file, section, key and rectangle, plus a MapKey
 * string for lookups. NullableIntConverter reads int? values for Newtonsoft.Json and turns null,
 * blank, non-numeric or out-of-range input into 0 instead of failing, while WriteJson still writes
 * a null value as null.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;//たぶんnumber型にnullが入ったら0にするための変換用

namespace OCRClient.Application.Common
{
    public class BoundingBox
    {
        public string Section { get; set; } = "";
        public string Key { get; set; } = "";

        public string FileName { get; set; } = "";

        [Newtonsoft.Json.JsonConverter(typeof(NullableIntConverter))]
        public int? X { get; set; }

        [Newtonsoft.Json.JsonConverter(typeof(NullableIntConverter))]
        public int? Y { get; set; }

        [Newtonsoft.Json.JsonConverter(typeof(NullableIntConverter))]
        public int? Width { get; set; }

        [Newtonsoft.Json.JsonConverter(typeof(NullableIntConverter))]
        public int? Height { get; set; }

        /// <summary>
        /// FileName "kdata0.png", Section "SHUNYU" and Key "HanbaiKin" give
        /// "kdata0.png|SHUNYU.HanbaiKin"; an empty or null FileName gives "SHUNYU.HanbaiKin", so
        /// same-named cells from different files then share one key.
        /// </summary>
        public string MapKey
        {
            get
            {
                if (!string.IsNullOrEmpty(FileName))
                    return $"{FileName}|{Section}.{Key}";
                return $"{Section}.{Key}";
            }
        }

    }
    public class NullableIntConverter : Newtonsoft.Json.JsonConverter<int?>
    {
        public override int? ReadJson(
            JsonReader reader,
            Type objectType,
            int? existingValue,
            bool hasExistingValue,
            Newtonsoft.Json.JsonSerializer serializer)
        {
            try
            {
                // JSON null
                if (reader.TokenType == JsonToken.Null)
                    return 0;

                // 数値型
                if (reader.TokenType == JsonToken.Integer)
                    return Convert.ToInt32(reader.Value);

                // Convert.ToInt32 rounds halves to even, so 2.5 reads as 2 and 3.5 as 4; overflow
                // throws, and the catch returns 0.
                if (reader.TokenType == JsonToken.Float)
                    return Convert.ToInt32(reader.Value);

                // 文字列数値
                if (reader.TokenType == JsonToken.String)
                {
                    var str = reader.Value?.ToString();

                    if (string.IsNullOrWhiteSpace(str))
                        return 0;

                    // Spaces around the digits and a leading sign are accepted, so " 12 " reads as
                    // 12, but "12.5" fails and falls through to 0.
                    if (int.TryParse(str, out var value))
                        return value;

                    // 文字列だが数値化できない
                    return 0;
                }

                // それ以外（Object / Array / Boolean）
                return 0;
            }
            catch
            {
                return 0;
            }
        }

        public override void WriteJson(
            JsonWriter writer,
            int? value,
            Newtonsoft.Json.JsonSerializer serializer)
        {
            if (value.HasValue)
                writer.WriteValue(value.Value);
            else
                writer.WriteNull();
        }
    }
}
