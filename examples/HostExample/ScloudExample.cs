// SCloud client as the host program calls it:
//   HostExample scloud <serial>
// Creates SCloudClient (the URL of the SCloudS service comes from HostExample.exe.config,
// applicationSettings of Evnevo.Bk.SCloud.Client) and calls each check, printing its results.
using System;
using Evnevo.Bk.SCloud.Client;

namespace HostExample
{
    static class ScloudExample
    {
        public static int Run(string[] args)
        {
            // Only args[0] is used, and any extra arguments are ignored. Without a serial, the
            // usage line goes to standard error and the exit code is 2.
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: HostExample scloud <serial>");
                return 2;
            }
            string serial = args[0];
            ISCloudClient client = new SCloudClient();
            // Every check below reuses these locals. As out arguments, each call must assign them
            // before it returns, so a printed line never shows values left over from an earlier
            // call.
            int end, server, days, syuKb, errCode;
            string strRet;

            short ret = client.AuthenticateIxnera(serial, out end, out server, out days, out strRet, out errCode);
            Console.WriteLine($"AuthenticateIxnera: {ret} end={end} server={server} daysRemaining={days} errCode={errCode} {strRet}");
            ret = client.AuthenticateEvnevoClub(serial, out end, out server, out days, out strRet, out errCode);
            Console.WriteLine($"AuthenticateEvnevoClub: {ret} end={end} server={server} daysRemaining={days} errCode={errCode} {strRet}");
            ret = client.AuthenticateOnlineEvnevoClub(serial, out end, out server, out days, out strRet, out errCode);
            // Nextserial and NextserialVer are client properties, read while this line is built,
            // right after AuthenticateOnlineEvnevoClub returns.
            Console.WriteLine($"AuthenticateOnlineEvnevoClub: {ret} end={end} server={server} daysRemaining={days} errCode={errCode} next={client.Nextserial} ver={client.NextserialVer} {strRet}");
            ret = client.AuthenticateOnlineEvnevoClub2(serial, out end, out server, out days, out syuKb, out strRet, out errCode);
            Console.WriteLine($"AuthenticateOnlineEvnevoClub2: {ret} end={end} server={server} daysRemaining={days} syuKb={syuKb} errCode={errCode} {strRet}");
            string tdf;
            ret = client.GetOnlineEvnevoClubUserData_TDF(serial, out tdf, out strRet);
            Console.WriteLine($"GetOnlineEvnevoClubUserData_TDF: {ret} todoufuken={tdf} {strRet}");
            // The exit code is 0 once the checks have returned, whatever each ret was; their
            // results appear only in the printed lines.
            return 0;
        }
    }
}
