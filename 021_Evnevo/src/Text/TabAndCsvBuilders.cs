/*
 * Three builders turn the TextItem values held in the inherited itemList into one delimited line:
 * raw values joined by tabs, Excel-style CSV that quotes only the fields that need it, and e-Tax
 * CSV that quotes every field. Each BuildString clears itemList after collecting, so the items are
 * consumed and a second call with no new items returns an empty string.
 */
namespace Evnevo.Text
{
  using System;
  using System.Collections.Generic;

  /// <summary>
  /// Tab区切りのテキストを作成する
  /// <para></para>
  /// </summary>
  public class TabBuilder : TextBuilder
  {
    /// <summary>
    /// 保持しているTextItemからTab区切りのテキストを作成する
    /// </summary>
    /// <returns>Tab区切りのテキスト</returns>
    public override string BuildString()
    {
      List<string> list = new List<string>();

      foreach (TextItem item in itemList)
      {
        // String.Format renders a null value as an empty field.
        list.Add(string.Format("{0}", item.itemValue));
      }
      itemList.Clear();
      return string.Join("\t", list.ToArray());
    }

  }

  /// <summary>
  /// CSV区切りのテキストを作成する
  /// <para></para>
  /// Excelの形式に従う
  /// </summary>
  public class CsvBuilderExcel : TextBuilder
  {
    /// <summary>
    /// 保持しているTextItemからCSV区切りのテキストを作成する
    /// </summary>
    /// <returns>CSV区切りのテキスト</returns>
    public override string BuildString()
    {
      List<string> list = new List<string>();

      foreach (TextItem item in itemList)
      {
        string itemValue = item.itemValue;

        //itemにダブルコーテーションが含まれている場合はダブルコーテーションをエスケープする
        if (itemValue.IndexOf('\"') >= 0)
        {
          // Quotes are doubled before the quoting test, and the doubled quote still triggers it,
          // so a"b becomes "a""b".
          itemValue = itemValue.Replace("\"", "\"\"");
        }

        //itemにカンマが含まれている場合はitemを全体を"で囲む
        if (itemValue.IndexOf(',') >= 0 || itemValue.IndexOf('\"') >= 0 || itemValue.IndexOf('\r') >= 0 || itemValue.IndexOf('\n') >= 0)
        {
          // For example, a,b becomes "a,b", and a value holding CR or LF is wrapped in the same
          // way.
          list.Add(string.Format("\"{0}\"", itemValue));
        }
        else
        {
          list.Add(string.Format("{0}", itemValue));
        }

      }
      itemList.Clear();
      return string.Join(",", list.ToArray());
    }

  }

  /// <summary>
  /// CSV区切りのテキストを作成する
  /// <para></para>
  /// e-Taxの形式に従う
  /// </summary>
  public class CsvBuilderETax : TextBuilder
  {
    /// <summary>
    /// 保持しているTextItem
    /// から申告用CSV区切りのテキストを作成する
    /// </summary>
    /// <returns>CSV区切りのテキスト</returns>
    public override string BuildString()
    {
      List<string> list = new List<string>();

      foreach (TextItem item in itemList)
      {
        string itemValue = item.itemValue;

        //データ内にダブルコーテーションが含まれている場合は「""」に変換する
        if (itemValue.IndexOf('\"') >= 0)
        {
          itemValue = itemValue.Replace("\"", "\"\"");
        }

        //データ項目にカンマが含まれている場合は「，」（全角文字）に変換する
        if (itemValue.IndexOf(',') >= 0)
        {
          // Commas become full-width, so 1,000 is written as "1，000" and no comma is left inside a
          // field.
          itemValue = itemValue.Replace(',', '，');
        }

        // Every field is wrapped in quotes, even when it is empty.
        list.Add(string.Format("\"{0}\"", itemValue));
      }
      itemList.Clear();
      return string.Join(",", list.ToArray());
    }
  }
}
