// The batch-print operations of the SOAP stand-in (IACCS.svc): BatchPrintSendData keeps each PDF of the
// zip named in Order_sub_no_list ([{Order_sub_no, Filename, pdf_page_count}]) under the sender's office and
// the order; BatchPrintGetPdfList lists the PDFs of an order (of one sub-order when order_sub_no is given)
// with their file URI and page count; BatchPrintDownloadData serves a PDF by that URI.
// Codes: the login codes of the Web API, 7 unknown order / file, 62 a listed file missing from the zip.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Linq;

namespace DsamWebApi
{
    public sealed partial class DsamWebApiServer
    {
        // file URI -> (office, order, sub-order, pages, data)
        readonly ConcurrentDictionary<string, Tuple<string, int, int, int, byte[]>> _bpPdfs = new ConcurrentDictionary<string, Tuple<string, int, int, int, byte[]>>();

        string BatchPrintSoap(string reply, string name, XElement op)
        {
            // Parameters are matched here by local name in any letter case and any namespace,
            // whereas WCF reads an operation's parameters only by their exact name and contract
            // namespace.
            Func<string, string> p = n => op.Elements().FirstOrDefault(e => string.Equals(e.Name.LocalName, n, StringComparison.OrdinalIgnoreCase))?.Value;
            var q = new NameValueCollection { { "KikCd", p("Kikcd") }, { "UserId", p("UserId") }, { "Password", p("Pass") } };
            Dictionary<string, object> office, login;
            int code = Login(q, out office, out login);
            if (code != 0) { return BpReply(reply, code, "ErrMessage", "login refused"); }
            var kik = p("Kikcd");
            switch (name)
            {
                case "BatchPrintSendData":
                    using (var zip = new ZipArchive(new MemoryStream(Convert.FromBase64String(p("ByteData") ?? string.Empty))))
                    {
                        var list = _json.Deserialize<List<Dictionary<string, object>>>(p("Order_sub_no_list"));
                        var order = int.Parse(p("Order_no"));
                        var kept = new List<KeyValuePair<string, Tuple<string, int, int, int, byte[]>>>();
                        foreach (var unit in list)
                        {
                            var entry = zip.Entries.FirstOrDefault(e => e.Name == Str(unit, "Filename"));
                            if (entry == null) { return BpReply(reply, 62, "Errmsg", Str(unit, "Filename") + " not in the zip"); }
                            var data = new MemoryStream();
                            using (var s = entry.Open()) { s.CopyTo(data); }
                            int sub = Convert.ToInt32(unit["Order_sub_no"]);
                            var uri = new Uri(new Uri(BaseUrl), $"/bp/{kik}/{order}/{sub}/{Uri.EscapeDataString(entry.Name)}").AbsoluteUri;
                            kept.Add(new KeyValuePair<string, Tuple<string, int, int, int, byte[]>>(uri,
                                Tuple.Create(kik, order, sub, Convert.ToInt32(unit["pdf_page_count"]), data.ToArray())));
                        }
                        foreach (var k in kept) { _bpPdfs[k.Key] = k.Value; }
                        return BpReply(reply, 0, "Errmsg", string.Empty);
                    }
                case "BatchPrintGetPdfList":
                    int orderNo = int.Parse(p("order_no"));
                    var subNo = p("order_sub_no");
                    var pdfs = _bpPdfs.Where(f => f.Value.Item1 == p("targetkikcd") && f.Value.Item2 == orderNo
                            && (string.IsNullOrEmpty(subNo) || f.Value.Item3.ToString() == subNo))
                        .OrderBy(f => f.Value.Item3).ThenBy(f => f.Key)
                        .Select(f => new Dictionary<string, object> { { "order_no", f.Value.Item2 }, { "order_sub_no", f.Value.Item3 }, { "fileuri", f.Key }, { "pdf_page_count", f.Value.Item4 } })
                        .ToList();
                    return pdfs.Count == 0 ? BpReply(reply, 7, "reslut", "[]") : BpReply(reply, 0, "reslut", _json.Serialize(pdfs));
                default: // BatchPrintDownloadData
                    Tuple<string, int, int, int, byte[]> pdf;
                    if (!_bpPdfs.TryGetValue(p("FileUri") ?? string.Empty, out pdf) || pdf.Item1 != kik) { return BpReply(reply, 7, "ErrMsg", "unknown file"); }
                    var response = XDocument.Parse(BpReply(reply, 0, "ErrMsg", string.Empty));
                    response.Descendants(Tns + (reply + "Result")).First().AddAfterSelf(new XElement(Tns + "Bytedata", Convert.ToBase64String(pdf.Item5)));
                    return response.Root.ToString(SaveOptions.DisableFormatting);
            }
        }

        static string BpReply(string op, int code, string outName, string outValue)
        {
            return new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "s", Soap.NamespaceName),
                new XElement(Soap + "Body", new XElement(Tns + (op + "Response"),
                    new XElement(Tns + (op + "Result"), code),
                    new XElement(Tns + outName, outValue)))).ToString(SaveOptions.DisableFormatting);
        }
    }
}
