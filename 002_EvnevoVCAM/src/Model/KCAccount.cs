/*
 * Holds a user id and password pair that starts as empty strings and is filled from a
 * KCAccountProperty by ImportProperty. The setters are protected, so code outside the class and
 * its subclasses changes the values only through that method.
 */
using System;

namespace Evnevo.VCAM.Model
{
    internal class KCAccount : System.IDisposable
    {
        //IDisposabkeを実装していてIDisposeメソッドが実装されているクラスはusingのClass Initializerで
        //Disposeが保証されているのでusingで使う事
        #region template IDisposable method

        private bool _disposed = false;

        ~KCAccount()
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

        public string UserId { get; protected set; }
        public string Password { get; protected set; }

        public KCAccount()
        {
            UserId = string.Empty;
            Password = string.Empty;
        }

        /// <summary>
        /// Copies both values as given, so null values in property become null here; a null
        /// property throws NullReferenceException.
        /// </summary>
        public void ImportProperty(ComDef.KCAccountProperty property)
        {
            UserId = property.UserId;
            Password = property.Password;

            return;
        }
    }
}
