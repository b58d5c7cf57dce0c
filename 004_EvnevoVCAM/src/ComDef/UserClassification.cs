/*
 * Maps a raw int or string onto UserClassification, returning Unknown for anything that is not one
 * of the three defined members.
 */
using System;

namespace Evnevo.VCAM.ComDef
{
    public enum UserClassification
    {
        Unknown = 0,

        KaikeiJimusho = 1,

        KanyoSaki = 2,
    }

    internal static class UserClassificationExtension
    {
        public static UserClassification ToUserClassification(this int source)
        {
            // Reuses the string parser, so 1 becomes "1" and then KaikeiJimusho.
            return source.ToString().ToUserClassification();
        }


        public static UserClassification ToUserClassification(this string source)
        {
            try
            {
                // Enum.Parse accepts a name or a number: "KanyoSaki" and "2" give KanyoSaki, while
                // "5" parses but fails IsDefined, and null or "x" throw into the empty catch, so
                // both end as Unknown.
                var value = (UserClassification)Enum.Parse(typeof(UserClassification), source);
                if (Enum.IsDefined(typeof(UserClassification), value)) return value;
            }
            catch { }

            return UserClassification.Unknown;
        }
    }
}
