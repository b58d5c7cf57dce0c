// Evnevo.CSAM (ClCSAccess, ProgId Evnevo.CSAM.4) as the host program calls it:
//   HostExample csam <serial> <password> [product]
// Evnevo.CSAM.config next to the DLL points SoapUrl at the CSAMS stand-in (stubs/CsamsStub, port 8030).
// Authenticate → IsExistUser → storage volumes → GetFileListEx (all products) → the attendance data:
// companies, input users and attendance records added and read back, time-clock records of company 1.
// Like the host it hands its window (here a hidden one) as ParentWnd, the owner of the dialogs.
using System;
using System.Windows.Forms;
using Evnevo.CSAM;

namespace HostExample
{
    static class CsamExample
    {
        public static int Run(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: HostExample csam <serial> <password> [product]");
                return 2;
            }
            var host = new Form();
            var cs = new ClCSAccess { SerialKey = args[0], Password = args[1], ProductInfo = args.Length > 2 ? args[2] : "BKF", ParentWnd = host.Handle.ToInt64() };
            cs.SetProxyInfo("");
            string ret = cs.Authenticate();
            Console.WriteLine("Authenticate: " + ret);
            if (!ret.StartsWith("001"))
            {
                return 1;
            }
            Console.WriteLine("IsExistUser: " + cs.IsExistUser());
            Console.WriteLine($"storage: max {cs.GetStorageMaxVol()} KB, used {cs.GetStorageUseVol()} KB");

            Console.WriteLine("GetFileListEx(all products, by date): " + cs.GetFileListEx(true, 2));
            for (int i = 0; i < cs.GetListCount(); i++)
            {
                var f = cs.GetOneFileData(i);
                Console.WriteLine($"  {f.ProductInfo} type {f.FileType} {f.FileName} {f.Company} {f.FileDate} {f.FileTime:D6}");
            }

            Console.WriteLine("GetCompanyDataList: " + cs.GetCompanyDataList());
            for (int i = 0; i < cs.GetCompanyListCount(); i++)
            {
                var c = cs.GetOneCompanyData(i);
                Console.WriteLine($"  company {c.CompanyID} {c.CompanyName} payYM {c.PayYM} ({c.Biko})");
            }

            // Input users and the attendance of April 2024 for company 1, as the payroll host sends them.
            cs.CompanyID = 1;
            cs.PayYM = 202404;
            foreach (var (id, name) in new[] { (101, "山田　太郎"), (102, "鈴木　一郎") })
            {
                cs.UserType = 0;
                cs.ShainID = id;
                cs.ShainName = name;
                cs.AddInputUserData();
                cs.AddKintaiData("11001", 1, "出勤日数", id == 101 ? 20 : 18);
                cs.AddKintaiData("11002", 1, "欠勤日数", id == 101 ? 0 : 2);
            }
            Console.WriteLine("SynchronizedInputUserData: " + cs.SynchronizedInputUserData());
            Console.WriteLine("AddKintaiAllData: " + cs.AddKintaiAllData());

            Console.WriteLine("CreateKintaiDetailDataList: " + cs.CreateKintaiDetailDataList(1, 202404));
            foreach (var id in new[] { 101, 102 })
            {
                cs.CreateOneKintaiDetailData(id);
                for (int i = 0; i < cs.GetKintaiDetailListCount(); i++)
                {
                    var k = cs.GetOneKintaiDetailData(i);
                    Console.WriteLine($"  shain {id}: {k.KintaiID} {k.KintaiName} {k.KintaiTimeCount}");
                }
            }

            Console.WriteLine("CreateDakokuDataList: " + cs.CreateDakokuDataList(1, 20240401, 20240430));
            foreach (var id in new[] { 101, 102 })
            {
                cs.CreateOneDakokuData(id, 20240401, 20240430);
                for (int i = 0; i < cs.GetDakokuListCount(); i++)
                {
                    var d = cs.GetOneDakokuData(i);
                    Console.WriteLine($"  shain {id}: {d.DakokuYMD} in {d.GoTime} out {d.OutTime} back {d.InTime} leave {d.LeaveTime}");
                }
            }
            return 0;
        }
    }
}
