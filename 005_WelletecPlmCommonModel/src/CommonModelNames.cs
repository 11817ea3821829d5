namespace Welletec.Plm.CommonModel
{
    /// <summary>
    /// В этом классе перечислены константы имен атрибутов(только те, которыми оперирует клиент, они должны быть согл. с бд 
    /// и клиентом Manager). Также здесь перечислены константы имен специальных свойств модели и других объектов.
    /// </summary>
	public static class CommonModelNames
	{
		#region logical values
		/// <summary>
		/// IsTrue and the boolean properties of objects and links compare flags case-insensitively,
		/// so "true" also counts.
		/// </summary>
		public const string TRUE = "TRUE";
		public const string FALSE= "FALSE";
		#endregion

		#region имена атрибутов данных
		/// <summary>
		/// These are const, so their values are copied into every compiled caller. Changing one
		/// means rebuilding all assemblies that use it and keeping it matched with the database and
		/// the Manager client.
		/// </summary>
		public const string TYPE = "TYPE";
		public const string PRODUCT = "PRODUCT"; // NAME of OBJECT
		public const string VERSION = "VERSION";
		public const string STATE = "STATE";
		/// <summary>
		/// Атрибут прав на объект в контексте текущего пользователя (принимает значение одной или нескольких буквенных меток: NT - Not taken, TS - Taken by self ID, TH - Taken by other, NP - No permission, CE - Change entry, ER - Endangered object)
		/// </summary>
		public const string ACCESSLEVEL = "ACCESSLEVEL";
		/// <summary>
		/// Атрибут идентификатора владельца объекта (ACCESSLEVEL=TS)
		/// </summary>
		public const string LOCK_ID = "LOCK_ID";
		/// <summary>
		/// Атрибут признака, занят ли хотя бы один из экземпляров PDM объекта другим пользователем (для ACCESSLEVEL = TS этот атрибут имеет значение TRUE и указывает на то, что по крайней мере один из экземпляров PDM объекта занят другим пользователем)
		/// </summary>
		public const string LOCKED = "LOCKED";
		/// <summary>
		/// Атрибут имени пользователя, который занял объект (ACCESSLEVEL = TS)
		/// </summary>
		public const string LOCK_NAME = "LOCK_NAME";
		/// <summary>
		/// Атрибут полного имени пользователя, который занял объект (ACCESSLEVEL = TS)
		/// </summary>
		public const string LOCK_FULLNAME = "LOCK_FULLNAME";
		public const string CHANGE_GROUP = "CHANGE_GROUP";
		public const string CHANGE_VARIANT = "CHANGE_VARIANT";
		public const string NAME = "NAME";
		public const string ACTIVE = "ACTIVE";
		public const string CHANGE_TYPE = "CHANGE_TYPE";
		public const string DEFAULT = "DEFAULT";
		public const string INVERSE = "INVERSE";
		public const string REQ_RETURN = "REQ_RETURN";
		public const string REQ_BLOBS = "REQ_BLOBS";
		public const string GET_CHANGE_GROUPS = "GET_CHANGE_GROUPS";
		public const string DISPLAYNAME = "DISPLAYNAME";
		public const string DOCUMENT = "DOCUMENT";
		// атрибут позиции: SKIP - скрыть позицию в структуре CAD
		public const string SKIP = "SKIP";
		public const string SVDATETIME = "SVDATETIME";
		public const string SVREVID = "SVREVID";
		public const string SVEXT = "SVEXT";
		public const string FILENAME = "FILENAME";
		public const string FILEPATH = "FILEPATH";
		public const string MODIFIED = "MODIFIED";
		public const string UTC_FILEDATE = "UTC_FILEDATE";
		// указывает на то, что данный объект/связь исключен из расчета объемов
		public const string EXCLUDED = "EXCLUDED";
		public const string QUANTITY_MIN = "QUANTITY_MIN";
		/// <summary>
		/// The maximum uses the attribute name QUANTITY, the same one MLink.AddEntry writes;
		/// QUANTITY_MIN is the lower bound.
		/// </summary>
		public const string QUANTITY_MAX = "QUANTITY";
		public const string MAIN_OBJECT = "MAIN_OBJECT";
		public const string PLMKEY = "PLMKEY";
		public const string FAMILYKEY = "FAMILYKEY";
		public const string CADKEY = "CADKEY";
		/// <summary>
		/// The constant name and its value differ: the attribute itself is called
		/// REPRESENTATIONKEY.
		/// </summary>
		public const string PRESENTATIONKEY = "REPRESENTATIONKEY";
		public const string CADPLACEMENT = "CADPLACEMENT";
		#endregion

        #region имена типов связей
		// link types
		public const string CHANGE_AFFECTS_ON_LINK = "CHANGE_AFFECTS_ON";
		public const string CHANGE_CONTAINS_LINK = "CHANGE_CONTAINS";
		/// <summary>
		/// Link type values are stored verbatim in the TYPE attribute, spaces and case included;
		/// "link" and "Link" differ between these values.
		/// </summary>
		public const string DOCUMENT_FILE_LINK = "Document-File link";
		public const string DOCUMENT_PREVIEWFILE_LINK = "Document-PreviewFile Link";
		public const string ENTRY_LINK = "Entry Link";
		#endregion

        #region оригинальные атрибуты
		public const string ORIGINAL_ATTR_VALUE_PREFIX = "ORIGINAL_";
		/// <summary>
		/// Built as the prefix plus the attribute name, giving ORIGINAL_PRODUCT.
		/// </summary>
		public const string ORIGINAL_PRODUCT = ORIGINAL_ATTR_VALUE_PREFIX + PRODUCT;
		#endregion

        #region константы эффективности
		/// <summary>
		/// [EffectivityObject].[Type]
		/// </summary>
		public const string EFFECTIVITY_OBJECT_TYPE = "DynamicStructure";
		/// <summary>
		/// [link].[TYPE]
		/// </summary>
		public const string EFFECTIVITY_PARAMS_LINK_NAME = "Parameters";
		/// <summary>
		/// [link].[TYPE]
		/// </summary>
		public const string STATE_CONDITION = "StateCondition";
		/// <summary>
		/// [link].[ANY_VALUE]
		/// </summary>
		public const string ANY_VALUE = "ANY_VALUE";
		/// <summary>
		/// [link].[RULE_ID]
		/// </summary>
		public const string RULE_ID = "RULE_ID";
		/// <summary>
        /// [StructureEffectivity].[FINAL_PRODUCT_ID]
		/// </summary>
		public const string FINAL_PRODUCT_ID = "FINAL_PRODUCT_ID";
		/// <summary>
		/// [StructureEffectivity].[CONFIGURATION_VERSION_ID]
		/// </summary>
		public const string CONFIGURATION_VERSION_ID = "CONFIGURATION_VERSION_ID";
		/// <summary>
		/// [StructureEffectivity].[RETURN_OBJECTS_WITHOUT_PASSED_VERSIONS]
		/// </summary>
		public const string RETURN_OBJECTS_WITHOUT_PASSED_VERSIONS = "RETURN_OBJECTS_WITHOUT_PASSED_VERSIONS";
		/// <summary>
		/// [StructureEffectivity].[FIX_STRUCTURE]
		/// </summary>
		public const string FIX_STRUCTURE = "FIX_STRUCTURE";
		/// <summary>
		/// [StructureEffectivity].[USE_INTEGRATION_CONTEXT]
		/// </summary>
		public const string USE_INTEGRATION_CONTEXT = "USE_INTEGRATION_CONTEXT";
		public const string STRUCTURE_CONFLICT = "STRUCTURE_CONFLICT";
		public const string VERSION_CONFLICT = "VERSION_CONFLICT";
		public const string PATH_TO_OBJECT = "PATH_TO_OBJECT";
		public const string VERSION_IN_MODEL = "VERSION_IN_MODEL";
		public const string VERSION_IN_TREE = "VERSION_IN_TREE";
		/// <summary>
		/// Several values here are Russian text rather than upper-case keys. The binary format
		/// carries them as UTF-16 like any other string.
		/// </summary>
		public const string NO_VERSIONS_SELECTED = "Версия не подобрана";
		public const string NO_VERSIONS_PASSED = "NO_VERSIONS_PASSED";
		#endregion
		public const string INSERT_IDS = "Идентификаторы вставок";
		public const string PLACEMENT = "Placement";
		public const string PRESENTATION_IDS = "Идентификаторы представлений";
		public const string PRESENTATION_ID = "Идентификатор представления";
		public const string EXT_FILE = "Тип файла";
		public const string LINK_PREVIEW_FILENAME = "Link-PreviewFilename";

		/// <summary>
		/// A null or missing attribute value gives false without an exception.
		/// </summary>
		public static bool IsTrue(string prop)
		{
			return string.Equals(prop, TRUE, StringComparison.OrdinalIgnoreCase);
		}
	}
}
