/*
 * Represents one entry returned by GetKnyList: internal code, code, name and TantoFlg. Its
 * extension methods convert an array of GetKnyListData into KCKomonsaki objects, and an array of
 * KCKomonsaki into KCKomonsakiProperty objects. Both conversions keep length and order. Dispose
 * only sets a flag.
 */
using System;
using System.Linq;
using Evnevo.VCAM.ComDef;
using Evnevo.VCAM.Web.Result;

namespace Evnevo.VCAM.Model
{
    internal class KCKomonsaki : IDisposable
    {
        private bool _disposed = false;

        public Int64 InternalCode { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public Int32 TantoFlg { get; set; }

        public KCKomonsaki()
        {
        }

        ~KCKomonsaki()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Once the flag is set, further Dispose calls and the finalizer return immediately.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (this._disposed)
            {
                return;
            }

            this._disposed = true;
        }

        /// <summary>
        /// Writes the four values into the property passed by reference, so the caller's variable
        /// or array slot is updated directly; it must not be null.
        /// </summary>
        public void ToKCKomonsakiProperty(ref KCKomonsakiProperty property)
        {
            property.InternalCode = this.InternalCode;
            property.Code = this.Code;
            property.Name = this.Name;
            property.TantoFlg = this.TantoFlg;
        }
    }

    internal static class KCKomonsakiArrayExtension
    {
        /// <summary>
        /// Creates one KCKomonsakiProperty per source element and fills it through
        /// ToKCKomonsakiProperty. Index i of the output always corresponds to index i of source.
        /// </summary>
        public static void ToKCKomonsakiProperties(this KCKomonsaki[] source, out KCKomonsakiProperty[] properties)
        {
            properties = new KCKomonsakiProperty[source.Length];
            for (int i = 0; i < source.Length; i++)
            {
                properties[i] = new KCKomonsakiProperty();
            }

            var zipedObj = source.Select((value, index) => new { value, index });
            foreach (var obj in zipedObj)
            {
                obj.value.ToKCKomonsakiProperty(ref properties[obj.index]);
            }
        }

        /// <summary>
        /// Renames the API fields while copying: UniKCd becomes InternalCode, KnyCd becomes Code
        /// and KnyName becomes Name. Length and order are kept, and an empty source gives an empty
        /// array.
        /// </summary>
        public static void ToKCKomonsakiArray(this GetKnyListData[] source, out KCKomonsaki[] resultAry)
        {
            resultAry = new KCKomonsaki[source.Length];
            for (int i = 0; i < source.Length; i++)
            {
                resultAry[i] = new KCKomonsaki();
            }

            var zipedObj = source.Select((value, index) => new { value, index });
            foreach (var obj in zipedObj)
            {
                resultAry[obj.index].InternalCode = obj.value.UniKCd;
                resultAry[obj.index].Code = obj.value.KnyCd;
                resultAry[obj.index].Name = obj.value.KnyName;
                resultAry[obj.index].TantoFlg = obj.value.TantoFlg;
            }
        }
    }
}
