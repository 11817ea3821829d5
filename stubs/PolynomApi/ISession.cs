// Stand-in for the MDM client library's session (Welletec.Polynom.Api.ISession), which is not served.
namespace Welletec.Polynom.Api
{
   public interface ISession : IDisposable
   {
      /// <summary> Whether the session still reaches its server. </summary>
      bool IsValid();

      /// <summary> The MDM classifier of units: the kinds of physical quantity, each with its units. </summary>
      IReadOnlyList<Quantity> GetQuantities();
   }
}
