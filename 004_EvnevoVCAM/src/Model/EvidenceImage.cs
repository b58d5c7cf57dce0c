/*
 * Holds one image record with its EulerForm value and three string lists, EulerNames, EulerDates
 * and EulerPrices. Its extension method converts an array of DownloadImageData from the web API
 * into these objects, element by element in the same order. Dispose only marks the object as
 * disposed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evnevo.VCAM.ComDef;
using Evnevo.VCAM.Extensions;
using Evnevo.VCAM.Web.Client;
using Evnevo.VCAM.Web.Result;

namespace Evnevo.VCAM.Model
{
    public class EvidenceImage : IDisposable
    {
        private bool _disposed = false;
        public Int64 UniKCd { get; set; }
        public string Uuid { get; set; }
        public Int64 GroupNo { get; set; }
        public Int16 RelationNo { get; set; }
        public Int16 JunNo { get; set; }
        public Int16 Kind { get; set; }
        public string EviNo { get; set; }
        public Byte Edited { get; set; }
        public string NendoId { get; set; }
        public string FileName { get; set; }
        public Int16 EulerForm { get; set; }
        public List<string> EulerNames { get; set; }
        public List<string> EulerDates { get; set; }
        public List<string> EulerPrices { get; set; }
        public string Memo { get; set; }
        public Int16 PdfJunNo { get; set; }
        public Int16 PdfShoruiCount { get; set; }
        public string PdfSentoEviNo { get; set; }

        public EvidenceImage()
        {
        }

        ~EvidenceImage()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The flag makes a second Dispose call, or the finalizer after Dispose, a no-op.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (this._disposed)
            {
                return;
            }

            this._disposed = true;
        }
    }

    internal static class EvidenceImageArrayExtension
    {
        /// <summary>
        /// Output has the same length and order as source; an empty source yields an empty array. A
        /// null element, or any of the three Euler lists being null, throws before the conversion
        /// finishes.
        /// </summary>
        public static void ToEvidenceImageArray(this DownloadImageData[] source, out EvidenceImage[] resultAry)
        {
            // All slots are created before the copy loop so it can assign by index.
            resultAry = new EvidenceImage[source.Length];
            for (int i = 0; i < source.Length; i++)
            {
                resultAry[i] = new EvidenceImage();
            }

            // Pairs each element with its index; source[0] fills resultAry[0], source[1] fills
            // resultAry[1], and so on.
            var zipedObj = source.Select((value, index) => new { value, index });
            foreach (var obj in zipedObj)
            {
                resultAry[obj.index].UniKCd = obj.value.UniKCd;
                resultAry[obj.index].Uuid = obj.value.Uuid;
                resultAry[obj.index].GroupNo = obj.value.GroupNo;
                resultAry[obj.index].RelationNo = obj.value.RelationNo;
                resultAry[obj.index].JunNo = obj.value.JunNo;
                resultAry[obj.index].Kind = obj.value.Kind;
                resultAry[obj.index].EviNo = obj.value.EviNo;
                resultAry[obj.index].Edited = obj.value.Edited;
                resultAry[obj.index].NendoId = obj.value.NendoId;
                resultAry[obj.index].FileName = obj.value.FileName;
                resultAry[obj.index].EulerForm = obj.value.EulerForm;
                // Each list is copied into a new List so later edits here leave the downloaded
                // record unchanged; the strings themselves are shared.
                resultAry[obj.index].EulerNames = new List<string>(obj.value.EulerNames);
                resultAry[obj.index].EulerDates = new List<string>(obj.value.EulerDates);
                resultAry[obj.index].EulerPrices = new List<string>(obj.value.EulerPrices);
                resultAry[obj.index].Memo = obj.value.Memo;
                resultAry[obj.index].PdfJunNo = obj.value.PdfJunNo;
                resultAry[obj.index].PdfShoruiCount = obj.value.PdfShoruiCount;
                resultAry[obj.index].PdfSentoEviNo = obj.value.PdfSentoEviNo;
            }
        }
    }
}
