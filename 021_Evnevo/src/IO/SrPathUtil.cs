/*
 * Turns arbitrary text into a string usable as a file name: half-width and full-width spaces are
 * deleted, then every character the platform rejects in file names, plus seven extra punctuation
 * marks, becomes '_'.
 */
using System.IO;

namespace Evnevo.IO
{
	public static class SrPathUtil
	{
		/// <summary>
		/// sourceNameから不適切なファイル名(空白文字　&,; %　#$. など)を除外した文字列を取得する。
		/// </summary>
		/// <param name="sourceName">ファイル名として利用したい文字</param>
		/// <returns>不必要な文字列が除去されたファイル名として扱える文字列</returns>
		public static string GetValidFileName(string sourceName)
		{
			string retString;
			retString = sourceName.Replace(" ", "")
                                  .Replace("　", "");

			var invalidChars = Path.GetInvalidFileNameChars();
			
			char[] otherValidFileNameChars = { 
				'%', '#', '$', '&', '.', ',', ';',
			};
			
			var len = invalidChars.Length;
			System.Array.Resize(ref invalidChars, len+otherValidFileNameChars.Length);
			System.Array.Copy(otherValidFileNameChars, 0, invalidChars, len, otherValidFileNameChars.Length);
			
			// The replacement loop is skipped when nothing matches; for example "a b.txt" becomes
			// "ab_txt".
			if (retString.IndexOfAny(invalidChars) != -1)
			{
				foreach (var c in invalidChars)
				{
					retString = retString.Replace(c, '_');
				}
			}

			return retString;
		}
	}
}
