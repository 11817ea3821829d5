/*
 * Serves measurement configuration through IMeasuresContract. Reads of measures, units and
 * conversions go to the injected measurement service, and the results are shaped into row objects
 * and passed to MethodResultSerializer. Writes go straight to DbLoodsmanSession wrappers using the
 * db handle. Two readers load rows from the database and then fill in default-unit details for
 * each row from the measurement service. The class keeps no state beyond its two injected
 * collaborators.
 */
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.Measurements;
using Welletec.Plm.AppServer.Polynom;
using Welletec.Plm.AppServer.Service;
using Welletec.Plm.Common.Protect;
using Welletec.Plm.DbAccess;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Core;
using Welletec.Plm.AppServer.Common;
using Microsoft.AspNetCore.Http;

namespace Welletec.Plm.AppServer.ConfigServer
{
    internal class MeasureSystem : ServiceComponentBase, IMeasuresContract
    {
        /// <summary>
        /// Backs every read method except GetMeasures and CheckPolynomHealth, so the constructor
        /// rejects a null instance at once.
        /// </summary>
        private readonly MeasurementService _measurementService;

        /// <summary>
        /// Only CheckPolynomHealth uses this, and it is stored without a null check.
        /// </summary>
        private readonly PolynomInfo _polynomInfo;

        public MeasureSystem(DbSessionProvider dbSessionProvider, MeasurementService measurementServer, PolynomInfo polynomInfo,  IHttpContextAccessor httpContextAccessor)
            : base(dbSessionProvider, httpContextAccessor)
        {
            _measurementService = measurementServer ?? throw new ArgumentNullException(nameof(measurementServer));
            _polynomInfo = polynomInfo;
        }

        /// <summary>
        /// Convert.ToInt32 turns the flag into 1 for true and 0 for false. The constant return
        /// value of 1, shared by all seven add, delete and edit methods, reports nothing beyond the
        /// call having returned.
        /// </summary>
        public object AddAttrMeasurement(string stAttr, string stMeasure, bool biDefault)
        {
            DbLoodsmanSession.CED_AddAttrMeasurement(db, stAttr, stMeasure, Convert.ToInt32(biDefault));
            return 1;
        }

        public object AddLinkMeasurement(string stParent, string stChild, string stLink, string stMeasure, bool biDefault)
        {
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

        /// <summary>
        /// Deletion addresses a measure by its integer id, while AddMeasure identifies it by a GUID
        /// string.
        /// </summary>
        public object DelMeasure(int inId)
        {
            DbLoodsmanSession.CED_DelMeasure(db, inId);
            return 1;
        }

        public object EditMeasure(int inId, string stGUID, string stDisplay)
        {
            // The id is passed last to the wrapper, unlike its first place in this method's
            // signature, so keep this order if either signature changes.
            DbLoodsmanSession.CED_EditMeasure(db, stGUID, stDisplay, inId);
            return 1;
        }

        public TableResult GetFromBO_Nature()
        {
            // Each measure becomes a flat row whose parent is fixed at -1, with its id exposed as
            // _GUID, sorted by display name.
            return MethodResultSerializer.SerializeList(
                _measurementService.GetMeasures().Select(x => new { _GUID = x.Id, _DISPLAY = x.Name, _ID_PARENT = -1 }).OrderBy(x => x._DISPLAY));
        }

        public TableResult GetFromBO_Unit()
        {
            // Units of all measures are flattened into one list, grouped by measure id and ordered
            // by designation within each group. For example, units of measure "A" come before
            // those of measure "B".
            return MethodResultSerializer.SerializeList(_measurementService.GetMeasures().
                SelectMany(x => x.Units).Select(x => new { _GUID = x.Id, _DISPLAY = x.Name, _ID_PARENT = -1, _DESIGNATION = x.Designation, _ID_MEASURE = x.MeasureId }).
                OrderBy(x => x._ID_MEASURE).ThenBy(x => x._DESIGNATION));
        }

        public TableResult GetUnit(string unitId)
        {
            // An unknown id yields an empty list, not an error, so callers see zero rows; a found
            // unit is serialized as a single row.
            var unit = _measurementService.FindUnit(unitId);

            if (unit == null)
            {
                return MethodResultSerializer.SerializeList(new List<UnitResponseModel>()); 
            }

            var methodResult = MethodResultSerializer.SerializeSingle(new UnitResponseModel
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

            return methodResult;
        }

        public TableResult GetUnits()
        {
            // Every unit is projected with all eight fields, in the order the service returns
            // them.
            var methodResult = MethodResultSerializer.SerializeList(_measurementService.GetUnits().Select(unit => new UnitResponseModel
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
            
            return methodResult;
        }

        public TableResult GetMeasureUnits(string measureGuid)
        {
            // Unlike GetUnit, an unknown measure is reported through Error.ThrowInvalidArgument
            // with the parameter name, instead of an empty result.
            var measure = _measurementService.FindMeasure(measureGuid);
            if (measure is null)
            { 
                Error.ThrowInvalidArgument(nameof(measureGuid)); 
            }
            
            // Only four fields are filled, so _OKEI and _MEASURE_NAME stay null and
            // _FROM_BASIC_FACTOR stays 0. A descending sort on the bool puts the basic unit first,
            // then the rest by name. For example, basic "metre" with "millimetre" and "centimetre"
            // comes out as metre, centimetre, millimetre.
            var units = measure.Units.Select(unit=> new UnitResponseModel
            {
                _ID = unit.Id,
                _NAME = unit.Name,
                _DESIGNATION = unit.Designation,
                _IS_BASIC = unit.IsBasic
            }).OrderByDescending(unit => unit._IS_BASIC).ThenBy(unit => unit._NAME);
            
            var methodResult = MethodResultSerializer.SerializeList(units);
            
            return methodResult;
        }

        public TableResult GetUnitsByDesignation(string designation)
        {
            // The designation match is ordinal and case-insensitive, so "KG" matches "kg". Several
            // units may share one designation, which is why a list is returned.
            var methodResult = MethodResultSerializer.SerializeList(_measurementService.GetUnits().Where(unit => unit.Designation.Equals(designation, StringComparison.OrdinalIgnoreCase)).Select(unit => new UnitResponseModel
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

            return methodResult;
        }

        public object ConvertUnitTo(string unitIdFrom, string unitIdTo, double value)
        {
            // The conversion is done entirely by the measurement service, and its result is
            // returned boxed as object.
            return _measurementService.ConvertTo(unitIdFrom, unitIdTo, value);
        }

        public TableResult GetTypeTypeEntitys(int inIdParent, int inIdChild, string stLinkName)
        {
            // The returned table must already have a _DEFAULT_UNIT_CODE column, because
            // Field<string> throws for a missing column. AddRange throws if any of the three new
            // column names already exists.
            DataTable dtb = DbLoodsmanSession.CVI_GetTypeTypeEntitys<DataTable>(db, inIdParent, inIdChild, stLinkName, Welletec.Plm.DbAccess.Result.Table);
            // The stored default unit code is resolved into its name, designation and basic flag.
            // Rows whose code is null or unknown keep DBNull in the added columns.
            dtb.Columns.AddRange(new[]
            {
                new DataColumn("_DEFAULT_UNIT_NAME", typeof(string)),
                new DataColumn("_DEFAULT_UNIT_DESIGNATION", typeof(string)),
                new DataColumn("_DEFAULT_UNIT_IS_BASIC", typeof(bool)){ AllowDBNull = true}
            });

            foreach (DataRow dr in dtb.Rows)
            {
                var unitId = dr.Field<string>("_DEFAULT_UNIT_CODE");
                // FindUnit runs once per row, so large tables cost one lookup per row.
                var unit = _measurementService.FindUnit(unitId);

                if (unit is not null)
                {
                    dr["_DEFAULT_UNIT_NAME"] = unit.Name;
                    dr["_DEFAULT_UNIT_DESIGNATION"] = unit.Designation;
                    dr["_DEFAULT_UNIT_IS_BASIC"] = unit.IsBasic;
                }
            }

            // SerializeTable is used because the data is already a DataTable, not a sequence of
            // objects.
            return MethodResultSerializer.SerializeTable(dtb);
        }

        public TableResult GetAttrEntitys(int inIdAttr)
        {
            // This uses the same default-unit enrichment as GetTypeTypeEntitys, applied to the
            // entities of one attribute id.
            DataTable dtb = DbLoodsmanSession.CVI_GetAttrEntitys<DataTable>(db, inIdAttr, Welletec.Plm.DbAccess.Result.Table);

            dtb.Columns.AddRange(new[]
            {
                new DataColumn("_DEFAULT_UNIT_NAME", typeof(string)),
                new DataColumn("_DEFAULT_UNIT_DESIGNATION", typeof(string)),
                new DataColumn("_DEFAULT_UNIT_IS_BASIC", typeof(bool)){ AllowDBNull = true}
            });

            foreach (DataRow dr in dtb.Rows)
            {
                var unitId = dr.Field<string>("_DEFAULT_UNIT_CODE");
                var unit = _measurementService.FindUnit(unitId);

                if (unit is not null)
                {
                    dr["_DEFAULT_UNIT_NAME"] = unit.Name;
                    dr["_DEFAULT_UNIT_DESIGNATION"] = unit.Designation;
                    dr["_DEFAULT_UNIT_IS_BASIC"] = unit.IsBasic;
                }
            }

            return MethodResultSerializer.SerializeTable(dtb);
        }

        public TableResult GetMeasures()
        {
            // Unlike GetFromBO_Nature, measures are read from the database, and MethodResult is
            // passed in so the wrapper builds the TableResult itself.
            return DbLoodsmanSession.CVI_GetMeasures<TableResult>(db, MethodResult);
        }

        public ConfServerCommands.PolynomCommands.Status CheckPolynomHealth()
        {
            return _polynomInfo.CheckPolynomHealth();
        }

        /// <summary>
        /// Each of the four setters stores a default unit at a different level: attribute, link,
        /// type-to-type link attribute override, or type and attribute override. Each passes its
        /// codes through unchanged and returns nothing.
        /// </summary>
        public void SetAttrMeasurementDefaultUnit(string attributeName, string measureCode, string defaultUnitCode)
        {
            DbLoodsmanSession.CED_SetAttrMeasurementDefaultUnit(db, attributeName, measureCode, defaultUnitCode);
        }

        public void SetLinkMeasurementDefaultUnit(string parentTypeName, string childTypeName, string linkName, string measureCode, string defaultUnitCode)
        {
            DbLoodsmanSession.CED_SetLinkMeasurementDefaultUnit(db, parentTypeName, childTypeName, linkName, measureCode, defaultUnitCode);
        }

        public void SetOverrideTypesLinkAttrMeasurementDefaultUnit(int typeAndTypeId, string attributeName, string measureCode, string defaultUnitCode)
        {
            DbLoodsmanSession.CED_SetOverrideTypesLinkAttrMeasurementDefaultUnit(db, typeAndTypeId, attributeName, measureCode, defaultUnitCode);
        }

        public void SetOverrideTypeAndAttributeMeasurementDefaultUnit(string typeName, string attributeName, string measureCode, string defaultUnitCode)
        {
            DbLoodsmanSession.CED_SetOverrideTypeAndAttributeMeasurementDefaultUnit(db, typeName, attributeName, measureCode, defaultUnitCode);
        }

        /// <summary>
        /// This row shape is shared by the four unit readers, and its init-only properties fix each
        /// row once it is built.
        /// </summary>
        private class UnitResponseModel 
        {
            public string _ID { get; init; }
            public string _NAME { get; init; }
            public string _DESIGNATION { get;init; }
            public string _OKEI { get;init; }
            public string _MEASURE_NAME { get;init; }
            public string _MEASURE_ID { get;init; }
            public bool _IS_BASIC { get;init; }
            public double _FROM_BASIC_FACTOR { get;init; }
        }
    }
}
