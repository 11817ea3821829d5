/*
 * Defines internal data-holder classes made only of auto-properties, with no methods, constructors
 * or shared state, so no call order applies and every conversion happens in code that fills or
 * reads them. Each property carries either the Column or the ColumnNullable attribute from the
 * mapping namespace. Every nullable value-typed property (Int32?, Guid?, DateTime?) carries
 * ColumnNullable, and some string properties carry it as well. Non-nullable int, short and bool
 * properties read as 0 or false until assigned, so those defaults cannot be told apart from stored
 * zeros.
 */
using System;
using Welletec.Plm.Common.Mapping;
using Welletec.Plm.DbAccess;

namespace Welletec.Plm.AppServer
{
    /// <summary>
    /// Each instance combines a version with its type, product, version and state text, a change
    /// group, a variant and a linked child object described by four parallel text fields. The
    /// _IS_OBJECT_BASIC, _BASIC and _IS_INCLUDE fields are short rather than bool, so they accept
    /// any value from -32768 to 32767 and must be compared as numbers.
    /// </summary>
    internal class DtoSYNC_GetImportGroupsAndVariants
    {
        [Column]
        public int _ID_VERSION { get; set; }
        [Column]
        public int _CHILD_ID { get; set; }
        [Column]
        public string _OBJECT_TYPE { get; set; }
        [Column]
        public string _OBJECT_PRODUCT { get; set; }
        [Column]
        public string _OBJECT_VERSION { get; set; }
        [Column]
        public string _OBJECT_STATE { get; set; }
        [Column]
        public short _IS_OBJECT_BASIC { get; set; }
        [Column]
        public int _ID_GROUPCHANGE { get; set; }
        [Column]
        public string _GROUPCHANGE_NAME { get; set; }
        /// <summary>
        /// _GROUPCHANGE_TYPE is a short here, while DtoSYNC_LoadGroupChangesAndVariants declares a
        /// field of the same name as int and the compare class keeps _GROUPCHANGE_TYPE_B as string,
        /// so values move between these classes only with a conversion.
        /// </summary>
        [Column]
        public short _GROUPCHANGE_TYPE { get; set; }
        [Column]
        public int _ID_VARIANT { get; set; }
        [Column]
        public string _VARIANT_NAME { get; set; }
        [Column]
        public short _BASIC { get; set; }
        [Column]
        public short _IS_INCLUDE { get; set; }
        [Column]
        public int _ID_VARIANT_LINK { get; set; }
        [Column]
        public string _LINKTYPE_NAME { get; set; }
        [Column]
        public string _CHILD_TYPE { get; set; }
        [Column]
        public string _CHILD_PRODUCT { get; set; }
        [Column]
        public string _CHILD_VERSION { get; set; }
        [Column]
        public string _CHILD_STATE { get; set; }
        
    }

    /// <summary>
    /// Apart from _ID_VERSION, _ID_GROUPCHANGE and _IS_INCLUDE_VERSION, every property name ends in
    /// _B, and only the _B side carries descriptive text such as type, product, version, state and
    /// names.
    /// </summary>
    internal class DtoSYNC_ChangeGroupsAndVariantsCompare
    {
        [Column]
        public int _ID_VERSION { get; set; }
        [Column]
        public int _ID_VERSION_B { get; set; }
        [Column]
        public string _OBJECT_TYPE_B { get; set; }
        [Column]
        public string _OBJECT_PRODUCT_B { get; set; }
        [Column]
        public string _OBJECT_VERSION_B { get; set; }
        [Column]
        public string _OBJECT_STATE_B { get; set; }
        /// <summary>
        /// This is a short, so it can hold any value from -32768 to 32767 and is not limited to two
        /// states.
        /// </summary>
        [Column]
        public short _IS_INCLUDE_VERSION { get; set; }
        [Column]
        public int _ID_GROUPCHANGE { get; set; }
        [Column]
        public int _ID_GROUPCHANGE_B { get; set; }
        [Column]
        public string _GROUPCHANGE_NAME_B { get; set; }
        [Column]
        public string _GROUPCHANGE_TYPE_B { get; set; }
        [Column]
        public short _BASIC_B { get; set; }
        [Column]
        public int _ID_VARIANT_B { get; set; }
        [Column]
        public string _VARIANT_NAME_B { get; set; }
        [Column]
        public short _BASIC_VARIANT_B { get; set; }
        [Column]
        public int _LINK_ID_B { get; set; }
        [Column]
        public string _LINKTYPE_NAME_B { get; set; }
        [Column]
        public int _ID_CHILD_B { get; set; }
        [Column]
        public string _CHILD_TYPE_B { get; set; }
        [Column]
        public string _CHILD_PRODUCT_B { get; set; }
        [Column]
        public string _CHILD_VERSION_B { get; set; }
        [Column]
        public string _CHILD_STATE_B { get; set; }
    }



    /// <summary>
    /// All four fields are non-nullable ints, so an instance whose fields were never set reads 0 in
    /// each of them.
    /// </summary>
    internal class DtoSYNC_GetChangeGroupsDecisions
    {
        [Column]
        public int _GROUPPKG { get; set; }
        [Column]
        public int _RESOLUTION { get; set; }
        [Column]
        public int _DEFRESOLUTION { get; set; }
        [Column]
        public int _STATUS { get; set; }
    }

    /// <summary>
    /// _ERRCODE and _ERRTEXT sit on the same instance as the group change, version, variant and
    /// child fields, so each instance carries a numeric code and its text next to the data. Here
    /// _GROUPCHANGE_TYPE is int, unlike the short of the same name in
    /// DtoSYNC_GetImportGroupsAndVariants.
    /// </summary>
    internal class DtoSYNC_LoadGroupChangesAndVariants
    {
        [Column]
        public int _ERRCODE { get; set; }
        [Column]
        public string _ERRTEXT { get; set; }

        [Column]
        public string _GROUPCHANGE_NAME { get; set; }
        [Column]
        public int _GROUPCHANGE_TYPE { get; set; }

        [Column]
        public int _ID_VERSION_PKG { get; set; }
        [Column]
        public string _OBJECT_TYPE { get; set; }
        [Column]
        public string _OBJECT_PRODUCT { get; set; }
        [Column]
        public string _OBJECT_VERSION { get; set; }
        [Column]
        public string _OBJECT_STATE { get; set; }

        [Column]
        public string _VARIANT_NAME { get; set; }

        /// <summary>
        /// The name is spelled _Id_VERSION_CHILD_PKG in mixed case, and since C# names are
        /// case-sensitive every reference must use exactly that spelling.
        /// </summary>
        [Column]
        public int _Id_VERSION_CHILD_PKG { get; set; }
        [Column]
        public string _CHILD_TYPE { get; set; }
        [Column]
        public string _CHILD_PRODUCT { get; set; }
        [Column]
        public string _CHILD_VERSION { get; set; }
        [Column]
        public string _CHILD_STATE { get; set; }
        [Column]
        public string _LINK_TYPE_NAME { get; set; }

    }

    /// <summary>
    /// _TYPE_ID sits next to its _TYPE text, and _LINK_ID and _DIRECTION are plain ints, so none of
    /// these fields can represent an absent value.
    /// </summary>
    internal class DtoSYNC_GetMergeRules
    {
        [Column]
        public int _TYPE_ID { get; set; }
        [Column]
        public string _TYPE { get; set; }
        [Column]
        public int _LINK_ID { get; set; }
        [Column]
        public int _DIRECTION { get; set; }
    }

    /// <summary>
    /// Holds one version id with a type name and a location string, and has no separate product,
    /// version or state fields.
    /// </summary>
    internal class DtoSYNC_GetZLstBORef
    {
        [Column]
        public int _VERSION_ID { get; set; }

        [Column]
        public string _TYPE_NAME { get; set; }
        [Column]
        public string _OBJECT_LOCATION { get; set; }
    }

    /// <summary>
    /// Carries the same kind of location text as DtoSYNC_GetZLstBORef, but splits the object into
    /// type, product, version and state and adds _ID_VERSION_B.
    /// </summary>
    internal class DtoSYNC_GetVersionBORef
    {
        [Column]
        public int _ID_VERSION { get; set; }
        [Column]
        public string _TYPE { get; set; }
        [Column]
        public string _PRODUCT { get; set; }
        [Column]
        public string _VERSION { get; set; }
        [Column]
        public string _STATE { get; set; }
        [Column]
        public string _LOCATION { get; set; }
        [Column]
        public int _ID_VERSION_B { get; set; }
    }

    /// <summary>
    /// Rights are keyed by user, type and state ids. Nothing in the class keeps _DEF_ACCESS at or
    /// below _MAX_ACCESS, so any such check must happen where instances are read.
    /// </summary>
    internal class DtoGetUserTypeStateRights
    {
        [Column]
        public int _ID_USER { get; set; }
        [Column]
        public int _ID_TYPE { get; set; }
        [Column]
        public int _ID_STATE { get; set; }
        [Column]
        public int _DEF_ACCESS { get; set; }
        [Column]
        public int _MAX_ACCESS { get; set; }
    }

    /// <summary>
    /// Each instance holds its own _ID and a _PARENT id. _PARENT is a non-nullable int, so a node
    /// without a parent must still store some int there, not null.
    /// </summary>
    internal class DtoGetRoleTree
    {
        [Column]
        public int _PARENT { get; set; }
        [Column]
        public int _ID { get; set; }
        [Column]
        public string _NAME { get; set; }
        [Column]
        public int _TYPE { get; set; } 

    }

	/// <summary>
	/// Holds only the type id and the state id, both non-nullable ints.
	/// </summary>
	internal class DtoGetVersionTypeAndState
	{
		[Column]
		public int _ID_TYPE { get; set; }
		[Column]
		public int _ID_STATE { get; set; }
	}
	
		/// <summary>
		/// _RULE_ID and the final product id, access, type id and state id are Int32?, so each can
		/// be absent. _IS_DYNAMIC_STRUCTURE, _HAS_FIXED_VERSIONS and _FINAL_PRODUCT_IS_DELETED are
		/// plain ints that read 0 when unset.
		/// </summary>
		internal class DtoGetVersionConfOptions
		{
			[Column]
				public int _IS_DYNAMIC_STRUCTURE { get; set; }
							[Column]
				public int _HAS_FIXED_VERSIONS { get; set; }
							[ColumnNullable]
				public Int32? _RULE_ID { get; set; }
					[Column]
				public string _RULE_NAME { get; set; }
					[ColumnNullable]
				public Int32? _FINAL_PRODUCT_ID { get; set; }
							[ColumnNullable]
				public Int32? _FINAL_PRODUCT_ACCESS { get; set; }
							[Column]
				public int _FINAL_PRODUCT_IS_DELETED { get; set; }
							[ColumnNullable]
				public Int32? _FINAL_PRODUCT_TYPE_ID { get; set; }
							[ColumnNullable]
				public Int32? _FINAL_PRODUCT_STATE_ID { get; set; }
					[Column]
				public string _FINAL_PRODUCT_NAME { get; set; }
					[Column]
				public string _FINAL_PRODUCT_VERSION { get; set; }
						}
		/// <summary>
		/// _ISANYVALUE is a bool, while _PARAMTYPE and _VALUETYPE are ints, and the parameter value
		/// itself is kept as a string whatever its type.
		/// </summary>
		internal class DtoGetVersionConfQuickParamValues
		{
			[Column]
				public int _PARAMTYPE { get; set; }
					[Column]
				public string _PARAMNAME { get; set; }
					[Column]
				public string _PARAMVALUE { get; set; }
							[Column]
				public int _VALUETYPE { get; set; }
							[Column]
				public bool _ISANYVALUE { get; set; }
						}
		
		/// <summary>
		/// The property names and types here match DtoUnfixVersionConfLinks exactly, but the two
		/// are separate classes, so an instance of one cannot be assigned to a variable of the
		/// other. The text field is _ERRMSG, not _ERRTEXT as in the load class.
		/// </summary>
		internal class DtoFixVersionConfLinks
		{
			[Column]
				public int _LINK_ID { get; set; }
							[Column]
				public int _VERSION_ID { get; set; }
							[Column]
				public int _ERRCODE { get; set; }
					[Column]
				public string _ERRMSG { get; set; }
						}
		/// <summary>
		/// Holds two parallel sets of fields, one for the linked version and one for the fixed
		/// version, each with an id, type id, state id, product and number. All ids are
		/// non-nullable, so a link without a fixed version still reads 0 in the _FIXED_VERSION_
		/// ids.
		/// </summary>
		internal class DtoGetVersionConfFixedLinks
		{
			[Column]
				public int _LINK_ID { get; set; }
							[Column]
				public int _LINK_TYPE_ID { get; set; }
							[Column]
				public bool _IS_FIXED_CHILD { get; set; }
							[Column]
				public int _LINKED_VERSION_ID { get; set; }
							[Column]
				public int _LINKED_VERSION_TYPE_ID { get; set; }
							[Column]
				public int _LINKED_VERSION_STATE_ID { get; set; }
					[Column]
				public string _LINKED_VERSION_PRODUCT { get; set; }
					[Column]
				public string _LINKED_VERSION_NUMBER { get; set; }
							[Column]
				public int _FIXED_VERSION_ID { get; set; }
							[Column]
				public int _FIXED_VERSION_TYPE_ID { get; set; }
							[Column]
				public int _FIXED_VERSION_STATE_ID { get; set; }
					[Column]
				public string _FIXED_VERSION_PRODUCT { get; set; }
					[Column]
				public string _FIXED_VERSION_NUMBER { get; set; }
						}
		/// <summary>
		/// Same shape as DtoFixVersionConfLinks: a link id, a version id and a code with its
		/// message.
		/// </summary>
		internal class DtoUnfixVersionConfLinks
		{
			[Column]
				public int _LINK_ID { get; set; }
							[Column]
				public int _VERSION_ID { get; set; }
							[Column]
				public int _ERRCODE { get; set; }
					[Column]
				public string _ERRMSG { get; set; }
						}
		/// <summary>
		/// _OWNER_ID is Int32? and can be null, while _OWNER_NAME and _OWNER_FULLNAME are plain
		/// strings under Column.
		/// </summary>
		internal class DtoGetVersionLinkedConfigurations
		{
			[Column]
				public int _ID_VERSION { get; set; }
					[Column]
				public string _PRODUCT { get; set; }
					[Column]
				public string _VERSION { get; set; }
							[Column]
				public int _ID_STATE { get; set; }
					[Column]
				public string _STATE { get; set; }
							[Column]
				public int _ID_TYPE { get; set; }
							[ColumnNullable]
				public Int32? _OWNER_ID { get; set; }
					[Column]
				public string _OWNER_NAME { get; set; }
					[Column]
				public string _OWNER_FULLNAME { get; set; }
						}
	
	
		/// <summary>
		/// _GUID is kept as text, while _SSO_GUID is a parsed Guid? that may be null. The three
		/// rights fields and _ISADMIN are ints, not bools.
		/// </summary>
		internal class DtoWFV_GetUserList
		{
			[Column]
				public int _ID { get; set; }
					[Column]
				public string _NAME { get; set; }
					[Column]
				public string _FULLNAME { get; set; }
					[Column]
				public string _MAIL { get; set; }
							[Column]
				public int _RIGHT_CREATE { get; set; }
							[Column]
				public int _RIGHT_RUN { get; set; }
							[Column]
				public int _RIGHT_EDIT_CALENDAR { get; set; }
							[Column]
				public int _ISADMIN { get; set; }
							[Column]
				public int _STATUS { get; set; }
					[Column]
				public string _GUID { get; set; }
								[ColumnNullable]
				public Guid? _SSO_GUID { get; set; }
						}
		/// <summary>
		/// Here _LIMITDURATION is a non-nullable int, whereas DtoWFV_GetRoleTree declares it
		/// Int32?, so copying from that class needs a rule for null.
		/// </summary>
		internal class DtoWFV_GetUserListForRole
		{
			[Column]
				public int _ID { get; set; }
					[Column]
				public string _NAME { get; set; }
					[Column]
				public string _FULLNAME { get; set; }
					[Column]
				public string _MAIL { get; set; }
							[Column]
				public int _LIMITDURATION { get; set; }
							[Column]
				public int _STATUS { get; set; }
						}
		/// <summary>
		/// _ACTIVE is an int and _IS_FINISH is a bool, and _SCRIPT_GUID is Guid?, so an operation
		/// may have no script id.
		/// </summary>
		internal class DtoWFV_GetAutoOperationList
		{
			[Column]
				public int _ID { get; set; }
					[Column]
				public string _NAME { get; set; }
					[Column]
				public string _VARIABLE { get; set; }
							[Column]
				public int _SYSTEM { get; set; }
					[Column]
				public string _ACTION { get; set; }
							[Column]
				public int _ACTIVE { get; set; }
								[ColumnNullable]
				public Guid? _SCRIPT_GUID { get; set; }
							[Column]
				public bool _IS_FINISH { get; set; }
						}
		/// <summary>
		/// Extends the fields of DtoGetRoleTree with user, contact and period data. Most of the
		/// added fields are under ColumnNullable, including the strings _USERNAME, _PHONE,
		/// _WEBPAGE, _CODE, _DESCRIPTION and _PATH, and _DATEBEFORE and _DATEAFTER are DateTime?
		/// that may be null.
		/// </summary>
		internal class DtoWFV_GetRoleTree
		{
			[Column]
				public int _PARENT { get; set; }
							[Column]
				public int _ID { get; set; }
					[Column]
				public string _NAME { get; set; }
							[Column]
				public int _TYPE { get; set; }
					[ColumnNullable]
				public string _USERNAME { get; set; }
					[Column]
				public string _FULLNAME { get; set; }
					[Column]
				public string _MAIL { get; set; }
								[ColumnNullable]
				public Int32? _LIMITDURATION { get; set; }
								[ColumnNullable]
				public System.DateTime? _DATEBEFORE { get; set; }
								[ColumnNullable]
				public System.DateTime? _DATEAFTER { get; set; }
								[ColumnNullable]
				public Int32? _STATUS { get; set; }
					[ColumnNullable]
				public string _PHONE { get; set; }
					[ColumnNullable]
				public string _WEBPAGE { get; set; }
					[ColumnNullable]
				public string _CODE { get; set; }
					[ColumnNullable]
				public string _DESCRIPTION { get; set; }
								[ColumnNullable]
				public Int32? _LEADER { get; set; }
					[ColumnNullable]
				public string _PATH { get; set; }
							[Column]
				public int _CAN_CREATE_REPL { get; set; }
							[Column]
				public int _IS_REPL_POSITION { get; set; }
								[ColumnNullable]
				public Guid? _SSO_GUID { get; set; }
		}
		/// <summary>
		/// The _LOCKED int and _LOCKED_NAME string pair appears again, unchanged, in
		/// DtoWFV_GetBPInfo.
		/// </summary>
		internal class DtoWFV_IsBPLocked
		{
			[Column]
				public int _LOCKED { get; set; }
					[Column]
				public string _LOCKED_NAME { get; set; }
						}
		/// <summary>
		/// The ids, the creation, change, start and stop dates, _RESULT_CODE and the three numeric
		/// _PDM_ fields are nullable. The _PDM_TYPE, _PDM_PRODUCT, _PDM_VERSION and _PDM_STATE
		/// strings are under Column.
		/// </summary>
		internal class DtoWFV_GetBPInfo
		{
			[Column]
				public int _ID_ROUTE { get; set; }
					[Column]
				public string _ROUTENAME { get; set; }
								[ColumnNullable]
				public Int32? _ID_OWNER { get; set; }
					[Column]
				public string _OWNERNAME { get; set; }
					[Column]
				public string _OWNER_FULLNAME { get; set; }
								[ColumnNullable]
				public System.DateTime? _DATE_CREATE { get; set; }
								[ColumnNullable]
				public System.DateTime? _DATE_CHANGE { get; set; }
					[Column]
				public string _BASENAME { get; set; }
								[ColumnNullable]
				public Int32? _PDM_ID { get; set; }
							[Column]
				public int _WF_STATE { get; set; }
							[Column]
				public int _IS_TYPICAL { get; set; }
								[ColumnNullable]
				public Int32? _ID_BASEPROC { get; set; }
					[Column]
				public string _TASK { get; set; }
								[ColumnNullable]
				public System.DateTime? _DATE_START { get; set; }
								[ColumnNullable]
				public System.DateTime? _DATE_STOP { get; set; }
							[Column]
				public int _LOCKED { get; set; }
					[Column]
				public string _LOCKED_NAME { get; set; }
								[ColumnNullable]
				public Int32? _PARENT_ID_ROUTE { get; set; }
								[ColumnNullable]
				public Int32? _RESULT_CODE { get; set; }
					[Column]
				public string _PDM_TYPE { get; set; }
					[Column]
				public string _PDM_PRODUCT { get; set; }
					[Column]
				public string _PDM_VERSION { get; set; }
					[Column]
				public string _PDM_STATE { get; set; }
								[ColumnNullable]
				public Int32? _PDM_ISDOCUMENT { get; set; }
								[ColumnNullable]
				public Int32? _PDM_ACCESSLEVEL { get; set; }
								[ColumnNullable]
				public Int32? _PDM_LOCKED { get; set; }
						}
		/// <summary>
		/// Holds a single string. Nothing in the class checks that its content is well-formed XML.
		/// </summary>
		internal class DtoWFV_GetXMLOfBP
		{
			[Column]
				public string _XML { get; set; }
						}
		/// <summary>
		/// Each auditor is a user id with a login name, full name and mail text.
		/// </summary>
		internal class DtoWFV_GetBProcAuditors
		{
			[Column]
				public int _ID_USER { get; set; }
					[Column]
				public string _USERNAME { get; set; }
					[Column]
				public string _FULLNAME { get; set; }
					[Column]
				public string _MAIL { get; set; }
						}
		/// <summary>
		/// All four fields are non-nullable ints, so _NUMB and the type fields read 0 when unset.
		/// </summary>
		internal class DtoWFV_GetRouteItems
		{
			[Column]
				public int _ID_ELEM { get; set; }
							[Column]
				public int _ELEM_TYPE { get; set; }
							[Column]
				public int _NUMB { get; set; }
							[Column]
				public int _ELEM_SUBTYPE { get; set; }
						}
		
	
	
}
