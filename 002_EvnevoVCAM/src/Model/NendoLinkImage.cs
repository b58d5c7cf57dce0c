/*
 * Pairs a NendoId with an image Uuid and converts an array of NendoLinkImageData into
 * NendoLinkImage objects by copying both fields index by index. Dispose only sets a flag.
 */
using Evnevo.VCAM.Web.Result;
using System.Linq;

namespace Evnevo.VCAM.Model
{
    public class NendoLinkImage :System.IDisposable
    {
        //IDisposabkeを実装していてIDisposeメソッドが実装されているクラスはusingのClass Initializerで
        //Disposeが保証されているのでusingで使う事
        #region template IDisposable method

        private bool _disposed = false;

        ~NendoLinkImage()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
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

        public string NendoId { get; set; }
        public string Uuid { get; set; }
    }


    internal static class NendoLinkImageArrayExtension
    {
        /// <summary>
        /// The result has the same length and order as source, so source[1] fills resultAry[1]. An
        /// empty source gives an empty array, and a null source throws NullReferenceException at
        /// source.Length.
        /// </summary>
        public static void ToNendoLinkImageArray(this NendoLinkImageData[] source
                            , out NendoLinkImage[] resultAry)
        {
            resultAry = new NendoLinkImage[source.Length];

            for (int i = 0; i < source.Length; i++)
            {
                resultAry[i] = new NendoLinkImage();
            }

            foreach (var info in source.Select((value, index) => new { value, index }))
            {
                resultAry[info.index].NendoId = info.value.NendoId;
                resultAry[info.index].Uuid = info.value.Uuid;
            }
        }
    }
}
