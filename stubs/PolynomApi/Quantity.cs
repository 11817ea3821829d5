// Stand-in for a kind of physical quantity of the MDM library's classifier of units, which is not served.
namespace Welletec.Polynom.Api
{
   public sealed class Quantity
   {
      public string Id { get; init; }

      public string Name { get; init; }

      public IReadOnlyList<QuantityUnit> Units { get; init; } = [];
   }
}
