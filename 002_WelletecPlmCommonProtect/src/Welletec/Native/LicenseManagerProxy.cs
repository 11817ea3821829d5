/*
 * Wraps the Welletec.LicensePool type from the dynamically loaded native assembly through
 * reflection. The constructor looks up Login, Logout and GetStatus and creates one pool instance
 * for the feature ID. Login stores the session ID, which Logout and GetStatus then pass back.
 */
using System;
using System.Reflection;

namespace Welletec.Plm.Common.Protect.Welletec.Native
{
    internal class LicenseManagerProxy
    {
        private readonly uint _featureId;

        private readonly object _instance;

        private readonly MethodInfo _loginMethod;

        private readonly MethodInfo _logoutMethod;

        private readonly MethodInfo _getStatusMethod;

        private string _sessionId;

        internal LicenseManagerProxy(int featureId)
        {
            var type = WelletecNativeLibrary.Assembly.GetType("Welletec.LicensePool");
            _loginMethod = type.GetMethod("Login");
            _logoutMethod = type.GetMethod("Logout");
            _getStatusMethod = type.GetMethod("GetStatus");

            _featureId = (uint)featureId;
            // The pool is built from an empty string and the feature ID converted to uint. A
            // negative featureId wraps to a large unsigned value.
            _instance = Activator.CreateInstance(type, new object[] { string.Empty, _featureId });
        }

        internal void Login()
        {
            try
            {
                // Logout and GetStatus use this ID, so Login must succeed first.
                _sessionId = (string)_loginMethod.Invoke(_instance, new object[] { });
            }
            catch (TargetInvocationException ex) { throw ex.InnerException; }
        }

        internal void Logout()
        {
            try
            {
                _logoutMethod.Invoke(_instance, new object[] { _sessionId });
            }
            catch (TargetInvocationException ex) { throw ex.InnerException; }
        }

        internal uint GetStatus()
        {
            try
            {
                // The boxed result is unboxed as uint. MultipleLicenseProvider treats 0 as a valid
                // licence.
                return (uint)_getStatusMethod.Invoke(_instance, new object[] { _sessionId });
            }
            catch (TargetInvocationException ex) { throw ex.InnerException; }
        }
    }
}
