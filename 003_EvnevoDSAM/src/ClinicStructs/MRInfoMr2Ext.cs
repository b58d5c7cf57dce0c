/*
 * Copies an MRInfoMr2 month record into an MAMonthMr2, with the same field mapping and
 * zero-filtering as the MRInfo conversion but without any batch fields.
 */
using Evnevo.DSAM.ClinicEntities;
using System.Collections.Generic;
using System.Linq;

namespace Evnevo.DSAM.ClinicStructs
{
    [global::System.Runtime.InteropServices.ComVisible(false)]
    internal static class MRInfoMr2Ext
    {
        public static MAMonthMr2 ToMAMonth(this MRInfoMr2 info)
        {
            var result = new MAMonthMr2
            {
                Date = info.Nengappi,
                Lock = info.MeisaiLock,
                IAccDataNo = info.TorikomiIAccDataNo
            };
            // A null array leaves DenSerNoList unassigned; otherwise a list is always created,
            // even if every value is zero.
            if (info.TorikomiDenSerNo != null)
            {
                result.DenSerNoList = new List<DenSerNoList>();
                // Only nonzero serial numbers are kept, in array order.
                foreach (var denSerNo in info.TorikomiDenSerNo.Where(a => a != 0))
                    result.DenSerNoList.Add(new DenSerNoList { DenSerNo = denSerNo });
            }
            return result;
        }
    }
}
