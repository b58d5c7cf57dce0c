// MLCL as the host program creates and calls it (COM class MLCLAccess, here with new):
//   HostExample mlcl
// Init → SendResults (one passbook, five journal entries; uploaded in the background) → Term, then
// Init → PresumeRequest for the sent remarks and one unknown remark → Term.
// Evnevo.MLCL.config next to the DLL points the part at the stand-in (stubs/MlAccStub, port 8009).
using System;
using System.Threading;
using Evnevo.MLCL.ComDef;

namespace HostExample
{
    static class MlclExample
    {
        public static int Run(string[] args)
        {
            var owner = Guid.NewGuid();
            var passbook = Guid.NewGuid();
            var data = new MLCLDataInfo { KishuDate = 20240401, KimatsuDate = 20250331, Kessanki = 5, SaishinPostcode = "1000001" };
            var passbooks = new[] { new MLCLPassbookInfo { OwnerSid = owner, PassbookSid = passbook, PassbookName = "Main account", AccountNo = "1234567", CompanyName = "Example Bank" } };
            string[][] rows =
            {
                new[] { "DENKI", "水道光熱費", "普通預金", "5400" },
                new[] { "DENKI", "水道光熱費", "普通預金", "6100" },
                new[] { "YACHIN", "地代家賃", "普通預金", "80000" },
                new[] { "URIAGE", "普通預金", "売掛金", "120000" },
                new[] { "DENKI", "通信費", "普通預金", "3000" },
            };
            var swks = new MLCLSwkInfo[rows.Length];
            for (int i = 0; i < rows.Length; i++)
            {
                swks[i] = new MLCLSwkInfo
                {
                    DatId = Guid.NewGuid(), OwnerId = owner, PassbookId = passbook, IBMeisaiId = Guid.NewGuid(), AddNo = i + 1,
                    DealingType = rows[i][2] == "普通預金" ? 2 : 1, DealingRemarks = rows[i][0], TorihikiDate = 20240410 + i,
                    DRKnjKmkName = rows[i][1], CRKnjKmkName = rows[i][2], DRKin = long.Parse(rows[i][3]), CRKin = long.Parse(rows[i][3]),
                };
            }

            string err;
            var ml = new MLCLAccess();
            Console.WriteLine("Init: " + ml.Init("EXAMPLE", MLCLLogLv.Lv1, out err) + " " + err);
            Console.WriteLine("SendResults: " + ml.SendResults(ref data, passbooks, passbooks.Length, swks, swks.Length, out err) + " " + err);
            // SendResults returns at once and uploads in the background; Term would abort an upload
            // still running, so the host keeps the component a moment.
            Thread.Sleep(2000);
            ml.Term();

            ml = new MLCLAccess();
            ml.Init("EXAMPLE", MLCLLogLv.Lv1, out err);
            var requests = new[]
            {
                new MLCLPresumeRequest { SeqNum = 1, DealingType = 2, DealingRemarks = "DENKI" },
                new MLCLPresumeRequest { SeqNum = 2, DealingType = 1, DealingRemarks = "URIAGE" },
                new MLCLPresumeRequest { SeqNum = 3, DealingType = 2, DealingRemarks = "UNKNOWN" },
            };
            MLCLPresumeResult[] results = null;
            var rc = MLCLErrCode.NG;
            try
            {
                rc = ml.PresumeRequest(IntPtr.Zero, 3, requests, requests.Length, out results, out err);
                Console.WriteLine("PresumeRequest: " + rc + " " + err);
            }
            catch (TypeLoadException ex)
            {
                // Under Mono the progress dialog, which hosts a WPF progress bar, cannot load, so the
                // call fails before it starts; on Windows the dialog shows and the candidates print.
                Console.WriteLine("PresumeRequest: its progress dialog cannot load here: " + ex.Message);
            }
            foreach (var r in results ?? new MLCLPresumeResult[0])
            {
                Console.WriteLine($"  {r.SeqNum} {r.Priority} {r.KmkName} {new Guid(r.PresumeId)} error={r.PresumeErrorCode}");
            }
            ml.Term();
            return rc == MLCLErrCode.OK ? 0 : 1;
        }
    }
}
