/*
 * Holds the office code, user id, password and JWT token of one account. Values start as 0 and
 * empty strings, and can be changed only through ImportProperty or by a subclass. Dispose only
 * sets a flag.
 */
using System;
using Evnevo.VCAM.ComDef;
using Evnevo.VCAM.Env;

namespace Evnevo.VCAM.Model
{
    internal class KCAccount : IDisposable
    {
        private bool _disposed = false;

        public int KaikeiJimushoCode { get; protected set; }
        public string UserId { get; protected set; }
        public string Password { get; protected set; }
        public string JwtToken { get; protected set; }

        public KCAccount()
        {
            KaikeiJimushoCode = 0;
            UserId = String.Empty;
            Password = String.Empty;
            JwtToken = String.Empty;
        }

        ~KCAccount()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Repeated Dispose calls and the finalizer do nothing after the first call.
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
        /// Overwrites all four values from property at once; property must not be null.
        /// </summary>
        public void ImportProperty(KCAccountProperty property)
        {
            KaikeiJimushoCode = property.KaikeiJimushoCode;
            UserId = property.UserId;
            Password = property.Password;
            JwtToken = property.JwtToken;
        }
    }
}
