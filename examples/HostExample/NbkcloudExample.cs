// Evnevo.Nbk.Cloud (CloudAccess) as the host program calls it:
//   HostExample nbkcloud <serial> <password> <file to back up> <folder to restore into>
// Evnevo.Nbk.Cloud.dll.config next to the DLL points URL_AnshinDpApi at the Anshin DB API stand-in
// (stubs/AnshinDbStub, port 8040). Authenticate → SendFile → GetFileList → GetFile, without the
// progress windows (ShowProgress false, as SendAnshinDb runs it).
using System;
using System.IO;
using Evnevo.Nbk.Cloud;

namespace HostExample
{
    static class NbkcloudExample
    {
        public static int Run(string[] args)
        {
            if (args.Length < 4)
            {
                Console.Error.WriteLine("usage: HostExample nbkcloud <serial> <password> <file to back up> <folder to restore into>");
                return 2;
            }
            var ca = new CloudAccess { SerialKey = args[0], Password = args[1], ProductInfo = "BK11", ShowProgress = false };
            string ret = ca.Authenticate();
            Console.WriteLine("Authenticate: " + ret);
            if (!ret.StartsWith("001"))
            {
                return 1;
            }

            var stamp = File.GetLastWriteTime(args[2]);
            ca.FromFilePath = Path.GetFullPath(args[2]);
            ca.FileName = Path.GetFileName(args[2]);
            ca.FileDate = stamp.Year * 10000 + stamp.Month * 100 + stamp.Day;
            ca.FileTime = stamp.Hour * 10000 + stamp.Minute * 100 + stamp.Second;
            Console.WriteLine("SendFile: " + ca.SendFile());

            Console.WriteLine("GetFileList: " + ca.GetFileList());
            for (int i = 0; i < ca.GetListCount(); i++)
            {
                var f = ca.GetOneFileData(i);
                Console.WriteLine($"  {f.FileName} {f.FileDate} {f.FileTime:D6} ({f.FilePath})");
            }

            ca.ToFilePath = Path.Combine(args[3], ca.FileName);
            Console.WriteLine("GetFile: " + ca.GetFile() + " -> " + ca.ToFilePath + " (" + new FileInfo(ca.ToFilePath).Length + " bytes)");
            return 0;
        }
    }
}
