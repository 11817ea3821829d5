/*
 * Keeps a server's licence for a feature ID checked in the background through
 * MultipleLicenseProvider. Acquire starts a one-shot timer. Each check stops the timer, calls
 * EnsureLocked, records the outcome, and reschedules itself one minute later. As a result, checks
 * never overlap and are spaced from the end of the previous one. _checkLock serialises checks with
 * Release and Dispose, and _fieldsLock guards the published flag and message.
 */
using System;
using System.Threading;

namespace Welletec.Plm.Common.Protect
{
    public class ServerLicense : IDisposable
    {
        private readonly TimeSpan _checkInterval = TimeSpan.FromMinutes(1);

        private readonly object _checkLock = new object();

        private readonly Timer _checkLicenseTimer;

        private readonly MultipleLicenseProvider _licenseProvider;

        private volatile bool _licenseAcquired;

        private volatile string _status;

        private readonly object _fieldsLock = new object();

        public ServerLicense(int futureId)
        {
            // This Timer constructor leaves the timer stopped until Acquire sets a due time.
            _checkLicenseTimer = new Timer(CheckLicenseStatus);
            _licenseProvider = new MultipleLicenseProvider(futureId);
        }

        public virtual bool IsLicenseAcquired
        {
            get
            {
                lock (_fieldsLock)
                {
                    return _licenseAcquired;
                }
            }
        }

        public virtual string Status
        {
            get
            {
                lock (_fieldsLock)
                {
                    return _status;
                }
            }
        }

        public virtual void Acquire()
        {
            lock (_checkLock)
            {
                // A due time of 0 runs the first check right away. The infinite period makes it
                // one-shot, because CheckLicenseStatus reschedules itself.
                _checkLicenseTimer.Change(0, Timeout.Infinite);
            }
        }

        public virtual void Release()
        {
            lock (_checkLock)
            {
                // The timer is stopped before unlocking and under the same lock as the check, so
                // no check runs during the unlock.
                _checkLicenseTimer.Change(Timeout.Infinite, Timeout.Infinite);
                _licenseProvider.Unlock();
            }
        }

        public virtual void Dispose()
        {
            lock (_checkLock)
            {
                _checkLicenseTimer.Dispose();
                _licenseProvider.Dispose();
            }
        }

        private void CheckLicenseStatus(object state)
        {
            lock (_checkLock)
            {
                // Stops the timer while this check runs, so a slow licence call cannot trigger a
                // second callback.
                _checkLicenseTimer.Change(Timeout.Infinite, Timeout.Infinite);

                try
                {
                    _licenseProvider.EnsureLocked();

                    lock (_fieldsLock)
                    {
                        _licenseAcquired = true;
                        _status = "OK";
                    }
                }
                catch (Exception e)
                {
                    lock (_fieldsLock)
                    {
                        _licenseAcquired = false;
                        _status = e.Message;
                        // The inner exception's message is preferred when present, as it usually
                        // carries the more specific cause.
                        if (e.InnerException != null) _status = e.InnerException.Message;
                    }
                }

                _checkLicenseTimer.Change(_checkInterval, Timeout.InfiniteTimeSpan);
            }
        }
    }
}
