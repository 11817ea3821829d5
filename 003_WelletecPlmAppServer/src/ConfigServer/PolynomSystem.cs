using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.Core;
using Welletec.Plm.AppServer.Polynom;
using Welletec.Plm.AppServer.Service;

namespace Welletec.Plm.AppServer.ConfigServer;

/// <summary>
/// The MDM server of the client session's database, as CustomPolynomServerOptions configures it.
/// </summary>
internal class PolynomSystem : ServiceComponentBase, IPolynomContract
{
   private readonly PolynomInfo _polynomInfo;

   public PolynomSystem(DbSessionProvider dbSessionProvider, PolynomInfo polynomInfo)
      : base(dbSessionProvider)
   {
      _polynomInfo = polynomInfo;
   }

   /// <summary>
   /// The configured connection string of the session's database; empty when none is configured.
   /// </summary>
   public string GetPolynomConnectionString() =>
      _polynomInfo.GetCredentials(ClientSession?.Database?.DatabaseName)?.ConnectionString ?? string.Empty;
}
