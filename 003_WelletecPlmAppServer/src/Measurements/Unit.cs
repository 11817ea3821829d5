namespace Welletec.Plm.AppServer.Measurements
{
   /// <summary>
   /// A unit of measure of the MDM classifier of units, and the quantity it measures.
   /// </summary>
   internal sealed class Unit
   {
      public string Id { get; init; }

      public string Name { get; init; }

      public string Designation { get; init; }

      public string CodeOkei { get; init; }

      public string MeasureId { get; init; }

      public string MeasureName { get; init; }

      public bool IsBasic { get; init; }

      /// <summary> A value in the base unit times this factor is the value in this unit. </summary>
      public double FromBasicFactor { get; init; }

      /// <summary>
      /// A value in the base unit into this unit (FromBase), or a value in this unit into the base unit (ToBase).
      /// </summary>
      public double Convert(double value, ConvertDirection direction) =>
         direction == ConvertDirection.FromBase ? value * FromBasicFactor : value / FromBasicFactor;
   }
}
