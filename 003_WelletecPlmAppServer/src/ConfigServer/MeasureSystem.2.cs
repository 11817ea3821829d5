/*
 * Serves the measurement-system contract from two sources. Measure, attribute-measurement and
 * link-measurement edits, plus three table reads, go to database procedures through the inherited
 * db session, and the edits return the constant 1. Measure and unit lookups, including unit
 * conversion, come from the injected MeasurementService instead. MethodResultSerializer shapes
 * those results into TableResult rows, using anonymous objects or the private UnitResponseModel. A
 * separate health check is delegated to the injected _polynomInfo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.Core;
using Welletec.Plm.AppServer.Measurements;
using Welletec.Plm.AppServer.Polynom;
using Welletec.Plm.AppServer.Service;
using Welletec.Plm.DbAccess;
using PolynomApi;

namespace Welletec.Plm.AppServer.ConfigServer
{
    /// <summary>
    /// Реализация LLWS комплекса "Системы измерений"
    /// </summary>
    [Component(typeof(IMeasuresContract))]
    class MeasureSystem : ServiceComponentBase, IMeasuresContract
    {
        /// <summary>
        /// The GetFromBO, GetUnit, GetUnits, GetUnitsByDesignation and ConvertUnitTo methods read
        /// from this service rather than calling database procedures.
        /// </summary>
        private readonly MeasurementService _measurementService;
        private readonly PolynomInfo _polynomInfo;

        public MeasureSystem(DbSessionProvider dbSessionProvider, MeasurementService measurementServer, PolynomInfo polynomInfo) : base(dbSessionProvider)
        {
            // A missing measurement service fails construction with ArgumentNullException; the
            // other dependency is stored as given.
            _measurementService = measurementServer ?? throw new ArgumentNullException("measurementServer");
            _polynomInfo = polynomInfo;
        }

        public object AddAttrMeasurement(string stAttr, string stMeasure, bool biDefault)
        {
            // Convert.ToInt32 turns the default flag into 1 for true and 0 for false.
            DbLoodsmanSession.CED_AddAttrMeasurement(db, stAttr, stMeasure, Convert.ToInt32(biDefault));
            return 1;
        }

        public object AddLinkMeasurement(string stParent, string stChild, string stLink, string stMeasure, bool biDefault)
        {
            // A link measurement is keyed by parent, child and link names plus the measure name,
            // with the same 0/1 default flag.
            DbLoodsmanSession.CED_AddLinkMeasurement(db, stParent, stChild, stLink, stMeasure, Convert.ToInt32(biDefault));
            return 1;
        }

        public object AddMeasure(string stGUID, string stDisplay)
        {
            DbLoodsmanSession.CED_AddMeasure(db, stGUID, stDisplay);
            return 1;
        }

        public object DelAttrMeasurement(string stAttr, string stMeasure)
        {
            DbLoodsmanSession.CED_DelAttrMeasurement(db, stAttr, stMeasure);
            return 1;
        }

        public object DelLinkMeasurement(string stParent, string stChild, string stLink, string stMeasure)
        {
            DbLoodsmanSession.CED_DelLinkMeasurement(db, stParent, stChild, stLink, stMeasure);
            return 1;
        }

        public object DelMeasure(int inId)
        {
            DbLoodsmanSession.CED_DelMeasure(db, inId);
            return 1;
        }

        public object EditMeasure(int inId, string stGUID, string stDisplay)
        {
            // The procedure takes GUID and display first and the id last, the reverse of this
            // method's order.
            DbLoodsmanSession.CED_EditMeasure(db, stGUID, stDisplay, inId);
            return 1;
        }

        public TableResult GetFromBO_Nature()
        {
            // Each measure becomes one row, with _GUID from its id, _DISPLAY from its name and a
            // fixed UID of -1, and rows are sorted by name.
            return MethodResultSerializer.SerializeList(_measurementService.GetMeasures()
                .Select(x => new
                {
                    _GUID = x.Id,
                    _DISPLAY = x.Name,
                    UID = -1,
                })
                .OrderBy(x => x._DISPLAY));
        }

        public TableResult GetFromBO_Unit()
        {
            // Units of all measures are flattened. _GUID holds the unit id, _DISPLAY its name and
            // _DESIGNATION its designation, the columns clients read. Rows are ordered by measure id,
            // then by designation.
            return MethodResultSerializer.SerializeList(_measurementService.GetMeasures().SelectMany(x => x.Units)
                                                    .Select(x => new
                                                    {
                                                        _GUID = x.Id,
                                                        _DISPLAY = x.Name,
                                                        _UID = -1,
                                                        _DESIGNATION = x.Designation,
                                                        _ID_MEASURE = x.MeasureId
                                                    }).OrderBy(x => x._ID_MEASURE).ThenBy(x => x._DESIGNATION));
        }

        public TableResult GetUnit(string unitId)
        {
            // An unknown unit id yields an empty list result rather than null or an exception, so
            // callers get a table with no rows.
            var unit = _measurementService.FindUnit(unitId);
            if (unit == null)
            {
                return MethodResultSerializer.SerializeList(new List<UnitResponseModel>());
            }
            // A found unit is serialized as a single item carrying all eight UnitResponseModel
            // fields.
            var convert = MethodResultSerializer.SerializeSingle(new UnitResponseModel()
            {
                _ID = unit.Id,
                _NAME = unit.Name,
                _DESIGNATION = unit.Designation,
                _OKEI = unit.CodeOkei,
                _MEASURE_NAME = unit.MeasureName,
                _MEASURE_ID = unit.MeasureId,
                _IS_BASIC = unit.IsBasic,
                _FROM_BASIC_FACTOR = unit.FromBasicFactor
            });
            return convert;
        }

        public TableResult GetUnits()
        {
            // Lists the units in the order the service returns them, with no filtering or sorting.
            var convert = MethodResultSerializer.SerializeList(items: _measurementService
                    .GetUnits()
                    .Select(unit => new UnitResponseModel()
                    {
                        _ID = unit.Id,
                        _NAME = unit.Name,
                        _DESIGNATION = unit.Designation,
                        _OKEI = unit.CodeOkei,
                        _MEASURE_NAME = unit.MeasureName,
                        _MEASURE_ID = unit.MeasureId,
                        _IS_BASIC = unit.IsBasic,
                        _FROM_BASIC_FACTOR = unit.FromBasicFactor
                    })
            );
            return convert;
        }

        public TableResult GetUnitsByDesignation(string designation)
        {
            // The match is ordinal and case-insensitive, so "KG" finds units designated "kg".
            // Several units can share a designation, so the result may hold zero, one or many
            // rows.
            var units = _measurementService.GetUnits().Where(unit => unit.Designation.Equals(designation, StringComparison.OrdinalIgnoreCase));
            var convert = MethodResultSerializer.SerializeList(items: units.Select(unit => new UnitResponseModel()
            {
                _ID = unit.Id,
                _NAME = unit.Name,
                _DESIGNATION = unit.Designation,
                _OKEI = unit.CodeOkei,
                _MEASURE_NAME = unit.MeasureName,
                _MEASURE_ID = unit.MeasureId,
                _IS_BASIC = unit.IsBasic,
                _FROM_BASIC_FACTOR = unit.FromBasicFactor
            }));
            return convert;
        }

        public object ConvertUnitTo(string unitIdFrom, string unitIdTo, double value)
        {
            // The service's double result is returned boxed as object.
            return _measurementService.ConvertTo(unitIdFrom, unitIdTo, value);
        }

        public TableResult GetTypeTypeEntitys(int inIdParent, int inIdChild, string stLinkName)
        {
            // These three reads call non-generic database procedures that take MethodResult
            // directly.
            return DbLoodsmanSession.CVI_GetTypeTypeEntitys(this.db, inIdParent, inIdChild, stLinkName, MethodResult);
        }

        public TableResult GetAttrEntitys(int inIdAttr)
        {
            return DbLoodsmanSession.CVI_GetAttrEntitys(this.db, inIdAttr, MethodResult);
        }

        public TableResult GetMeasures()
        {
            return DbLoodsmanSession.CVI_GetMeasures(this.db, MethodResult);
        }

        /// <summary>
        ///     Проверяет доступность сервиса Polynom
        /// </summary>
        public object CheckPolynomHealth()
        {
            return _polynomInfo.CheckPolynomHealth();
        }

        /// <summary>
        /// Row shape for the three unit lookups. GetUnit, GetUnits and GetUnitsByDesignation each
        /// fill all eight init-only properties with the same mapping from the service's unit. A
        /// property added here must be set in each of those initializers to keep their rows alike.
        /// </summary>
        private class UnitResponseModel
        {
            public string _ID { get; init; }

            public string _NAME { get; init; }

            public string _DESIGNATION { get; init; }

            public string _OKEI { get; init; }

            public string _MEASURE_NAME { get; init; }

            public string _MEASURE_ID { get; init; }

            public bool _IS_BASIC { get; init; }

            public double _FROM_BASIC_FACTOR { get; init; }
        }
    }
}
