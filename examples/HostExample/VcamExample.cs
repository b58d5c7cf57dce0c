// Evnevo.VCAM (KCAccess) as the host creates and calls it, against the evidence web API that
// Evnevo.VCAM.dll.config names (the stand-in server of stubs/VcamServer, see the README):
//   HostExample vcam <user id> <password> <company code (UniCCd)> <year id (NendoId)> <folder>
// Init -> Authenticate -> DownloadNotattachImageEx pattern 1 (every image not yet attached, saved in
// the folder) -> FeedbackShiwakeList (the suggested journal entries sent back) -> DeAuthenticate.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Evnevo.VCAM.ComDef;
using Evnevo.VCAM.ComInterface;
using Evnevo.VCAM.Model;
using Evnevo.VCAM.Web.Param;

namespace HostExample
{
    static class VcamExample
    {
        public static int Run(string[] args)
        {
            if (args.Length < 5)
            {
                Console.Error.WriteLine("usage: HostExample vcam <user id> <password> <UniCCd> <NendoId> <folder>");
                return 2;
            }
            int uniCCd = int.Parse(args[2]);
            Directory.CreateDirectory(args[4]);
            using (IKCAccess kc = new KCAccess())
            {
                string ex;
                var rc = kc.Init("VCAMEX", false, false, "", 0, "", "", out ex);
                Console.WriteLine($"Init: {rc} {ex}");
                var account = new KCAccountProperty { UserId = args[0], Password = args[1] };
                string token;
                long userUniCd = 0;
                rc = kc.Authenticate(ref account, out token, ref userUniCd, out ex);
                Console.WriteLine($"Authenticate: {rc} user {userUniCd} {ex}");
                if (rc != KCAMErrCode.sSucceeded) return 1;

                EvidenceImageEx[] images;
                rc = kc.DownloadNotattachImageEx(token, uniCCd, 1, args[3], new List<string>(), args[4], 1, out images, out ex);
                Console.WriteLine($"DownloadNotattachImageEx(1): {rc} {ex}");
                foreach (var image in images ?? new EvidenceImageEx[0])
                {
                    var path = Path.Combine(args[4], image.FileName);
                    Console.WriteLine($"  {image.Uuid} {image.FileName} {(File.Exists(path) ? new FileInfo(path).Length : 0)} bytes, {image.Shiwakes.Count} suggested entries");
                }

                var feedback = (images ?? new EvidenceImageEx[0]).SelectMany(i => i.Shiwakes).Select(s => new FBShiwakeWithKaikeiInfo
                {
                    dent_no = s.dent_no, gyo_no = s.gyo_no, dent_date = s.dent_date,
                    dr_kmk_code = s.dr_kmk_code, cr_kmk_code = s.cr_kmk_code,
                    dr_kingaku = s.dr_kingaku, cr_kingaku = s.cr_kingaku,
                    tekiyo = s.tekiyo, predict_id = s.predict_id,
                }).ToList();
                int count;
                rc = kc.FeedbackShiwakeList(token, uniCCd, feedback, out count, out ex);
                Console.WriteLine($"FeedbackShiwakeList: {rc} count {count} {ex}");

                rc = kc.DeAuthenticate(token, out ex);
                Console.WriteLine($"DeAuthenticate: {rc} {ex}");
                kc.Term();
            }
            return 0;
        }
    }
}
