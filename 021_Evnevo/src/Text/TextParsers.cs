namespace Evnevo.Text
{
  using System;
  using System.Collections.Generic;
  using System.Text;
  using System.Text.RegularExpressions;
  using System.Collections;


  /// <summary>
  /// Sample01-2005
  /// <para></para>
  /// </summary>
  internal class CsvParser : TextParser
  {
    #region Property
    public List<TextFormat> Format
    {
      get { return format; }
      set { format = value; }
    }
    #endregion Property

    #region Field
    private List<TextFormat> format;
    #endregion Field

    /// <summary>
    /// csできるかどうか
    /// <para></para>
    /// 
    /// </summary>
    /// <param name="s">対象行</param>
    /// <returns>指定の行のcs後の結果list</returns>
    public List<string> parse(string s)
    {
      Regex rg = new Regex(@"(^|[^""])(""{2})+$");
      const char DIV = ',';
      const char REP = '\"';

      List<string> items = new List<string>();
      string[] div = s.Split(DIV);

      StringBuilder sb = new StringBuilder();
      for (int i = 0; i < div.Length; i++)
      {
        sb.Remove(0, sb.Length);
        string item = div[i];

        sb.Append(item);
        if (item.StartsWith(REP.ToString()))
        {
          while (!item.EndsWith(REP.ToString()) || sb.ToString() == REP.ToString() || rg.IsMatch(sb.ToString().Substring(1)))
          {
            if (i >= div.Length - 1)
            {
              break;
            }
            sb.Append(DIV.ToString());

            item = div[++i];

            sb.Append(item);
          }
        }

        // 「"」がついている場合「"」を削除する
        int length = sb.Length;
        if (length > 1)
        {
          if (sb[0].Equals(REP))
          {
            if (sb[length - 1].Equals(REP))
            {
              sb.Remove(length - 1, 1);
              sb.Remove(0, 1);
            }
          }
        }

        // 「""」があれば「"」に変換する
        sb.Replace(REP.ToString() + REP.ToString(), REP.ToString());

        items.Add(sb.ToString());
      }


      if (this.Format != null
        && Format.Count>items.Count)
      {
        List<TextFormat> tmpFormats = Format.GetRange(items.Count, Format.Count - items.Count);
        if (tmpFormats.TrueForAll(delegate(TextFormat txtFormat)
        {
          return txtFormat.Validate("") == TextError.ErrorCode.NONE;
        }))
        {
          ArrayList list = ArrayList.Repeat("", tmpFormats.Count);
          items.AddRange( (string[])list.ToArray(typeof(string)));
        }
      }

      return items;
    }
  }

  /// <summary>
  /// For Boki
  /// </summary>
  internal class BokiCsvParser : TextParser
  {
    /// <summary>
    /// csできるかどうか
    /// <para></para>
    /// 
    /// </summary>
    /// <param name="s">対象行</param>
    /// <returns>指定の行のcs後の結果list</returns>
    public List<string> parse(string s)
    {
      const char DELIM = ',';
      List<string> items = new List<string>();
      string[] div = s.Split(DELIM);

      foreach (string item in div)
      {
        string buf = item.Trim(); // 前後のスペースを除去
        if (buf.Length > 1 && buf.StartsWith("\"") && buf.EndsWith("\""))
        {
          buf = buf.Substring(1, buf.Length - 2); // 「"」「"」を除去
        }
        items.Add(buf);
      }

      return items;
    }
  }

  /// <summary>
  /// For Boki
  /// </summary>
  internal class BokiTabParser : TextParser
  {
    /// <summary>
    /// csできるかどうか
    /// <para></para>
    /// 
    /// </summary>
    /// <param name="s">対象行</param>
    /// <returns>指定の行のcs後の結果list</returns>
    public List<string> parse(string s)
    {
      const char DELIM = '\t';
      List<string> items = new List<string>();
      string[] div = s.Split(DELIM);

      foreach (string item in div)
      {

        string buf = item.Trim(); // 前後のスペースを除去
        if (buf.Length > 1 && buf.StartsWith("\"") && buf.EndsWith("\""))
        {
          buf = buf.Substring(1, buf.Length - 2); // 「"」「"」を除去
        }

        items.Add(buf);
      }

      return items;
    }

  }

  /// <summary>
  /// Fixed text parser
  /// <para></para>
  /// 
  /// </summary>
  internal class FixedTextParser : TextParser
  {
    /// <summary>
    /// Sets the format.
    /// </summary>
    /// <value>The format.</value>
    public int[] Format
    {
      set { format = value; }
    }

    private int[] format;

    /// <summary>
    /// 指定行
    /// <para></para>
    /// 
    /// </summary>
    /// <param name="s">指定の行</param>
    /// <returns>cs後の結果list</returns>
    public List<string> parse(string s)
    {
      byte[] sb = Encoding.GetEncoding("Shift_JIS").GetBytes(s);

      List<string> items = new List<string>();
      int start = 0;
      for (int i = 0; i < format.Length; i++)
      {
        if (start + format[i] <= sb.Length)
        {
          string item = Encoding.GetEncoding("Shift_JIS").GetString(sb, start, format[i]);
          items.Add(item);
        }
        start += format[i];
      }
      if (start < sb.Length)
      {
        string item = Encoding.GetEncoding("Shift_JIS").GetString(sb, start, sb.Length - start);
        items.Add(item);
      }

      return items;
    }
  }
}
