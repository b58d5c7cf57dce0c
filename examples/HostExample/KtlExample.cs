// KTLWebAPI.Client as the host program creates and calls it (COM class KTLAccess, here with new):
//   HostExample ktl [password]
// Sets the context (office 1234, user01, 2024), collects a member, the return's header and two account
// details with MAUpdate calls, sends them with UpdateKTLDataInfo and prints GetWktdatalist for the
// member's agri/branch code. Evnevo.KTLWebAPI.Client.config next to the program points the URLs at the
// stand-in (stubs/KtlStub, port 8005).
using System;
using Evnevo.KTLWebAPI.Client;
using Evnevo.KTLWebAPI.Client.KTLStructs;

namespace HostExample
{
    static class KtlExample
    {
        public static int Run(string[] args)
        {
            var ktl = new KTLAccess();
            ktl.SetKikCd(1234);
            ktl.SetUserId("user01");
            ktl.SetPassword(args.Length > 0 ? args[0] : "pass01");
            ktl.SetYear(2024);
            ktl.SetUserCode("U0001");
            ktl.InItAllList();

            string err;
            ktl.MAUpdateMemberInfo(new MemberInfo { AgriCode = 12, BranchCode = 3, memberCode = 501, memberName = "Taro Yamada", address1 = "1-2-3 Chiyoda" }, out err);
            ktl.MAUpdateShinkokuInfo(new ShinkokuInfo { hasNogyo = 1, Name = "Taro Yamada" }, out err);
            var kamoku = new[] { new KamokuDetailInfo { code = 101, Name = "Cash", kishu = 120000m, kimatsu = 98000m }, new KamokuDetailInfo { code = 102, Name = "Deposits", kishu = 500000m, kimatsu = 640000m } };
            ktl.MAUpdateKamokuDetailListInfo(kamoku, kamoku.Length, out err, 1, 0);

            int rc = ktl.UpdateKTLDataInfo(out err);
            Console.WriteLine($"UpdateKTLDataInfo: {rc} {err}");
            if (rc != 0)
            {
                return 1;
            }

            rc = ktl.GetWktdatalist(2024, 12, 3, out WKTDataList[] list, out err);
            Console.WriteLine($"GetWktdatalist: {rc} {err}");
            foreach (var d in list)
            {
                Console.WriteLine($"  member {d.Code} updated {d.UpdateDate} {d.UpdateTime:D6}");
            }
            return rc == 0 ? 0 : 1;
        }
    }
}
