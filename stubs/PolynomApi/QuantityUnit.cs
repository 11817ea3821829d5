// Stand-in for a unit of measure of the MDM library's classifier of units, which is not served.
namespace Welletec.Polynom.Api
{
   public sealed class QuantityUnit
   {
      public string Id { get; init; }

      public string Name { get; init; }

      public string Designation { get; init; }

      /// <summary> Its code in the all-Russian classifier of units (OKEI). </summary>
      public string CodeOkei { get; init; }

      /// <summary> The base unit of its quantity. </summary>
      public bool IsBasic { get; init; }

      /// <summary> A value in the base unit times this factor is the value in this unit. </summary>
      public double FromBasicFactor { get; init; }
   }
}
