/*
 * Row shapes for a version-info query whose result columns differ by mode. Mode23 rows hold access
 * entries, Mode2 and Mode3 rows hold attributes, and Mode7 rows hold attached files. Mode8 rows
 * hold named entries with an access level, finish time and group flag, and Mode9 rows hold only a
 * name. Each property is filled from the column named in its attribute. The V3_ and V4_ classes
 * read the same columns as their plain counterparts but mark text as nullable, type access levels
 * as AccessLevels, and in Mode3 add further columns.
 */
using Welletec.Plm.AppServer.WebApi.Enums;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo.GetInfoAboutVersionOutputDtos
{
    /// <summary>
    /// The four access-level columns and _TYPE are all read as plain ints in this shape.
    /// </summary>
    public class GetInfoAboutVersionMode23OutputDto
    {
        [Column("_ID")]
        public int Id { get; set; }
        [Column("_NAME")]
        public string Name { get; set; }
        [Column("_FULLNAME")]
        public string FullName { get; set; }
        [Column("_ACCESSLEVEL")]
        public int AccessLevel { get; set; }
        [Column("_DEFACCESSLEVEL")]
        public int DefAccessLevel { get; set; }
        [Column("_MAXACCESSLEVEL")]
        public int MaxAccessLevel { get; set; }
        [Column("_APPOINTEDACCESSLEVEL")]
        public int AppointedAccessLevel { get; set; }
        [Column("_TYPE")]
        public int Type { get; set; }
    }

    /// <summary>
    /// Same columns as GetInfoAboutVersionMode23OutputDto, but the four access levels are
    /// AccessLevels values and _TYPE is an ObjectPrivilegesSubjectTypes value, so callers get typed
    /// values instead of raw numbers.
    /// </summary>
    public class V3_GetInfoAboutVersionMode23OutputDto
    {
        [Column("_ID")]
        public int Id { get; set; }
        [Column("_NAME")]
        public string? Name { get; set; }
        [Column("_FULLNAME")]
        public string? FullName { get; set; }
        [Column("_ACCESSLEVEL")]
        public AccessLevels AccessLevel { get; set; }
        [Column("_DEFACCESSLEVEL")]
        public AccessLevels DefAccessLevel { get; set; }
        [Column("_MAXACCESSLEVEL")]
        public AccessLevels MaxAccessLevel { get; set; }
        [Column("_APPOINTEDACCESSLEVEL")]
        public AccessLevels AppointedAccessLevel { get; set; }
        [Column("_TYPE")]
        public ObjectPrivilegesSubjectTypes Type { get; set; }
    }

    /// <summary>
    /// Mode 2 shape. Mapping matches the Column names, not the property names. _NAME, _VALUE, _UNIT
    /// and _MEASURE are text, read as strings as V3 does.
    /// </summary>
    public class GetInfoAboutVersionMode2OutputDto
    {
        [Column("_ID")]
        public int Id { get; set; }
        [Column("_NAME")]
        public string Name { get; set; }
        [Column("_VALUE")]
        public string Value { get; set; }
        /// <summary>
        /// _ATTRTYPE is read into the AttributeTypes enum in every attribute shape in this file,
        /// unlike _ACCESSLEVEL, which stays an int in this class.
        /// </summary>
        [Column("_ATTRTYPE")]
        public AttributeTypes AttrType { get; set; }
        [Column("_ACCESSLEVEL")]
        public int AccessLevel { get; set; }
        [Column("_ID_UNIT")]
        public string UnitId { get; set; }
        [Column("_UNIT")]
        public string Unit { get; set; }
        [Column("_ID_MEASURE")]
        public string MeasureId { get; set; }
        [Column("_MEASURE")]
        public string Measure { get; set; }
    }

    /// <summary>
    /// Mirrors GetInfoAboutVersionMode2OutputDto column for column, with nullable text and
    /// AccessLevel typed as AccessLevels.
    /// </summary>
    public class V3_GetInfoAboutVersionMode2OutputDto
    {
        [Column("_ID")]
        public int Id { get; set; }
        [Column("_NAME")]
        public string? Name { get; set; }
        [Column("_VALUE")]
        public string? Value { get; set; }
        [Column("_ATTRTYPE")]
        public AttributeTypes AttrType { get; set; }
        [Column("_ACCESSLEVEL")]
        public AccessLevels AccessLevel { get; set; }
        [Column("_ID_UNIT")]
        public string? UnitId { get; set; }
        [Column("_UNIT")]
        public string? Unit { get; set; }
        [Column("_ID_MEASURE")]
        public string? MeasureId { get; set; }
        [Column("_MEASURE")]
        public string? Measure { get; set; }
    }

    /// <summary>
    /// Adds _SYSTEM and _BASE_VALUE to the attribute columns read in Mode2, listing the measure
    /// columns before the unit columns.
    /// </summary>
    public class GetInfoAboutVersionMode3OutputDto
    {
        [Column("_ID")]
        public int Id { get; set; }
        [Column("_NAME")]
        public string Name { get; set; }
        [Column("_ATTRTYPE")]
        public AttributeTypes AttrType { get; set; }
        [Column("_VALUE")]
        public string Value { get; set; }
        [Column("_ID_MEASURE")]
        public string IdMeasure { get; set; }
        [Column("_MEASURE")]
        public string Measure { get; set; }
        [Column("_ID_UNIT")]
        public string IdUnit { get; set; }
        [Column("_UNIT")]
        public string Unit { get; set; }
        [Column("_ACCESSLEVEL")]
        public int AccessLevel { get; set; }
        [Column("_SYSTEM")]
        public int System { get; set; }
        [Column("_BASE_VALUE")]
        public string BaseValue { get; set; }
    }

    /// <summary>
    /// Adds _ALIAS to the Mode3 columns; Name stays a non-nullable string while the other text
    /// properties are nullable.
    /// </summary>
    public class V3_GetInfoAboutVersionMode3OutputDto
    {
        [Column("_ID")]
        public int Id { get; set; }
        [Column("_NAME")]
        public string Name { get; set; }
        [Column("_ATTRTYPE")]
        public AttributeTypes AttrType { get; set; }
        [Column("_VALUE")]
        public string? Value { get; set; }
        [Column("_ID_MEASURE")]
        public string? IdMeasure { get; set; }
        [Column("_MEASURE")]
        public string? Measure { get; set; }
        [Column("_ID_UNIT")]
        public string? IdUnit { get; set; }
        [Column("_UNIT")]
        public string? Unit { get; set; }
        [Column("_ACCESSLEVEL")]
        public AccessLevels AccessLevel { get; set; }
        [Column("_SYSTEM")]
        public int System { get; set; }
        [Column("_BASE_VALUE")]
        public string? BaseValue { get; set; }
        [Column("_ALIAS")]
        public string? Alias { get; set; }
    }

    /// <summary>
    /// Extends the V3_ Mode3 shape with _OBJECT_LOCATION and two binding-rule identifiers, one for
    /// the dependent attribute and one for the independent attribute.
    /// </summary>
    public class V4_GetInfoAboutVersionMode3OutputDto
    {
        [Column("_ID")]
        public int Id { get; set; }
        [Column("_NAME")]
        public string? Name { get; set; }
        [Column("_ATTRTYPE")]
        public AttributeTypes AttrType { get; set; }
        [Column("_VALUE")]
        public string? Value { get; set; }
        [Column("_ID_MEASURE")]
        public string? IdMeasure { get; set; }
        [Column("_MEASURE")]
        public string? Measure { get; set; }
        [Column("_ID_UNIT")]
        public string? IdUnit { get; set; }
        [Column("_UNIT")]
        public string? Unit { get; set; }
        [Column("_ACCESSLEVEL")]
        public AccessLevels AccessLevel { get; set; }
        [Column("_SYSTEM")]
        public int System { get; set; }
        [Column("_BASE_VALUE")]
        public string? BaseValue { get; set; }
        [Column("_ALIAS")]
        public string? Alias { get; set; }
        [Column("_OBJECT_LOCATION")]
        public string? Location { get; set; }
        /// <summary>
        /// Both binding-rule columns use ColumnNullable with int? properties, so a row can carry
        /// either identifier, both or neither.
        /// </summary>
        [ColumnNullable("_DEPENDENT_ATTR_BR_ID")]
        public int? DependentAttrBindingRuleId { get; set; }
        [ColumnNullable("_INDEPENDENT_ATTR_BR_ID")]
        public int? IndependentAttrBindingRuleId { get; set; }
    }

    /// <summary>
    /// In file rows the size and CRC are long, and the three timestamps are non-nullable DateTime,
    /// so none of these properties has an empty state.
    /// </summary>
    public class GetInfoAboutVersionMode7OutputDto
    {
        [Column("_ID_FILE")]
        public int IdFile { get; set; }
        [Column("_NAME")]
        public string Name { get; set; }
        [Column("_LOCALNAME")]
        public string LocalName { get; set; }
        [Column("_DATEOFCREATE")]
        public DateTime DateOfCreate { get; set; }
        [Column("_SIZE")]
        public long Size { get; set; }
        [Column("_READONLY")]
        public int ReadOnly { get; set; }
        [Column("_CRC")]
        public long Crc { get; set; }
        [Column("_MODIFIED")]
        public DateTime Modified { get; set; }
        /// <summary>
        /// _MODIFIED and _MODIFIED_UTC are separate columns read independently; neither is computed
        /// from the other here.
        /// </summary>
        [Column("_MODIFIED_UTC")]
        public DateTime ModifiedUtc { get; set; }
    }

    /// <summary>
    /// Same columns and types as GetInfoAboutVersionMode7OutputDto; only Name and LocalName are
    /// marked nullable.
    /// </summary>
    public class V3_GetInfoAboutVersionMode7OutputDto
    {
        [Column("_ID_FILE")]
        public int IdFile { get; set; }
        [Column("_NAME")]
        public string? Name { get; set; }
        [Column("_LOCALNAME")]
        public string? LocalName { get; set; }
        [Column("_DATEOFCREATE")]
        public DateTime DateOfCreate { get; set; }
        [Column("_SIZE")]
        public long Size { get; set; }
        [Column("_READONLY")]
        public int ReadOnly { get; set; }
        [Column("_CRC")]
        public long Crc { get; set; }
        [Column("_MODIFIED")]
        public DateTime Modified { get; set; }
        [Column("_MODIFIED_UTC")]
        public DateTime ModifiedUtc { get; set; }
    }

    /// <summary>
    /// The access level here is an int and FinishTime is a non-nullable DateTime; _OWNER and
    /// _IS_GROUP are both read as ints.
    /// </summary>
    public class GetInfoAboutVersionMode8OutputDto
    {
        [Column("_NAME")]
        public string Name { get; set; }
        [Column("_FULLNAME")]
        public string FullName { get; set; }
        [Column("_ACCESSLEVEL")]
        public int AccessLevel { get; set; }
        [Column("_FINISHTIME")]
        public DateTime FinishTime { get; set; }
        [Column("_OWNER")]
        public int Owner { get; set; }
        [Column("_IS_GROUP")]
        public int IsGroup { get; set; }
    }

    /// <summary>
    /// Single-column shape that reads only _NAME; the V3_ class below is identical, including the
    /// non-nullable Name.
    /// </summary>
    public class GetInfoAboutVersionMode9OutputDto
    {
        [Column("_NAME")]
        public string Name { get; set; }
    }

    public class V3_GetInfoAboutVersionMode9OutputDto
    {
        [Column("_NAME")]
        public string Name { get; set; }
    }
}
