// Stand-in for the SOAP file service IACCS.svc that Evnevo.DSAM calls (SoapUrl), served by the same
// listener as the main Web API stand-in: SOAP 1.1 as WCF's BasicHttpBinding sends it, with the
// contract's namespace http://tempuri.org/ (the WCF defaults, as the client proxy has them). Values are plain.
//   UploadStart -> an upload id; SendFile stores the chunks per file type; KanyoDataUpdate keeps the
//   client's new details; UploadEnd(1) checks every file is complete, publishes the set as the client's
//   current files and updates its KanyoList row (releasing the uploader's sync lock); UploadEnd(0) drops it.
//   GetFileList lists the published files with one URL per chunk and takes the sync lock (not in
//   Modeless mode); GetFileURLData serves a chunk; SyncCancel releases the lock.
//   The Begin/End forms of the client come as "<operation>Async" and get "<operation>AsyncResponse".
//   FileSendStart / FileSendDoc / FileSendEnd(1) keep the documents sent (FileSendEnd(0) drops them).
// Codes: the login codes of the Web API, 4 unknown client, 7 unknown upload / file, 8 locked by another
// user, 62 a chunk or file whose size does not match.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Xml.Linq;

namespace DsamWebApi
{
    public sealed partial class DsamWebApiServer
    {
        static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        static readonly XNamespace Tns = "http://tempuri.org/";
        const int Modeless = 5;

        sealed class Upload
        {
            public int KikCd;
            public long UniKCd;
            public string UserId;
            public readonly Dictionary<int, SortedDictionary<int, byte[]>> Chunks = new Dictionary<int, SortedDictionary<int, byte[]>>();
            public readonly Dictionary<int, int> Lengths = new Dictionary<int, int>();
            public readonly Dictionary<int, int> Counts = new Dictionary<int, int>();
            public Dictionary<string, object> Kanyo;
        }

        readonly ConcurrentDictionary<string, Upload> _uploads = new ConcurrentDictionary<string, Upload>();
        // published files: "kik/uniKCd" -> file type -> chunks in order
        readonly ConcurrentDictionary<string, Dictionary<int, List<byte[]>>> _files = new ConcurrentDictionary<string, Dictionary<int, List<byte[]>>>();
        readonly ConcurrentDictionary<string, string> _syncLocks = new ConcurrentDictionary<string, string>();
        readonly ConcurrentDictionary<string, List<Tuple<string, byte[]>>> _fileSends = new ConcurrentDictionary<string, List<Tuple<string, byte[]>>>();
        readonly ConcurrentDictionary<string, List<Tuple<string, byte[]>>> _fileSendsDone = new ConcurrentDictionary<string, List<Tuple<string, byte[]>>>();
        readonly object _soapLock = new object();

        /// <summary>The published file of a client: the chunks joined, or null.</summary>
        public byte[] PublishedFile(int kikCd, long uniKCd, int fileType)
        {
            Dictionary<int, List<byte[]>> files;
            List<byte[]> chunks;
            if (!_files.TryGetValue($"{kikCd}/{uniKCd}", out files) || !files.TryGetValue(fileType, out chunks)) { return null; }
            return chunks.SelectMany(c => c).ToArray();
        }

        /// <summary>Who holds the sync lock of a client, or null.</summary>
        public string SyncLockHolder(int kikCd, long uniKCd)
        {
            string holder;
            return _syncLocks.TryGetValue($"{kikCd}/{uniKCd}", out holder) ? holder : null;
        }

        /// <summary>The ids of the finished file sends.</summary>
        public IList<string> FileSendIds => _fileSendsDone.Keys.ToList();

        /// <summary>The documents of a finished file send: (file info JSON, data) each.</summary>
        public IList<Tuple<string, byte[]>> SentDocuments(string fsGuid)
        {
            List<Tuple<string, byte[]>> docs;
            return _fileSendsDone.TryGetValue(fsGuid, out docs) ? docs : null;
        }

        string HandleSoap(string body)
        {
            // The operation is chosen from the name of the first element of the SOAP body, and the
            // SOAPAction header is ignored, whereas WCF with BasicHttpBinding dispatches on the
            // action.
            var op = XDocument.Parse(body).Root.Element(Soap + "Body").Elements().First();
            var reply = op.Name.LocalName;
            // the client's Begin/End forms are the operations "<name>Async"
            var name = reply.EndsWith("Async") ? reply.Substring(0, reply.Length - 5) : reply;
            Func<string, string> p = n => (string)op.Element(Tns + n);
            Func<string, byte[]> bytes = n => Convert.FromBase64String(p(n) ?? string.Empty);
            if (name.StartsWith("BatchPrint")) { return BatchPrintSoap(reply, name, op); }
            lock (_soapLock)
            {
                switch (name)
                {
                    case "FileSendDoc":
                        {
                            List<Tuple<string, byte[]>> docs;
                            if (!_fileSends.TryGetValue(p("fsGuid"), out docs)) { return Reply(reply, 7, "unknown file send"); }
                            docs.Add(Tuple.Create(p("fInfo"), bytes("fData")));
                            return Reply(reply, 0, string.Empty);
                        }
                    case "FileSendEnd":
                        {
                            List<Tuple<string, byte[]>> docs;
                            if (!_fileSends.TryRemove(p("fsGuid"), out docs)) { return Reply(reply, 7, "unknown file send"); }
                            if (p("mode") == "1") { _fileSendsDone[p("fsGuid")] = docs; }
                            return Reply(reply, 0, string.Empty);
                        }
                }

                var q = new NameValueCollection { { "KikCd", p("KikCd") }, { "UserId", p("UserId") }, { "Password", p("Password") } };
                Dictionary<string, object> office, login;
                int code = Login(q, out office, out login);
                if (code != 0) { return Reply(reply, code, "login refused"); }
                var key = $"{p("KikCd")}/{p("UniKCd")}";
                var userId = p("UserId");
                Func<bool> knownClient = () => Rows(office, "KanyoList").Any(k => Str(k, "UniKCd") == p("UniKCd"));
                Func<bool> lockedByOther = () => { string h; return _syncLocks.TryGetValue(key, out h) && h != userId; };
                Upload upload;
                switch (name)
                {
                    case "UploadStart":
                        if (!knownClient()) { return Reply(reply, 4, "unknown client"); }
                        if (lockedByOther()) { return Reply(reply, 8, "locked by another user"); }
                        var id = Guid.NewGuid().ToString("N");
                        _uploads[id] = new Upload { KikCd = int.Parse(p("KikCd")), UniKCd = long.Parse(p("UniKCd")), UserId = userId };
                        return Reply(reply, 0, string.Empty, "UploadId", id);
                    case "SendFile":
                        if (!_uploads.TryGetValue(p("UploadId"), out upload)) { return Reply(reply, 7, "unknown upload"); }
                        var data = bytes("ByteData");
                        if (data.Length != int.Parse(p("ChunkFileSize"))) { return Reply(reply, 62, "chunk size mismatch"); }
                        int type = int.Parse(p("IAccFileType"));
                        if (!upload.Chunks.ContainsKey(type)) { upload.Chunks[type] = new SortedDictionary<int, byte[]>(); }
                        upload.Chunks[type][int.Parse(p("ChunkFileIndex"))] = data;
                        upload.Lengths[type] = int.Parse(p("FileLength"));
                        upload.Counts[type] = int.Parse(p("ChunkFileCount"));
                        return Reply(reply, 0, string.Empty);
                    case "KanyoDataUpdate":
                        if (!_uploads.TryGetValue(p("UploadId"), out upload)) { return Reply(reply, 7, "unknown upload"); }
                        upload.Kanyo = new Dictionary<string, object>
                        {
                            { "KshCode", p("KshCode") }, { "KshName", p("KshName") }, { "HojinKojinKubun", p("HojinKojinKubun") },
                            { "KimatsuDate", p("KimatsuDate") }, { "SchemaVersion", p("SchemaVersion") }, { "Bikou", p("Bikou") },
                        };
                        return Reply(reply, 0, string.Empty);
                    case "UploadEnd":
                        if (!_uploads.TryRemove(p("UploadId"), out upload)) { return Reply(reply, 7, "unknown upload"); }
                        if (p("Mode") != "1") { return Reply(reply, 0, string.Empty); }
                        var published = new Dictionary<int, List<byte[]>>();
                        foreach (var f in upload.Chunks)
                        {
                            var chunks = f.Value;
                            if (chunks.Count != upload.Counts[f.Key] || chunks.Keys.First() != 1 || chunks.Keys.Last() != chunks.Count
                                || chunks.Values.Sum(c => c.Length) != upload.Lengths[f.Key])
                            {
                                return Reply(reply, 62, "file " + f.Key + " incomplete");
                            }
                            published[f.Key] = chunks.Values.ToList();
                        }
                        _files[key] = published;
                        if (upload.Kanyo != null)
                        {
                            var row = Rows(office, "KanyoList").First(k => Str(k, "UniKCd") == p("UniKCd"));
                            foreach (var kv in upload.Kanyo) { row[kv.Key] = kv.Value; }
                        }
                        string holder;
                        if (_syncLocks.TryGetValue(key, out holder) && holder == userId) { _syncLocks.TryRemove(key, out holder); }
                        return Reply(reply, 0, string.Empty);
                    case "GetFileList":
                        if (!knownClient()) { return Reply(reply, 4, "unknown client"); }
                        if (lockedByOther()) { return Reply(reply, 8, "locked by another user"); }
                        Dictionary<int, List<byte[]>> files;
                        if (!_files.TryGetValue(key, out files)) { return Reply(reply, 7, "no files"); }
                        if (p("SyncMode") != Modeless.ToString()) { _syncLocks[key] = userId; }
                        var list = files.Select(f => new Dictionary<string, object>
                        {
                            { "IAccFileType", f.Key },
                            { "FileLength", f.Value.Sum(c => c.Length) },
                            { "ChunkFileCount", f.Value.Count },
                            { "ChunkFileList", f.Value.Select((c, i) => new Dictionary<string, object>
                                { { "ChunkFileIndex", i + 1 }, { "ChunkFileSize", c.Length }, { "ChunkFileURL", $"{key}/{f.Key}/{i + 1}" } }).ToArray() },
                        }).ToArray();
                        return Reply(reply, 0, string.Empty, "FileList", _json.Serialize(list));
                    case "GetFileURLData":
                        var parts = (p("ChunkFileURL") ?? string.Empty).Split('/');
                        Dictionary<int, List<byte[]>> served;
                        List<byte[]> fileChunks;
                        int ft, idx;
                        if (parts.Length != 4 || $"{parts[0]}/{parts[1]}" != key || !_files.TryGetValue(key, out served)
                            || !int.TryParse(parts[2], out ft) || !served.TryGetValue(ft, out fileChunks)
                            || !int.TryParse(parts[3], out idx) || idx < 1 || idx > fileChunks.Count)
                        {
                            return Reply(reply, 7, "unknown file");
                        }
                        return Reply(reply, 0, string.Empty, "byteData", Convert.ToBase64String(fileChunks[idx - 1]));
                    case "SyncCancel":
                        string current;
                        if (_syncLocks.TryGetValue(key, out current) && current == userId) { _syncLocks.TryRemove(key, out current); }
                        return Reply(reply, 0, string.Empty);
                    case "FileSendStart":
                        if (!knownClient()) { return Reply(reply, 4, "unknown client"); }
                        var fsGuid = Guid.NewGuid().ToString("D");
                        _fileSends[fsGuid] = new List<Tuple<string, byte[]>>();
                        return Reply(reply, 0, string.Empty, "fsGuid", fsGuid);
                }
                // An operation that is not handled gets an ordinary reply with code 901, whereas a
                // WCF service answers an action it does not know with a SOAP fault.
                return Reply(reply, 901, "unknown operation " + name);
            }
        }

        static string Reply(string op, int code, string message, string outName = null, string outValue = null)
        {
            var response = new XElement(Tns + (op + "Response"),
                new XElement(Tns + (op + "Result"), code),
                new XElement(Tns + "ErrMessage", message));
            if (outName != null) { response.Add(new XElement(Tns + outName, outValue)); }
            return new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "s", Soap.NamespaceName),
                new XElement(Soap + "Body", response)).ToString(SaveOptions.DisableFormatting);
        }
    }
}
