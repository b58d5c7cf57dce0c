/*
 * Overrides Padding: KanjiStr cuts itemValue to maxBytes, then PadRight fills it to PaddingLen.
 */
namespace Evnevo.Text
{
	public class StringTextItem:TextItem
	{
		public StringTextItem(string itemValue,int maxBytes):
			base(itemValue,maxBytes)
		{
		}

		internal override string Padding()
		{
			// Overwrites itemValue, so it stays truncated after this call.
			itemValue=Kanji.KanjiStr(itemValue,(short)maxBytes);
			return itemValue.PadRight(PaddingLen,' ');
		}
	}
}
