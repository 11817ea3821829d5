/*
 * Declares internal classes that hold data only: each has public get/set properties tagged with
 * either the [Column] or the [ColumnNullable] attribute from Welletec.Plm.Common.Mapping. None of
 * these classes reads or fills its own properties, so any loading happens in code that consumes
 * the attributes. Every property typed int? or DateTime? carries [ColumnNullable], and every
 * non-nullable value type, string and byte[] carries [Column], so a new property should follow the
 * same pairing. Many classes repeat the same property names and types, such as the _ERRCODE and
 * _ERRMSG pair or an int _INDEX, so a type change to a shared name may need the same change in its
 * siblings.
 */
using Welletec.Plm.Common.Mapping;
using System;

namespace Welletec.Plm.AppServer
{
    /// <summary>
    /// Carries both _ID_DOCUMENT and _ID_FILE for one file. _MODIFIED and _MODIFIED_UTC are
    /// separate non-nullable DateTime values, so an unassigned one reads as DateTime.MinValue
    /// rather than null.
    /// </summary>
    internal class DtoPROC_GetInfoAboutFilesForObjects
    {
        [Column] public int _ID_DOCUMENT { get; set; }
        [Column] public int _ID_FILE { get; set; }
        [Column] public string _NAME { get; set; }
        [Column] public string _LOCALNAME { get; set; }
        [Column] public DateTime _DATEOFCREATE { get; set; }
        [Column] public long _SIZE { get; set; }
        [Column] public bool _READONLY { get; set; }
        [Column] public long _CRC { get; set; }
        [Column] public DateTime _MODIFIED { get; set; }
        [Column] public DateTime _MODIFIED_UTC { get; set; }
    }
    /// <summary>
    /// Its five properties reappear with the same names and types in DtoPROC_GetEventHandleRecords,
    /// so keep the two classes in step when a type changes.
    /// </summary>
    internal class DtoPROC_GetHandlersList
    {
        [Column] public int _ID_HANDLER { get; set; }
        [Column] public string _HANDLER_NAME { get; set; }
        [Column] public string _FILENAME { get; set; }
        [Column] public DateTime _MODIFIED { get; set; }
        [Column] public string _CLSID { get; set; }
    }
    /// <summary>
    /// The only property is a byte[]. As a reference type it stays null when never assigned, so
    /// check it before reading its length.
    /// </summary>
    internal class DtoPROC_GetHandlerBody
    {
        [Column] public byte[] _CONTENT { get; set; }
    }

    /// <summary>
    /// Adds event fields to the five handler properties of DtoPROC_GetHandlersList. _EVENT_ORDER,
    /// _STATUS and _TIMEOUT are plain ints that read as 0 when unassigned, so 0 cannot be told
    /// apart from a missing value.
    /// </summary>
    internal class DtoPROC_GetEventHandleRecords
    {
        [Column] public int _ID_EVENT_HANDLER { get; set; }
        [Column] public int _TIMEOUT { get; set; }
        [Column] public int _STATUS { get; set; }
        [Column] public int _ID_EVENT { get; set; }
        [Column] public string _EVENT_NAME { get; set; }
        [Column] public string _EVENT_DESC { get; set; }
        [Column] public int _ID_HANDLER { get; set; }
        [Column] public string _HANDLER_NAME { get; set; }
        [Column] public string _FILENAME { get; set; }
        [Column] public DateTime _MODIFIED { get; set; }
        [Column] public string _CLSID { get; set; }
        [Column] public int _EVENT_ORDER { get; set; }
    }
    /// <summary>
    /// _ERRCODE here is a non-nullable int, unlike the int? _ERRCODE in the attribute and link
    /// classes below. With int, an unassigned error code reads as 0 rather than null.
    /// </summary>
    internal class DtoPROC_NewVersion2
    {
        [Column] public int _NEW_ID { get; set; }
        [Column] public string _NEW_PRODUCT { get; set; }
        [Column] public string _NEW_VERSION { get; set; }
        [Column] public int _ERRCODE { get; set; }
        [Column] public string _ERRMSG { get; set; }
        [Column] public int _ISNEW { get; set; }
        [Column] public int _INDEX { get; set; }
        [Column] public string _TYPE { get; set; }
    }
    /// <summary>
    /// Has every property of DtoPROC_NewVersion2 with the same types, plus _SRC_ID. _ISNEW is an
    /// int here too, not a bool.
    /// </summary>
    internal class DtoPROC_CreateCopy2
    {
        [Column] public int _SRC_ID { get; set; }
        [Column] public int _NEW_ID { get; set; }
        [Column] public string _NEW_PRODUCT { get; set; }
        [Column] public string _NEW_VERSION { get; set; }
        [Column] public int _ERRCODE { get; set; }
        [Column] public string _ERRMSG { get; set; }
        [Column] public int _INDEX { get; set; }
        [Column] public string _TYPE { get; set; }
        [Column] public int _ISNEW { get; set; }
    }
    /// <summary>
    /// _ERRCODE is int? tagged [ColumnNullable], so null and 0 are distinct states, while _INDEX is
    /// a plain int that reads as 0 when unassigned.
    /// </summary>
    internal class DtoPROC_AddUpdAttrValue2
    {
        [Column] public int _INDEX { get; set; }
        [Column] public int _ID_VERSION { get; set; }
        [Column] public string _ATTR_NAME { get; set; }
        [ColumnNullable] public int? _ERRCODE { get; set; }
        [Column] public string _ERRMSG { get; set; }
    }

    /// <summary>
    /// Same version, attribute-name and error fields as DtoPROC_AddUpdAttrValue2, but without
    /// _INDEX.
    /// </summary>
    internal class DtoPROC_DelAttrValue2
    {
        [Column] public int _ID_VERSION { get; set; }
        [Column] public string _ATTR_NAME { get; set; }
        [Column] public string _ERRMSG { get; set; }
        [ColumnNullable] public int? _ERRCODE { get; set; }
    }

    /// <summary>
    /// _ID_LINK is nullable here, while _PARENT_ID and _CHILD_ID are not. DtoPROC_UpdLinks and
    /// DtoPROC_DelLinks invert that, with a non-nullable _ID_LINK and nullable parent and child
    /// ids.
    /// </summary>
    internal class DtoPROC_AddLinks
    {
        [ColumnNullable] public int? _ID_LINK { get; set; }
        [Column] public int _PARENT_ID { get; set; }
        [Column] public int _CHILD_ID { get; set; }
        [ColumnNullable] public int? _ID_TYPE_REL { get; set; }
        [ColumnNullable] public int? _ID_LINK_TYPE { get; set; }
        [Column] public string _LINK_TYPE { get; set; }
        [Column] public string _ERRMSG { get; set; }
        [ColumnNullable] public int? _ERRCODE { get; set; }
        [Column] public int _INDEX { get; set; }
    }
    /// <summary>
    /// Unlike DtoPROC_AddLinks, it has no _INDEX and no _LINK_TYPE string, only the nullable
    /// _ID_LINK_TYPE number.
    /// </summary>
    internal class DtoPROC_UpdLinks
    {
        [Column] public int _ID_LINK { get; set; }
        [ColumnNullable] public int? _PARENT_ID { get; set; }
        [ColumnNullable] public int? _CHILD_ID { get; set; }
        [ColumnNullable] public int? _ID_TYPE_REL { get; set; }
        [ColumnNullable] public int? _ID_LINK_TYPE { get; set; }
        [Column] public string _ERRMSG { get; set; }
        [ColumnNullable] public int? _ERRCODE { get; set; }
    }

    /// <summary>
    /// Keeps the _LINK_TYPE string but has neither _ID_TYPE_REL nor _ID_LINK_TYPE.
    /// </summary>
    internal class DtoPROC_DelLinks
    {
        [Column] public int _ID_LINK { get; set; }
        [Column] public string _ERRMSG { get; set; }
        [ColumnNullable] public int? _ERRCODE { get; set; }
        [ColumnNullable] public int? _PARENT_ID { get; set; }
        [ColumnNullable] public int? _CHILD_ID { get; set; }
        [Column] public string _LINK_TYPE { get; set; }
    }
    /// <summary>
    /// Mirrors DtoPROC_AddUpdAttrValue2 property for property, with _ID_LINK in place of
    /// _ID_VERSION.
    /// </summary>
    internal class DtoPROC_AddLinkAttrValues
    {
        [Column] public int _INDEX { get; set; }
        [Column] public int _ID_LINK { get; set; }
        [Column] public string _ATTR_NAME { get; set; }
        [ColumnNullable] public int? _ERRCODE { get; set; }
        [Column] public string _ERRMSG { get; set; }
    }
    /// <summary>
    /// Mirrors DtoPROC_DelAttrValue2, with _ID_LINK in place of _ID_VERSION and likewise no _INDEX.
    /// </summary>
    internal class DtoPROC_DelLinkAttrValues
    {
        [Column] public int _ID_LINK { get; set; }
        [Column] public string _ATTR_NAME { get; set; }
        [Column] public string _ERRMSG { get; set; }
        [ColumnNullable] public int? _ERRCODE { get; set; }
    }
    internal class DtoPROC_GetUserSetXmlPattern
    {
        [Column] public string _PATTERN { get; set; }
    }
    /// <summary>
    /// _ERRCODE is non-nullable, but _ID_VERSION and _IS_ACCESS_TO_WRITE are int?. That makes
    /// _IS_ACCESS_TO_WRITE a nullable number rather than a bool, so null, 0 and other values each
    /// need handling.
    /// </summary>
    internal class DtoPROC_CheckLink
    {
        [Column] public int _ERRCODE { get; set; }
        [Column] public string _ERRMSG { get; set; }
        [ColumnNullable] public int? _ID_VERSION { get; set; }
        [ColumnNullable] public int? _IS_ACCESS_TO_WRITE { get; set; }
    }

    /// <summary>
    /// All fourteen properties are non-nullable. _ID_LOCK and _HAS_CHILD are ints and _DOCUMENT is
    /// a bool, so unassigned values read as 0 or false rather than null.
    /// </summary>
    internal class DtoPROC_GetObjectsByDoc
    {
        [Column] public int _ID_LINK { get; set; }
        [Column] public int _ID_VERSION { get; set; }
        [Column] public int _ID_TYPE { get; set; }
        [Column] public string _TYPE { get; set; }
        [Column] public bool _DOCUMENT { get; set; }
        [Column] public string _PRODUCT { get; set; }
        [Column] public string _VERSION { get; set; }
        [Column] public int _ID_STATE { get; set; }
        [Column] public string _STATE { get; set; }
        [Column] public int _ID_LINKTYPE { get; set; }
        [Column] public string _LINK { get; set; }
        [Column] public int _ID_LOCK { get; set; }
        [Column] public int _ACCESSLEVEL { get; set; }
        [Column] public int _HAS_CHILD { get; set; }
    }

    /// <summary>
    /// Carries two separate long counters, _CHANGE_VERSION_RPP and _CHANGE_VERSION_DB, alongside
    /// three DateTime values. None of them is nullable.
    /// </summary>
    internal class DtoPROC_GetTempFile
    {
        [Column] public int _ID_FILE { get; set; }
        [Column] public int _ID_DOCUMENT { get; set; }
        [Column] public int _ID_OBJECT { get; set; }
        [Column] public string _TYPE { get; set; }
        [Column] public string _PRODUCT { get; set; }
        [Column] public string _VERSION { get; set; }
        [Column] public string _NAME { get; set; }
        [Column] public string _LOCALNAME { get; set; }
        [Column] public long _SIZE { get; set; }
        [Column] public long _CRC { get; set; }
        [Column] public DateTime _DATEOFCREATE { get; set; }
        [Column] public DateTime _MODIFIED { get; set; }
        [Column] public DateTime _MODIFIED_UTC { get; set; }
        [Column] public long _CHANGE_VERSION_RPP { get; set; }
        [Column] public long _CHANGE_VERSION_DB { get; set; }
        [Column] public bool _IS_DYNAMIC_STRUCTURE { get; set; }
    }
    /// <summary>
    /// Pairs old and new name and local name, but size and CRC exist only for the old side.
    /// _ID_LOCK and _DONE are int? tagged [ColumnNullable], unlike the non-nullable _ID_LOCK in the
    /// user file version classes below.
    /// </summary>
    internal class DtoPROC_GetFileNames
    {
        [Column] public int _ID_FILE { get; set; }
        [Column] public int _ID_DOCUMENT { get; set; }
        [Column] public string _TYPE { get; set; }
        [Column] public string _PRODUCT { get; set; }
        [Column] public string _VERSION { get; set; }
        [Column] public string _OLD_NAME { get; set; }
        [Column] public string _OLD_LOCALNAME { get; set; }
        [Column] public long _OLD_SIZE { get; set; }
        [Column] public long _OLD_CRC { get; set; }
        [Column] public string _NEW_NAME { get; set; }
        [Column] public string _NEW_LOCALNAME { get; set; }
        [Column] public DateTime _DATEOFCREATE { get; set; }
        [Column] public DateTime _MODIFIED_UTC { get; set; }
        [ColumnNullable] public int? _ID_LOCK { get; set; }
        [ColumnNullable] public int? _DONE { get; set; }
        [Column] public string _USERNAME { get; set; }
        [Column] public string _FULLNAME { get; set; }
    }
    /// <summary>
    /// Three non-nullable properties. _CAN_DELETE is a bool that reads as false when unassigned.
    /// </summary>
    internal class DtoPROC_GetNotAppliedObjects
    {
        [Column] public int _ID_OBJECT { get; set; }
        [Column] public int _ID_PARENT { get; set; }
        [Column] public bool _CAN_DELETE { get; set; }
    }
    /// <summary>
    /// _OWN_ACCESSLEVEL is a plain int, but _ACCESSLEVEL is int? and _FINISHTIME is DateTime?, so
    /// either of those two may be null. _ERRCODE is int? and _INDEX a plain int.
    /// </summary>
    internal class DtoPROC_GrantRightsForObjects
    {
        [Column] public int _ID_VERSION { get; set; }
        [Column] public int _ID_SUBJECT { get; set; }
        [Column] public int _SUBJECT_TYPE { get; set; }
        [Column] public string _USERNAME { get; set; }
        [Column] public int _OWN_ACCESSLEVEL { get; set; }
        [ColumnNullable] public int? _ACCESSLEVEL { get; set; }
        [ColumnNullable] public DateTime? _FINISHTIME { get; set; }
        [Column] public string _ERRMSG { get; set; }
        [ColumnNullable] public int? _ERRCODE { get; set; }
        [Column] public int _INDEX { get; set; }
    }

    /// <summary>
    /// Same version, subject, user-name, error and _INDEX fields as DtoPROC_GrantRightsForObjects,
    /// without any access level or finish time.
    /// </summary>
    internal class DtoPROC_RevokeRightsForObjects
    {
        [Column] public int _ID_VERSION { get; set; }
        [Column] public int _ID_SUBJECT { get; set; }
        [Column] public int _SUBJECT_TYPE { get; set; }
        [Column] public string _USERNAME { get; set; }
        [ColumnNullable] public int? _ERRCODE { get; set; }
        [Column] public string _ERRMSG { get; set; }
        [Column] public int _INDEX { get; set; }
    }
    /// <summary>
    /// Three Guid values and a long size, with no error fields. Unassigned Guid properties read as
    /// Guid.Empty and the size as 0.
    /// </summary>
    internal class DtoPROC_DelAnnotation
    {
        [Column] public Guid _CONTENTGUID { get; set; }
        [Column] public Guid _STORAGEGUID { get; set; }
        [Column] public Guid _SERVICEGUID { get; set; }
        [Column] public long _SIZE { get; set; }

    }
    /// <summary>
    /// Of the three user file version classes, only this one carries the long _CHANGE_VERSION.
    /// _ID_LOCK is a non-nullable int in all three.
    /// </summary>
    internal class DtoPROC_GetUserFileVersions
    {
        [Column] public int _ID_FILE { get; set; }
        [Column] public int _ID_DOCUMENT { get; set; }
        [Column] public string _OLD_NAME { get; set; }
        [Column] public string _OLD_LOCALNAME { get; set; }
        [Column] public long _OLD_SIZE { get; set; }
        [Column] public long _OLD_CRC { get; set; }
        [Column] public string _NEW_NAME { get; set; }
        [Column] public string _NEW_LOCALNAME { get; set; }
        [Column] public DateTime _DATEOFCREATE { get; set; }
        [Column] public DateTime _MODIFIED { get; set; }
        [Column] public bool _CACHED { get; set; }
        [Column] public bool _READONLY { get; set; }
        [Column] public int _ID_LOCK { get; set; }
        [Column] public bool _IS_NEW { get; set; }
        [Column] public bool _OUTDATED { get; set; }
        [Column] public bool _IS_DYNAMIC_STRUCTURE { get; set; }
        [Column] public long _CHANGE_VERSION { get; set; }
    }
    /// <summary>
    /// Same properties and types as DtoPROC_GetUserFileVersions minus _CHANGE_VERSION.
    /// _IS_DYNAMIC_STRUCTURE is declared before _OUTDATED here, the reverse of that class.
    /// </summary>
    internal class DtoPROC_GetUserFileVersionsForUser
    {
        [Column] public int _ID_FILE { get; set; }
        [Column] public int _ID_DOCUMENT { get; set; }
        [Column] public string _OLD_NAME { get; set; }
        [Column] public string _OLD_LOCALNAME { get; set; }
        [Column] public long _OLD_SIZE { get; set; }
        [Column] public long _OLD_CRC { get; set; }
        [Column] public string _NEW_NAME { get; set; }
        [Column] public string _NEW_LOCALNAME { get; set; }
        [Column] public DateTime _DATEOFCREATE { get; set; }
        [Column] public DateTime _MODIFIED { get; set; }
        [Column] public bool _CACHED { get; set; }
        [Column] public bool _READONLY { get; set; }
        [Column] public int _ID_LOCK { get; set; }
        [Column] public bool _IS_NEW { get; set; }
        [Column] public bool _IS_DYNAMIC_STRUCTURE { get; set; }
        [Column] public bool _OUTDATED { get; set; }
    }
    /// <summary>
    /// Adds _MODIFIED_UTC, the _TYPE, _PRODUCT and _VERSION strings, and _ID_OBJECT,
    /// _ID_OBJECT_LOCK, _LOCKED and _IS_PRELOADED to the shared file fields, and lacks
    /// _CHANGE_VERSION. _LOCKED is an int, not a bool, while _IS_PRELOADED is a bool.
    /// </summary>
    internal class DtoPROC_GetUserFileVersions2
    {
        [Column] public int _ID_FILE { get; set; }
        [Column] public int _ID_DOCUMENT { get; set; }
        [Column] public string _OLD_NAME { get; set; }
        [Column] public string _OLD_LOCALNAME { get; set; }
        [Column] public long _OLD_SIZE { get; set; }
        [Column] public long _OLD_CRC { get; set; }
        [Column] public string _NEW_NAME { get; set; }
        [Column] public string _NEW_LOCALNAME { get; set; }
        [Column] public DateTime _DATEOFCREATE { get; set; }
        [Column] public DateTime _MODIFIED { get; set; }
        [Column] public DateTime _MODIFIED_UTC { get; set; }
        [Column] public bool _CACHED { get; set; }
        [Column] public bool _READONLY { get; set; }
        [Column] public int _ID_LOCK { get; set; }
        [Column] public bool _IS_NEW { get; set; }
        [Column] public bool _OUTDATED { get; set; }
        [Column] public string _TYPE { get; set; }
        [Column] public string _PRODUCT { get; set; }
        [Column] public string _VERSION { get; set; }
        [Column] public bool _IS_DYNAMIC_STRUCTURE { get; set; }
        [Column] public int _ID_OBJECT { get; set; }
        [Column] public int _ID_OBJECT_LOCK { get; set; }
        [Column] public int _LOCKED { get; set; }
        [Column] public bool _IS_PRELOADED { get; set; }
    }
}
