using System;
using System.Collections.Generic;
using System.Linq;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Polynom;
using Welletec.Plm.AppServer.Service;
using Welletec.Polynom.Api;

namespace Welletec.Plm.AppServer.Measurements
{
   /// <summary>
   /// The measures and units of the MDM classifier of units, read in a session with the MDM server of the
   /// calling client's database, and conversions between units of one measure.
   /// </summary>
   internal class MeasurementService
   {
      private readonly PolynomInfo _polynomInfo;
      private readonly PolynomSessionFactory _sessionFactory;

      public MeasurementService(PolynomInfo polynomInfo, PolynomSessionFactory sessionFactory)
      {
         _polynomInfo = polynomInfo;
         _sessionFactory = sessionFactory;
      }

      public IEnumerable<Measure> GetMeasures()
      {
         var credentials = _polynomInfo.GetCredentials(ServiceOperationContext.Current?.Session?.Database?.DatabaseName);
         return new PolynomSessionProvider(credentials, _sessionFactory).Session.GetQuantities().Select(quantity => new Measure
         {
            Id = quantity.Id,
            Name = quantity.Name,
            Units = quantity.Units.Select(unit => new Unit
            {
               Id = unit.Id,
               Name = unit.Name,
               Designation = unit.Designation,
               CodeOkei = unit.CodeOkei,
               MeasureId = quantity.Id,
               MeasureName = quantity.Name,
               IsBasic = unit.IsBasic,
               FromBasicFactor = unit.FromBasicFactor
            }).ToList()
         }).ToList();
      }

      public IEnumerable<Unit> GetUnits() => GetMeasures().SelectMany(measure => measure.Units);

      /// <summary> Null for an empty or unknown id. </summary>
      public Unit FindUnit(string unitId) =>
         string.IsNullOrEmpty(unitId) ? null : GetUnits().FirstOrDefault(unit => string.Equals(unit.Id, unitId, StringComparison.OrdinalIgnoreCase));

      public Measure FindMeasure(string measureId) =>
         GetMeasures().FirstOrDefault(measure => string.Equals(measure.Id, measureId, StringComparison.OrdinalIgnoreCase));

      /// <summary>
      /// The value in the first unit expressed in the second, through their base unit; both units must measure
      /// the same quantity.
      /// </summary>
      public double ConvertTo(string unitIdFrom, string unitIdTo, double value)
      {
         var from = FindUnit(unitIdFrom);
         if (from is null)
         {
            Error.ThrowInvalidArgument(nameof(unitIdFrom));
         }

         var to = FindUnit(unitIdTo);
         if (to is null || to.MeasureId != from.MeasureId)
         {
            Error.ThrowInvalidArgument(nameof(unitIdTo));
         }

         return to.Convert(from.Convert(value, ConvertDirection.ToBase), ConvertDirection.FromBase);
      }
   }
}
