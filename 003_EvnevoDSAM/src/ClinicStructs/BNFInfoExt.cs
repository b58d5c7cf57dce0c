/*
 * Merges BNFInfo rows into one BNF per month and returns them sorted by Nengetsu. Rows with Kubun
 * 1 supply SumHoken and rows with Kubun 2 supply SumFree; rows with any other Kubun are ignored.
 */
using Evnevo.DSAM.ClinicEntities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Evnevo.DSAM.ClinicStructs
{
    internal static class BNFInfoExt
    {
        public static List<BNF> ToBNFList(this BNFInfo[] stBnfList)
        {
            var bnfList = new List<BNF>();
            // A null array yields an empty list rather than an exception.
            if (stBnfList == null)
                return bnfList;

            // Kubun 1 rows seed the list with SumFree at zero. Two such rows for the same month
            // produce two entries.
            bnfList = stBnfList.Where(b => b.Kubun == 1).OrderBy(b => b.Nengetsu).Select(b =>
                new BNF
                {
                    Date = b.Nengetsu,
                    SumHoken = Convert.ToInt64(b.Kingaku),
                    SumFree = 0,
                }).ToList();

            // For example, a Kubun 1 row of 500 and a Kubun 2 row of 80 for one month merge into
            // {month, 500, 80}; a Kubun 2 row alone becomes {month, 0, 80}.
            foreach (var free in stBnfList.Where(b => b.Kubun == 2).OrderBy(b => b.Nengetsu).Select(b =>
                new BNF
                {
                    Date = b.Nengetsu,
                    SumFree = Convert.ToInt64(b.Kingaku)
                }))
            {
                // FirstOrDefault matches the first entry for the month, including one appended
                // earlier by a Kubun 2 row, so a later Kubun 2 row for the same month overwrites
                // SumFree instead of adding to it.
                var hoken = bnfList.FirstOrDefault(b => b.Date == free.Date);
                var index = bnfList.IndexOf(hoken);
                if (index >= 0)
                {
                    hoken.SumFree = free.SumFree;
                    bnfList[index] = hoken;
                }
                else
                {
                    // A month with only self-pay income is appended at the end, out of order.
                    bnfList.Add(free);
                }
            }
            // Re-sorting restores month order after those appends; OrderBy is stable, so
            // same-month entries keep their relative order.
            bnfList = bnfList.OrderBy(b => b.Date).ToList();
            return bnfList;
        }
    }
}
