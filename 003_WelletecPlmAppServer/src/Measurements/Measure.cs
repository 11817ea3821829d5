using System.Collections.Generic;

namespace Welletec.Plm.AppServer.Measurements
{
   /// <summary>
   /// A kind of physical quantity of the MDM classifier of units, with its units.
   /// </summary>
   internal sealed class Measure
   {
      public string Id { get; init; }

      public string Name { get; init; }

      public IReadOnlyList<Unit> Units { get; init; }
   }
}
