// Stand-in for the MDM client library's session (Welletec.Polynom.Api.ISession), which is not served.
namespace Welletec.Polynom.Api
{
   public interface ISession : IDisposable
   {
      /// <summary> Whether the session still reaches its server. </summary>
      bool IsValid();

      /// <summary> The MDM classifier of units: the kinds of physical quantity, each with its units. </summary>
      IReadOnlyList<Quantity> GetQuantities();

      /// <summary> The catalogue's object (IElement) or group (IPropertyOwnerScope) at the location; null when there is none. </summary>
      object Locate(string location);

      /// <summary> The concept (IConcept) or link definition (ILinkDefinition) of the absolute code; null when there is none. </summary>
      T Get<T>(string absoluteCode) where T : class;

      /// <summary> The definitions of the catalogue's properties. </summary>
      IReadOnlyList<IPropertyDefinition> GetPropertyDefinitions();
   }
}
