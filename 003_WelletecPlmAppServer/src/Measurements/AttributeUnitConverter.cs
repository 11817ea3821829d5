using System.Globalization;

namespace Welletec.Plm.AppServer.Measurements
{
   /// <summary> An attribute value kept in the base unit of its quantity, shown in its unit. </summary>
   internal sealed class AttributeUnitConverter( MeasurementService measurementService )
   {
      /// <summary> The value in the unit (unchanged when it is no number or the unit is unknown), and the unit. </summary>
      public (string Value, Unit Unit) ConvertFromBase( string value, string unitId )
      {
         var unit = measurementService.FindUnit( unitId );
         return unit != null && double.TryParse( value, NumberStyles.Float, CultureInfo.InvariantCulture, out var number )
            ? (unit.Convert( number, ConvertDirection.FromBase ).ToString( CultureInfo.InvariantCulture ), unit)
            : (value, unit);
      }
   }
}
