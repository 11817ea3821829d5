/*
 * Keeps one licence session for a feature ID and tracks whether it is known to be valid through
 * _status. EnsureLocked either re-checks an existing session or logs in again, depending on that
 * status. Any failure leaves _status not OK, so the next EnsureLocked starts a fresh login.
 */
using Welletec.Plm.Common.Protect.Welletec.Native;
using System;

namespace Welletec.Plm.Common.Protect
{
    public class MultipleLicenseProvider : IDisposable
    {
        private const uint UNCHECKED_STATUS = 0xFFFFFFFE;
        private const uint OK_STATUS = 0;

        private readonly int _featureId;
        private LicenseManagerProxy _licenseManager;
        private uint _status = UNCHECKED_STATUS;

        public MultipleLicenseProvider(int featureId)
        {
            _featureId = featureId;
        }

        public void EnsureLocked()
        {
            // A session counts as live only after a successful Lock or status check. In every
            // other state a new login is made.
            if (_status == OK_STATUS) UpdateAndCheckStatus();
            else Lock();
        }

        public void Lock()
        {
            // Any earlier session is logged out first, so only one LicenseManagerProxy is held at
            // a time. If Login throws, _status stays unchecked, as Unlock set it.
            Unlock();
            _licenseManager = new LicenseManagerProxy(_featureId);
            _licenseManager.Login();
            _status = OK_STATUS;
        }

        public void Unlock()
        {
            // Logout is attempted only for a session believed valid, and its errors are swallowed
            // so that release and Dispose still complete.
            if (_status == OK_STATUS)
            {
                try
                {
                    _licenseManager?.Logout();
                }
                catch
                {
                    // ignored
                }
            }

            _status = UNCHECKED_STATUS;
            _licenseManager = null;
        }

        public void Dispose()
        {
            Unlock();
        }

        private void UpdateAndCheckStatus()
        {
            try
            {
                _status = _licenseManager.GetStatus();
            }
            catch
            {
                // Resetting the status makes the next EnsureLocked log in again rather than query
                // this session.
                _status = UNCHECKED_STATUS;
                throw;
            }

            if (_status != OK_STATUS)
            {
                // The non-OK code stays in _status, so the next EnsureLocked calls Lock instead of
                // querying again.
                throw WelletecNativeLibrary.CreateLicenseException(_status);
            }
        }
    }
}
