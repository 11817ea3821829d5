/*
 * Gives one set of credentials lazy access to a session from a shared PolynomSessionFactory.
 */
using Welletec.Polynom.Api;
using ISession = Welletec.Polynom.Api.ISession;
using System;

namespace Welletec.Plm.AppServer.Polynom
{
    public class PolynomSessionProvider
    {
        public PolynomCredentials Credentials { get; }

        private readonly PolynomSessionFactory _sessionFactory;
        private ISession _session;
        private bool _isSessionInit;

        public PolynomSessionProvider(PolynomCredentials credentials, PolynomSessionFactory sessionFactory)
        {
            Credentials = credentials;
            _sessionFactory = sessionFactory;
        }

        /// <summary>
        /// Only the first read asks the factory. The flag is set before the call, so a null result
        /// is kept. Every later read then throws the factory's recorded exception for these
        /// credentials, or a fresh fault exception when none is recorded.
        /// </summary>
        public ISession Session
        {
            get
            {
                if (!_isSessionInit)
                {
                    _isSessionInit = true;
                    _session = _sessionFactory.GetOrCreateSession(Credentials);
                }

                if (_session != null)
                {
                    return _session;
                }

                Exception ex = _sessionFactory.FindConnectionException(Credentials);

                ex ??= PolynomConnectionFaultException.Create(null);

                throw ex;
            }
        }
    }
}
