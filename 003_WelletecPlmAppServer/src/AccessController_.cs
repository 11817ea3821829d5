/*
 * Declares the record shapes used by the app server's data layer. Each class is a flat holder of
 * auto-properties, and each property is tagged with the Column attribute from
 * Welletec.Plm.Common.Mapping, or with ColumnNullable on a few, so the mapping layer can fill it.
 * The classes have no methods, no shared state and no call order; code in the same assembly only
 * creates and reads them. System is imported for the DateTime properties.
 */
using System;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    /// <summary>
    /// Holds an id and a name for each card, with _COMPONENTS kept as a single string rather than a
    /// collection.
    /// </summary>
    internal class DtoCVI_GetAllCards
    {
        [Column]
        public int _ID { get; set; }
        [Column]
        public string _NAME { get; set; }
        [Column]
        public string _COMPONENTS { get; set; }
    }

    /// <summary>
    /// Describes one event; _EVENT_ORDER is an int that the event-handler shape below repeats.
    /// </summary>
    internal class DtoCVI_GetEventsList
    {
        [Column]
        public int _ID_EVENT { get; set; }
        [Column]
        public string _EVENT_NAME { get; set; }
        [Column]
        public string _EVENT_DESC { get; set; }
        [Column]
        public int _EVENT_ORDER { get; set; }
    }

    /// <summary>
    /// Describes one handler entry with its file name, CLSID string and _MODIFIED timestamp.
    /// </summary>
    internal class DtoCVI_GetHandlersList
    {
        [Column]
        public int _ID_HANDLER { get; set; }
        [Column]
        public string _HANDLER_NAME { get; set; }
        [Column]
        public string _FILENAME { get; set; }
        [Column]
        public DateTime _MODIFIED { get; set; }
        [Column]
        public string _CLSID { get; set; }
    }

    /// <summary>
    /// Combines every event and handler property above with three properties of its own:
    /// _ID_EVENT_HANDLER, _TIMEOUT and _STATUS. One instance therefore carries the whole event and
    /// handler pair, so changing a property name in either shape above means changing it here too.
    /// </summary>
    internal class DtoCVI_GetEventHandlersList
    {
        [Column]
        public int _ID_EVENT_HANDLER { get; set; }
        [Column]
        public int _TIMEOUT { get; set; }
        [Column]
        public int _STATUS { get; set; }
        [Column]
        public int _ID_EVENT { get; set; }
        [Column]
        public string _EVENT_NAME { get; set; }
        [Column]
        public string _EVENT_DESC { get; set; }
        [Column]
        public int _ID_HANDLER { get; set; }
        [Column]
        public string _HANDLER_NAME { get; set; }
        [Column]
        public string _FILENAME { get; set; }
        [Column]
        public DateTime _MODIFIED { get; set; }
        [Column]
        public string _CLSID { get; set; }
        [Column]
        public int _EVENT_ORDER { get; set; }
    }

    /// <summary>
    /// _ICON is a nullable byte array but is tagged Column, not ColumnNullable. _IS_SINGLE is an
    /// int, not a bool.
    /// </summary>
    internal class DtoCVI_GetSignRoles
    {
        [Column]
        public int _ROLE_ID { get; set; }
        [Column]
        public string _ROLE { get; set; }
        [Column]
        public byte[]? _ICON { get; set; }
        [Column]
        public int _IS_SINGLE { get; set; }
    }

    /// <summary>
    /// Carries only the role id, as a one-property result.
    /// </summary>
    internal class DtoCVI_CreateSignRole
    {
        [Column]
        public int _ROLE_ID { get; set; }
    }

    /// <summary>
    /// Keeps only the id and name of the sign-role shape above, without the icon or the single
    /// flag.
    /// </summary>
    internal class DtoCVI_GetSignRolesForGroup
    {
        [Column]
        public int _ROLE_ID { get; set; }
        [Column]
        public string _ROLE { get; set; }
    }

    /// <summary>
    /// Carries only the new folder's id.
    /// </summary>
    internal class DtoCVI_NewRepFolder
    {
        [Column]
        public int _ID { get; set; }
    }

    /// <summary>
    /// Reports and folders share this one shape. _ID_PARENT links each entry to another entry's
    /// _ID, and _OBJECT_TYPE tells the kinds apart.
    /// </summary>
    internal class DtoCVI_GetReportsAndFolders
    {
        [Column]
        public int _ID { get; set; }
        [Column]
        public int _ID_PARENT { get; set; }
        /// <summary>
        /// _OBJECT_TYPE and _IS_FAVORITE are shorts, while _USED is an int, so the mapped values
        /// must fit those types.
        /// </summary>
        [Column]
        public short _OBJECT_TYPE { get; set; }
        [Column]
        public int _USED { get; set; }
        [Column]
        public string _OBJECT_NAME { get; set; }
        [Column]
        public string _OBJECT_HINT { get; set; }
        [Column]
        public string _PROC_NAME { get; set; }
        [Column]
        public string _FILE_NAME { get; set; }
        [Column]
        public short _IS_FAVORITE { get; set; }
    }

    /// <summary>
    /// Carries only the new parameter's id.
    /// </summary>
    internal class DtoCVI_NewRepParam
    {
        [Column]
        public int _ID_PARAM { get; set; }

    }

    /// <summary>
    /// Every text property here is a nullable string tagged Column. Default, minimum and maximum
    /// are all strings, whatever the _TYPE_PARAM value.
    /// </summary>
    internal class DtoCVI_GetRepParam
    {
        [Column]
        public int _ID_PARAM { get; set; }
        [Column]
        public string? _PARAM_NAME { get; set; }
        [Column]
        public string? _PARAM_HINT { get; set; }
        /// <summary>
        /// _TYPE_PARAM and _TYPE_CONTROLS are plain ints and are not interpreted in this class.
        /// </summary>
        [Column]
        public int _TYPE_PARAM { get; set; }
        [Column]
        public string? _DEFAULT_VALUE { get; set; }
        [Column]
        public string? _MIN_VALUE { get; set; }
        [Column]
        public string? _MAX_VALUE { get; set; }
        [Column]
        public int _TYPE_CONTROLS { get; set; }
        [Column]
        public string? _VALUE_LIST { get; set; }
    }

    /// <summary>
    /// Pairs an id with a nullable name.
    /// </summary>
    internal class DtoCVI_GetRepProcList
    {
        [Column]
        public int _ID { get; set; }
        [Column]
        public string? _NAME { get; set; }
    }

    /// <summary>
    /// Each transition carries the type, state and next-state ids next to their names, so no
    /// separate lookup is needed to show them.
    /// </summary>
    internal class DtoCVI_GetStateTransitions
    {
        [Column]
        public int _ID { get; set; }
        [Column]
        public int _ID_TYPE { get; set; }
        [Column]
        public int _ID_STATE { get; set; }
        [Column]
        public int _ID_NEXTSTATE { get; set; }
        [Column]
        public string _TYPE { get; set; }
        [Column]
        public string _STATE { get; set; }
        [Column]
        public string _NEXTSTATE { get; set; }
        /// <summary>
        /// _TRANSSIGNROLES is an int and is not interpreted in this class.
        /// </summary>
        [Column]
        public int _TRANSSIGNROLES { get; set; }
    }

    internal class DtoCVI_GetStateTransitionRoles
    {
        [Column]
        public int _ID_ROLE { get; set; }
        [Column]
        public string _ROLENAME { get; set; }
    }

    /// <summary>
    /// Only _FULLNAME and _STATUS use ColumnNullable here, and _STATUS is an int?. The _STATUS in
    /// the event-handler shape is a plain int.
    /// </summary>
    internal class DtoCVI_GetRoleActors
    {
        [Column]
        public int _ID { get; set; }
        [Column]
        public int _IDACTOR { get; set; }
        [Column]
        public string _NAME { get; set; }
        [ColumnNullable]
        public string? _FULLNAME { get; set; }
        [ColumnNullable]
        public int? _STATUS { get; set; }
        /// <summary>
        /// _TYPE is a byte, so its values must lie between 0 and 255.
        /// </summary>
        [Column]
        public byte _TYPE { get; set; }
    }

    /// <summary>
    /// _IS_ADMIN is kept as an int, not a bool.
    /// </summary>
    internal class DtoCVI_GetActorRoles
    {
        [Column]
        public int _ID { get; set; }
        [Column]
        public string _NAME { get; set; }
        [Column]
        public int _IS_ADMIN { get; set; }
    }

    /// <summary>
    /// Holds four bool flags for each _CODE.
    /// </summary>
    internal class DtoCVI_GetNotifySettings
    {
        [Column]
        public int _CODE { get; set; }
        [Column]
        public bool _INITIATOR { get; set; }
        [Column]
        public bool _EXECUTOR { get; set; }
        [Column]
        public bool _SUBSCRIBER { get; set; }
        [Column]
        public bool _CHECKER { get; set; }
    }

    /// <summary>
    /// _LIST is the only property tagged ColumnNullable; _DEFAULT, _ALIAS and _DESCRIPTION use
    /// plain Column.
    /// </summary>
    internal class DtoCVI_GetMarkers
    {
        [Column]
        public int _ID { get; set; }
        [Column]
        public string _NAME { get; set; }
        [Column]
        public int _MARKERTYPE { get; set; }
        [Column]
        public string _DEFAULT { get; set; }
        [ColumnNullable]
        public string? _LIST { get; set; }
        [Column]
        public bool _ONLYLISTITEMS { get; set; }
        [Column]
        public string _ALIAS { get; set; }
        [Column]
        public string _DESCRIPTION { get; set; }
    }

    /// <summary>
    /// Pairs a marker's id, type and name with its value as a string, plus a separate _ID.
    /// </summary>
    internal class DtoCVI_GetElementMarkers
    {
        [Column]
        public int _MARKERID { get; set; }
        [Column]
        public int _MARKERTYPE { get; set; }
        [Column]
        public string _MARKERNAME { get; set; }
        [Column]
        public string _MARKERVALUE { get; set; }
        [Column]
        public int _ID { get; set; }
    }

    /// <summary>
    /// Holds the content as a non-nullable byte array.
    /// </summary>
    internal class DtoCVI_GetMarkerContent
    {
        [Column]
        public int _ID { get; set; }
        [Column]
        public byte[] _MARKERCONTENT { get; set; }
    }

    /// <summary>
    /// Of the four SSO-guid lookup shapes, this one and the group one below have only _ID and
    /// _NAME.
    /// </summary>
    internal class DtoCVI_GetUserNameBySSOGuid
    {
        [Column]
        public int _ID { get; set; }
        [Column]
        public string _NAME { get; set; }
    }

    internal class DtoCVI_GetGroupNameBySSOGuid
    {
        [Column]
        public int _ID { get; set; }
        [Column]
        public string _NAME { get; set; }
    }

    /// <summary>
    /// Adds _DEPARTMENT_ID to the id and name.
    /// </summary>
    internal class DtoCVI_GetPositionUniqueBySSOGuid
    {
        [Column]
        public int _ID { get; set; }
        [Column]
        public string _NAME { get; set; }
        [Column]
        public int _DEPARTMENT_ID { get; set; }
    }

    /// <summary>
    /// Adds _PARENT_ID, whose type matches the department _ID.
    /// </summary>
    internal class DtoCVI_GetDepartmentUniqueBySSOGuid
    {
        [Column]
        public int _ID { get; set; }
        [Column]
        public string _NAME { get; set; }
        [Column]
        public int _PARENT_ID { get; set; }
    }

    /// <summary>
    /// _ISOVERRIDE is a bool next to the attribute and type ids. _LIST is tagged ColumnNullable, as
    /// in the marker shape.
    /// </summary>
    internal class DtoCVI_GetOverrideTypeAndAttribute
    {
        [Column]
        public string _ATTRNAME { get; set; }
        [Column]
        public string _TYPENAME { get; set; }
        [Column]
        public int _ATTRID { get; set; }
        [Column]
        public int _TYPEID { get; set; }
        [Column]
        public int _TYPEANDATTRID { get; set; }
        [Column]
        public bool _ISOVERRIDE { get; set; }
        [Column]
        public string _DEFAULT { get; set; }
        [ColumnNullable]
        public string? _LIST { get; set; }
        [Column]
        public bool _ONLYLISTITEMS { get; set; }
        [Column]
        public string _DESCRIPTION { get; set; }
    }

    /// <summary>
    /// Pairs attribute and type names with one measure's id, name, code and _DEFAULTMEASURE flag;
    /// it has no attribute or type ids.
    /// </summary>
    internal class DtoCVI_GetOverrideTypeAndAttributeMeasurement
    {
        [Column]
        public string _ATTRNAME { get; set; }
        [Column]
        public string _TYPENAME { get; set; }
        [Column]
        public bool _ISOVERRIDE { get; set; }
        [Column]
        public int _IDMEASURE { get; set; }
        [Column]
        public string _NAMEMEASURE { get; set; }
        [Column]
        public string _CODEMEASURE { get; set; }
        [Column]
        public bool _DEFAULTMEASURE { get; set; }
    }

    /// <summary>
    /// Mirrors the type-and-attribute override shape, but uses _TYPEANDTYPEID and
    /// _TYPESANDLINKATTRID in place of the type name and ids.
    /// </summary>
    internal class DtoCVI_GetOverrideTypeAndLinkAttr
    {
        [Column]
        public string _ATTRNAME { get; set; }
        [Column]
        public int _TYPEANDTYPEID { get; set; }
        [Column]
        public int _ATTRID { get; set; }
        [Column]
        public int _TYPESANDLINKATTRID { get; set; }
        [Column]
        public bool _ISOVERRIDE { get; set; }
        [Column]
        public string _DEFAULT { get; set; }
        [ColumnNullable]
        public string? _LIST { get; set; }
        [Column]
        public bool _ONLYLISTITEMS { get; set; }
        [Column]
        public string _DESCRIPTION { get; set; }
    }

    /// <summary>
    /// Uses the DtoDA prefix, unlike the DtoCVI classes above, and holds only _NAME.
    /// </summary>
    internal class DtoDA_GetInfoAboutVersion_16
    {
        [Column]
        public string _NAME { get; set; }
    }
}
