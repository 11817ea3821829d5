/*
 * Declares the WCF operations for measures and units. They define measures by a GUID and display
 * text and attach them to attributes and type links with a default flag. They also read units,
 * convert values between units, and set default units at attribute, link and per-type override
 * levels.
 */
using Welletec.Plm.AppServer.Contracts.Core;



using System.ServiceModel;

namespace Welletec.Plm.AppServer.Contracts.ConfigServer
{
    [ServiceContract]
    public interface IMeasuresContract
    {
        /// <summary>
        /// Attribute and link measurements are addressed by names, while EditMeasure and DelMeasure
        /// take the measure's int id.
        /// </summary>
        [OperationContract()]
        object AddAttrMeasurement(string stAttr, string stMeasure, bool biDefault);
        [OperationContract()]
        object AddLinkMeasurement(string stParent, string stChild, string stLink, string stMeasure, bool biDefault);
        [OperationContract()]
        object AddMeasure(string stGUID, string stDisplay);
        [OperationContract()]
        object DelAttrMeasurement(string stAttr, string stMeasure);
        [OperationContract()]
        object DelLinkMeasurement(string stParent, string stChild, string stLink, string stMeasure);
        [OperationContract()]
        object DelMeasure(int inId);
        [OperationContract()]
        object EditMeasure(int inId, string stGUID, string stDisplay);
        [OperationContract()]
        TableResult GetMeasures();

        /// <summary>
        /// These reads take ids, although the matching Add and Del operations take names.
        /// </summary>
        [OperationContract()]
        TableResult GetTypeTypeEntitys(int inIdParent, int inIdChild, string stLinkName);
        [OperationContract()]
        TableResult GetAttrEntitys(int inIdAttr);      
        [OperationContract()]
        TableResult GetFromBO_Nature();
        [OperationContract()]
        TableResult GetFromBO_Unit();
        [OperationContract()]
        TableResult GetUnit(string unitId);
        [OperationContract()]
        TableResult GetUnits();
        [OperationContract()]
        TableResult GetUnitsByDesignation(string designation);
        [OperationContract()]
        TableResult GetMeasureUnits(string measureGuid);
        /// <summary>
        /// Conversion takes two unit ids as strings and returns object rather than double.
        /// </summary>
        [OperationContract]
        object ConvertUnitTo(string unitIdFrom, string unitIdTo, double value);
        /// <summary>
        /// Returns a status value of a type declared under the Polynom commands, not a TableResult.
        /// </summary>
        [OperationContract()]
        Welletec.Plm.AppServer.Common.ConfServerCommands.PolynomCommands.Status CheckPolynomHealth();
        [OperationContract]
        void SetAttrMeasurementDefaultUnit(string attributeName, string measureCode, string defaultUnitCode);
        [OperationContract]
        void SetLinkMeasurementDefaultUnit(string parentTypeName, string childTypeName, string linkName, string measureCode, string defaultUnitCode);
        /// <summary>
        /// The override forms narrow the default unit either to one type and attribute or to one
        /// type-to-type link by int id.
        /// </summary>
        [OperationContract]
        void SetOverrideTypeAndAttributeMeasurementDefaultUnit(string typeName, string attributeName, string measureCode, string defaultUnitCode);
        [OperationContract]
        void SetOverrideTypesLinkAttrMeasurementDefaultUnit(int typeAndTypeId, string attributeName, string measureCode, string defaultUnitCode);
    }
}
