// Stand-in for AccCabUtil.exe, the maker's Windows tool that Evnevo.DSAM runs next to the host program to
// check an uploaded backup archive: `AccCabUtil /K /B /S"<archive>" /D"<folder>"`. It test-opens the
// archive (a zip here) and reads every entry; the exit code is the one the caller reads:
// 0 good, 2 no archive named, 3 the archive cannot be found, 7 the content is broken.
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace AccCabUtil
{
    static class Program
    {
        static int Main(string[] args)
        {
            var source = args.FirstOrDefault(a => a.StartsWith("/S", StringComparison.OrdinalIgnoreCase));
            if (source == null) { return 2; }
            var path = source.Substring(2).Trim('"');
            if (!File.Exists(path)) { return 3; }
            try
            {
                using (var zip = ZipFile.OpenRead(path))
                {
                    foreach (var entry in zip.Entries)
                    {
                        using (var s = entry.Open()) { s.CopyTo(Stream.Null); }
                    }
                }
                return 0;
            }
            catch (Exception)
            {
                return 7;
            }
        }
    }
}
