/*
 * Stand-in for the MlAcc journal web API that Evnevo.MLCL calls (it cannot be had).
 * Listens on http://127.0.0.1:<port>/api/ and answers JSON {"errcode":n,"objects":...}:
 *   POST /api/CreateVoucherJournalData  body: array of journal entries; stores them (objects null).
 *   POST /api/GetAccountsCandidate      body: {"GetMaxNum","PresumeList":[{"RowNum","DealingType",
 *       "DealingRemarks"}],"RequestingServiceId"}; answers per row the account names (debit and
 *       credit) the stored entries used with that dealing remark, most used first (ties by name),
 *       at most GetMaxNum, with Priority 1.. and a new GuessKamokuReqId per row.
 * errcode 1: the body is not the JSON the method takes; errcode 2: GetMaxNum below 1. Other paths: 404.
 * Usage: MlAccStub <port>
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Threading;
using Evnevo.MLCL.Models.MLCL;

namespace MlAccStub
{
    public class MlAccServer : IDisposable
    {
        [DataContract]
        private class Reply<T>
        {
            [DataMember(Name = "errcode", Order = 0)]
            public int ErrCode { get; set; }

            [DataMember(Name = "objects", Order = 1)]
            public T Objects { get; set; }
        }

        private readonly HttpListener _listener = new HttpListener();
        private Thread _thread;

        /// <summary>Each posted block of CreateVoucherJournalData, in arrival order.</summary>
        public List<List<MlAccJournalEntry>> Blocks { get; } = new List<List<MlAccJournalEntry>>();

        public MlAccServer(int port)
        {
            _listener.Prefixes.Add("http://127.0.0.1:" + port + "/api/");
        }

        public static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: MlAccStub <port>");
                return 2;
            }

            using (var server = new MlAccServer(int.Parse(args[0])))
            {
                server.Start();
                Console.WriteLine("MlAccStub listening on http://127.0.0.1:" + args[0] + "/api/ (Ctrl+C stops)");
                Thread.Sleep(Timeout.Infinite);
            }

            return 0;
        }

        public void Start()
        {
            _listener.Start();
            _thread = new Thread(Serve) { IsBackground = true };
            _thread.Start();
        }

        public void Dispose()
        {
            _listener.Close();
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext ctx;
                try
                {
                    ctx = _listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }

                try
                {
                    Handle(ctx);
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine(ex);
                    ctx.Response.StatusCode = 500;
                }

                ctx.Response.Close();
            }
        }

        private void Handle(HttpListenerContext ctx)
        {
            string method = ctx.Request.Url.AbsolutePath.Substring("/api/".Length);
            if (ctx.Request.HttpMethod != "POST" || (method != "CreateVoucherJournalData" && method != "GetAccountsCandidate"))
            {
                ctx.Response.StatusCode = 404;
                return;
            }

            var body = new MemoryStream();
            ctx.Request.InputStream.CopyTo(body);
            body.Position = 0;
            if (method == "CreateVoucherJournalData")
            {
                var entries = Read<MlAccCreateVoucherJournalDataParam>(body);
                if (entries == null)
                {
                    Write(ctx, new Reply<object> { ErrCode = 1 });
                    return;
                }

                lock (Blocks)
                {
                    Blocks.Add(entries.ToList());
                }

                Console.WriteLine("CreateVoucherJournalData: stored {0} entries (SendUnitId {1}, SendAddNo {2}-{3})", entries.Count,
                    entries.Select(e => e.SendUnitId).FirstOrDefault(), entries.Select(e => e.SendAddNo).FirstOrDefault(), entries.Select(e => e.SendAddNo).LastOrDefault());
                Write(ctx, new Reply<object> { ErrCode = 0 });
                return;
            }

            var param = Read<MlAccGetAccountsCandidateParam>(body);
            if (param == null || param.PresumeList == null)
            {
                Write(ctx, new Reply<object> { ErrCode = 1 });
                return;
            }

            if (param.GetMaxNum < 1)
            {
                Write(ctx, new Reply<object> { ErrCode = 2 });
                return;
            }

            List<MlAccJournalEntry> stored;
            lock (Blocks)
            {
                stored = Blocks.SelectMany(b => b).ToList();
            }

            var result = new MlAccGetAccountsCandidateResult();
            foreach (var row in param.PresumeList)
            {
                var names = stored.Where(e => e.DealingRemarks == row.DealingRemarks)
                    .SelectMany(e => new[] { e.DRKnjKmkName, e.CRKnjKmkName })
                    .Where(n => !string.IsNullOrEmpty(n))
                    .GroupBy(n => n)
                    .OrderByDescending(g => g.Count()).ThenBy(g => g.Key, StringComparer.Ordinal)
                    .Take(param.GetMaxNum)
                    .Select((g, i) => new MlAccCandidate { KmkName = g.Key, Priority = i + 1 })
                    .ToList();
                result.Add(new MlAccPresumeResult { SeqNum = row.SeqNum, PresumeId = Guid.NewGuid(), PresumeResultList = names });
            }

            Console.WriteLine("GetAccountsCandidate: {0} rows", result.Count);
            Write(ctx, new Reply<MlAccGetAccountsCandidateResult> { ErrCode = 0, Objects = result });
        }

        private static T Read<T>(Stream body) where T : class
        {
            try
            {
                return (T)new DataContractJsonSerializer(typeof(T)).ReadObject(body);
            }
            catch (SerializationException)
            {
                return null;
            }
        }

        private static void Write<T>(HttpListenerContext ctx, Reply<T> reply)
        {
            var ms = new MemoryStream();
            new DataContractJsonSerializer(typeof(Reply<T>)).WriteObject(ms, reply);
            ctx.Response.ContentType = "application/json; charset=utf-8";
            ctx.Response.ContentLength64 = ms.Length;
            ms.WriteTo(ctx.Response.OutputStream);
        }
    }
}
