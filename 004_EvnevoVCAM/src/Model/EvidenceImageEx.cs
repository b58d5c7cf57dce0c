/*
 * Holds one image record together with its list of ShiwakePresume entries. Its extension method
 * converts an array of DownloadImageDataEx from the web API into these objects, element by element
 * in the same order. Dispose only marks the object as disposed; it has nothing to release.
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
    public class EvidenceImageEx : IDisposable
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
        public List<ShiwakePresume> Shiwakes { get; set; }
        public string Memo { get; set; }
        public Int16 PdfJunNo { get; set; }
        public Int16 PdfShoruiCount { get; set; }
        public string PdfSentoEviNo { get; set; }

        public EvidenceImageEx()
        {
        }

        ~EvidenceImageEx()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// After the first call, later Dispose calls and the finalizer return at once.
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

    internal static class EvidenceImageExArrayExtension
    {
        /// <summary>
        /// Produces an array of the same length and order as source; an empty source gives an empty
        /// array. A null element, or a null ShiwakeList, throws partway through the conversion.
        /// </summary>
        public static void ToEvidenceImageExArray(this DownloadImageDataEx[] source, out EvidenceImageEx[] resultAry)
        {
            // Every slot is filled with a new object first so the loop below can assign properties
            // by index.
            resultAry = new EvidenceImageEx[source.Length];
            for (int i = 0; i < source.Length; i++)
            {
                resultAry[i] = new EvidenceImageEx();
            }

            // Pairs each element with its position, so source[2] fills resultAry[2].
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
                // A new list is built so that adding or removing entries in Shiwakes does not
                // change the source record's list; the ShiwakePresume items themselves are shared.
                resultAry[obj.index].Shiwakes = new List<ShiwakePresume>(obj.value.ShiwakeList);
                resultAry[obj.index].Memo = obj.value.Memo;
                resultAry[obj.index].PdfJunNo = obj.value.PdfJunNo;
                resultAry[obj.index].PdfShoruiCount = obj.value.PdfShoruiCount;
                resultAry[obj.index].PdfSentoEviNo = obj.value.PdfSentoEviNo;
            }
        }
    }
}
