/*
 * Describes an API error as a code and a message under the keys code and message, and builds one
 * from a fixed message template per code.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Evnevo.Kda.Api.Client.Models
{
    [DataContract]
    public class Error
    {
        public enum CodeDef : int
        {
            OutOfTime = 1,          // 時間外
            MaintenanceTime = 2,    // メンテナンス中
            UserNotFound = 3,       // 指定された利用者なし
        };

        [DataMember(Name = "code")]
        public CodeDef Code { get; set; }

        [DataMember(Name = "message")]
        public string Message { get; set; }

        private static Dictionary<CodeDef, string> templates = new Dictionary<CodeDef, string>()
        {
            { CodeDef.OutOfTime, "ご利用可能な時間は {0} です。現在はご利用できません。" },
            { CodeDef.MaintenanceTime, "現在システムメンテナンス中のためご利用できません。" },
            { CodeDef.UserNotFound, "利用者「{0}」が見つかりません。" },
        };

        public static Error Create(Error.CodeDef code, object[] args)
        {
            // A code with no template, such as a value cast from 4, gives null instead of an
            // Error.
            if( !templates.ContainsKey(code) )
            {
                return null;
            }

            string message;
            // With null args the template is used as is, so a {0} placeholder stays in the
            // message.
            if( null == args )
            {
                message = templates[code];
            }
            else
            {
                // string.Format throws FormatException when args has fewer items than the template
                // needs, for example an empty array for UserNotFound; extra items are ignored.
                message = string.Format(templates[code], args);
            }

            return new Error()
            {
                Code = code,
                Message = message,
            };
        }
    };
};
