/*
 * Copies an MRInfo month record into an MAMonth, carrying the date, the lock and the import number
 * for both the normal and the batch import. Each serial-number array becomes a list of
 * DenSerNoList entries with zero values dropped.
 */
using Evnevo.DSAM.ClinicEntities;
using Evnevo.DSAM.Constants;
using System.Collections.Generic;
using System.Linq;

namespace Evnevo.DSAM.ClinicStructs
{
    /// <summary>
    /// Hides this extension class from COM callers.
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisible(false)]
    internal static class MRInfoExt
    {
        public static MAMonth ToMAMonth(this MRInfo info)
        {
            var result = new MAMonth
            {
                Date = info.Nengappi,
                Lock = info.MeisaiLock,
                IAccDataNo = info.TorikomiIAccDataNo,
                BatchLock = info.BatchMeisaiLock,
                BatchIAccDataNo = info.BatchTorikomiIAccDataNo
            };
            // A null array leaves DenSerNoList unassigned; a non-null array always yields a list,
            // which is empty if every value is zero.
            if (info.TorikomiDenSerNo != null)
            {
                result.DenSerNoList = new List<DenSerNoList>();
                // Zero entries are filtered out, so only nonzero serial numbers reach the list, in
                // their array order.
                foreach (var denSerNo in info.TorikomiDenSerNo.Where(a => a != 0))
                    result.DenSerNoList.Add(new DenSerNoList { DenSerNo = denSerNo });
            }
            // The batch array follows the same null and zero rules as the normal array,
            // independently of it.
            if (info.BatchTorikomiDenSerNo != null)
            {
                result.BatchDenSerNoList = new List<DenSerNoList>();
                foreach (var denSerNo in info.BatchTorikomiDenSerNo.Where(a => a != 0))
                    result.BatchDenSerNoList.Add(new DenSerNoList { DenSerNo = denSerNo });
            }
            return result;
        }
    }
}
