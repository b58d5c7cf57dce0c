/*
 * Holds one evidence image with its ShiwakePresume entries and copies an array of
 * DownloadImageDataEx into EvidenceImageEx objects. The converter first creates one instance per
 * slot. It then copies each source element's fields into the instance at the same index, with
 * ShiwakeList copied into a new Shiwakes list. Dispose only records a flag and releases nothing.
 */
using Evnevo.VCAM.Web.Result;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Evnevo.VCAM.Model
{
    public class EvidenceImageEx : System.IDisposable
    {
        //IDisposabkeを実装していてIDisposeメソッドが実装されているクラスはusingのClass Initializerで
        //Disposeが保証されているのでusingで使う事
        #region template IDisposable method

        private bool _disposed = false;

        ~EvidenceImageEx()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            // Suppressing finalization stops the finalizer from calling Dispose(false) after an
            // explicit Dispose.
            System.GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (!this._disposed)
            {
                this._disposed = true;
            }
        }
        #endregion template IDisposable method

        public long UniCCd { get; set; }
        public long UniKCd { get; set; }
        public string Uuid { get; set; }
        public long GroupNo { get; set; }
        public short RelationNo { get; set; }
        public short JunNo { get; set; }
        public short Kind { get; set; }
        public string EviNo { get; set; }
        public byte Edited { get; set; }
        public string NendoId { get; set; }
        public string FileName { get; set; }
        public List<ShiwakePresume> Shiwakes { get; set; }
        public string Memo { get; set; }
        public short PdfJunNo { get; set; }
        public short PdfShoruiCount { get; set; }
        public string PdfSentoEviNo { get; set; }
    }

    internal static class EvidenceImageExArrayExtension
    {
        /// <summary>
        /// For source elements a and b, the result is [A, B], with A built from a. An empty source
        /// gives an empty array, and a null source throws NullReferenceException at source.Length.
        /// </summary>
        public static void ToEvidenceImageExArray(this DownloadImageDataEx[] source
                                        , out EvidenceImageEx[] resultAry)
        {
            resultAry = new EvidenceImageEx[source.Length];

            for (int i = 0; i < source.Length; i++)
            {
                resultAry[i] = new EvidenceImageEx();
            }

            foreach (var info in source.Select((value, index) => new { value, index }))
            {
                resultAry[info.index].UniCCd = info.value.UniCCd;
                resultAry[info.index].UniKCd = info.value.UniKCd;
                resultAry[info.index].Uuid = info.value.Uuid;
                resultAry[info.index].GroupNo = info.value.GroupNo;
                resultAry[info.index].RelationNo = info.value.RelationNo;
                resultAry[info.index].JunNo = info.value.JunNo;
                resultAry[info.index].Kind = info.value.Kind;
                resultAry[info.index].EviNo = info.value.EviNo;
                resultAry[info.index].Edited = info.value.Edited;
                resultAry[info.index].NendoId = info.value.NendoId;
                resultAry[info.index].FileName = info.value.FileName;
                // The new list holds the same elements as ShiwakeList, so adding or removing
                // entries on one list does not change the other; a null ShiwakeList throws
                // ArgumentNullException.
                resultAry[info.index].Shiwakes = new List<ShiwakePresume>(info.value.ShiwakeList);
                resultAry[info.index].Memo = info.value.Memo;
                resultAry[info.index].PdfJunNo = info.value.PdfJunNo;
                resultAry[info.index].PdfShoruiCount = info.value.PdfShoruiCount;
                resultAry[info.index].PdfSentoEviNo = info.value.PdfSentoEviNo;
            }
        }
    }
}
