/*
 * Extension methods on DbSession for measures in the md_measures schema and for binding them to
 * attributes and to links between types. The CED_ methods add, edit or delete a measure, attach or
 * detach a measure to an attribute or link, and set default units, each through ExecuteCommand
 * with no result. The CVI_ methods build a query with CreateQuery and return whatever the caller's
 * executor makes of it. Every method pairs a SQL Server text in dbo with a PostgreSQL text in
 * md_measures whose :name: placeholders match the keys of the QueryParameters it builds. Most
 * writers name things by strings, while the readers and a few writers take integer ids.
 */
namespace Welletec.Plm.AppServer
{
    using System;
    using System.Data;
    using Welletec.Plm.DbAccess;

    /// <summary>
    /// Wrappers of the measures (by their code in the MDM classifier of units) and of the measures of
    /// attributes and of links between types, with their default units.
    /// </summary>
    internal static partial class DbLoodsmanSession
    {
        /// <summary>
        /// Creates a measure from a guid string and a display text; the method is void, so the new
        /// measure's id, which CED_EditMeasure and CED_DelMeasure need, is not returned here.
        /// </summary>
        public static void CED_AddMeasure(this DbSession db, string guid, string display)
        {
            const string MSSQL = "exec dbo.prAddMeasure @p_guid = :guid:, @p_display = :display:";
            const string PGSQL = "exec md_measures.prAddMeasure(p_guid => :guid:, p_display => :display:);";
            var parameters = new QueryParameters
            {
                { "guid", DbType.String, guid },
                { "display", DbType.String, display }
            };
            db.ExecuteCommand(nameof(CED_AddMeasure), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// Both guid and display are required arguments with no optional form, so each edit call
        /// supplies both alongside the Int32 id.
        /// </summary>
        public static void CED_EditMeasure(this DbSession db, string guid, string display, int id)
        {
            const string MSSQL = "exec dbo.prEditMeasure @p_guid = :guid:, @p_display = :display:, @p_id = :id:";
            const string PGSQL = "exec md_measures.prEditMeasure(p_guid => :guid:, p_display => :display:, p_id => :id:);";
            var parameters = new QueryParameters
            {
                { "guid", DbType.String, guid },
                { "display", DbType.String, display },
                { "id", DbType.Int32, id }
            };
            db.ExecuteCommand(nameof(CED_EditMeasure), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// Deletes by the integer id alone; no guid or display is sent.
        /// </summary>
        public static void CED_DelMeasure(this DbSession db, int id)
        {
            const string MSSQL = "exec dbo.prDelMeasure @p_id = :id:";
            const string PGSQL = "exec md_measures.prDelMeasure(p_id => :id:);";
            var parameters = new QueryParameters
            {
                { "id", DbType.Int32, id }
            };
            db.ExecuteCommand(nameof(CED_DelMeasure), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// The parameter set is empty and the SQL Server text calls the procedure with no
        /// arguments, so no filter is applied here.
        /// </summary>
        public static T CVI_GetMeasures<T>(this DbSession db, Func<IDbQuery, T> executor)
        {
            const string MSSQL = "exec dbo.prGetMeasures";
            // :pCr: is the only placeholder in this PostgreSQL text and has no key in the empty
            // parameter set below.
            const string PGSQL = "exec md_measures.prGetMeasures(cr => :pCr:);";
            var parameters = new QueryParameters();
            return executor(db.CreateQuery(nameof(CVI_GetMeasures), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// Binds a measure to an attribute, both by name; isDefault is an int bound as Int32 rather
        /// than a bool, so a call with isDefault 1 sends the integer 1 to p_default unchanged.
        /// </summary>
        public static void CED_AddAttrMeasurement(this DbSession db, string attr, string measure, int isDefault)
        {
            const string MSSQL = "exec dbo.prAddAttrMeasurement @p_attr = :attr:, @p_measure = :measure:, @p_default = :default:";
            const string PGSQL = "exec md_measures.prAddAttrMeasurement(p_attr => :attr:, p_measure => :measure:, p_default => :default:);";
            var parameters = new QueryParameters
            {
                { "attr", DbType.String, attr },
                { "measure", DbType.String, measure },
                { "default", DbType.Int32, isDefault }
            };
            db.ExecuteCommand(nameof(CED_AddAttrMeasurement), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// Takes the same attr and measure strings as CED_AddAttrMeasurement but no default flag.
        /// </summary>
        public static void CED_DelAttrMeasurement(this DbSession db, string attr, string measure)
        {
            const string MSSQL = "exec dbo.prDelAttrMeasurement @p_attr = :attr:, @p_measure = :measure:";
            const string PGSQL = "exec md_measures.prDelAttrMeasurement(p_attr => :attr:, p_measure => :measure:);";
            var parameters = new QueryParameters
            {
                { "attr", DbType.String, attr },
                { "measure", DbType.String, measure }
            };
            db.ExecuteCommand(nameof(CED_DelAttrMeasurement), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// The link measurement is keyed by parent, child and link strings plus the measure; the
        /// order parent, child, link, measure, default is the same in both texts.
        /// </summary>
        public static void CED_AddLinkMeasurement(this DbSession db, string parent, string child, string link, string measure, int isDefault)
        {
            const string MSSQL = "exec dbo.prAddLinkMeasurement @p_parent = :parent:, @p_child = :child:, @p_link = :link:, @p_measure = :measure:, @p_default = :default:";
            const string PGSQL = "exec md_measures.prAddLinkMeasurement(p_parent => :parent:, p_child => :child:, p_link => :link:, p_measure => :measure:, p_default => :default:);";
            var parameters = new QueryParameters
            {
                { "parent", DbType.String, parent },
                { "child", DbType.String, child },
                { "link", DbType.String, link },
                { "measure", DbType.String, measure },
                { "default", DbType.Int32, isDefault }
            };
            db.ExecuteCommand(nameof(CED_AddLinkMeasurement), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// Takes the same four strings as CED_AddLinkMeasurement, without the default flag.
        /// </summary>
        public static void CED_DelLinkMeasurement(this DbSession db, string parent, string child, string link, string measure)
        {
            const string MSSQL = "exec dbo.prDelLinkMeasurement @p_parent = :parent:, @p_child = :child:, @p_link = :link:, @p_measure = :measure:";
            const string PGSQL = "exec md_measures.prDelLinkMeasurement(p_parent => :parent:, p_child => :child:, p_link => :link:, p_measure => :measure:);";
            var parameters = new QueryParameters
            {
                { "parent", DbType.String, parent },
                { "child", DbType.String, child },
                { "link", DbType.String, link },
                { "measure", DbType.String, measure }
            };
            db.ExecuteCommand(nameof(CED_DelLinkMeasurement), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// Takes the attribute as an Int32 id, unlike the attribute write methods above, which pass
        /// it by name.
        /// </summary>
        public static T CVI_GetAttrEntitys<T>(this DbSession db, int idAttr, Func<IDbQuery, T> executor)
        {
            const string MSSQL = "exec dbo.prGetAttrEntitys @p_idAttr = :idAttr:";
            const string PGSQL = "exec md_measures.prGetAttrEntitys(p_idAttr => :idAttr:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "idAttr", DbType.Int32, idAttr }
            };
            return executor(db.CreateQuery(nameof(CVI_GetAttrEntitys), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// Mixes ids and a name: parent and child are Int32 while the link is a string, whereas
        /// CED_AddLinkMeasurement passes all three as strings.
        /// </summary>
        public static T CVI_GetTypeTypeEntitys<T>(this DbSession db, int idParent, int idChild, string linkName, Func<IDbQuery, T> executor)
        {
            const string MSSQL = "exec dbo.prGetTypeTypeEntitys @p_idParent = :idParent:, @p_idChild = :idChild:, @p_linkName = :linkName:";
            const string PGSQL = "exec md_measures.prGetTypeTypeEntitys(p_idParent => :idParent:, p_idChild => :idChild:, p_linkName => :linkName:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "idParent", DbType.Int32, idParent },
                { "idChild", DbType.Int32, idChild },
                { "linkName", DbType.String, linkName }
            };
            return executor(db.CreateQuery(nameof(CVI_GetTypeTypeEntitys), MSSQL, PGSQL, parameters));
        }

        /// <summary>
        /// Addresses the attribute-measure pair by the same attr and measure strings as
        /// CED_AddAttrMeasurement and adds a unit string.
        /// </summary>
        public static void CED_SetAttrMeasurementDefaultUnit(this DbSession db, string attr, string measure, string unit)
        {
            const string MSSQL = "exec dbo.prSetAttrMeasurementDefaultUnit @p_attr = :attr:, @p_measure = :measure:, @p_unit = :unit:";
            const string PGSQL = "exec md_measures.prSetAttrMeasurementDefaultUnit(p_attr => :attr:, p_measure => :measure:, p_unit => :unit:);";
            var parameters = new QueryParameters
            {
                { "attr", DbType.String, attr },
                { "measure", DbType.String, measure },
                { "unit", DbType.String, unit }
            };
            db.ExecuteCommand(nameof(CED_SetAttrMeasurementDefaultUnit), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// The same pattern as the attribute version, but the pair is named by parent, child, link
        /// and measure; all five values are strings, bound in the same order in both texts.
        /// </summary>
        public static void CED_SetLinkMeasurementDefaultUnit(this DbSession db, string parent, string child, string link, string measure, string unit)
        {
            const string MSSQL = "exec dbo.prSetLinkMeasurementDefaultUnit @p_parent = :parent:, @p_child = :child:, @p_link = :link:, @p_measure = :measure:, @p_unit = :unit:";
            const string PGSQL = "exec md_measures.prSetLinkMeasurementDefaultUnit(p_parent => :parent:, p_child => :child:, p_link => :link:, p_measure => :measure:, p_unit => :unit:);";
            var parameters = new QueryParameters
            {
                { "parent", DbType.String, parent },
                { "child", DbType.String, child },
                { "link", DbType.String, link },
                { "measure", DbType.String, measure },
                { "unit", DbType.String, unit }
            };
            db.ExecuteCommand(nameof(CED_SetLinkMeasurementDefaultUnit), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// The key puts a type string in front of attr and measure, so the unit is given per type
        /// and attribute rather than per attribute alone; all four values are strings.
        /// </summary>
        public static void CED_SetOverrideTypeAndAttributeMeasurementDefaultUnit(this DbSession db, string type, string attr, string measure, string unit)
        {
            const string MSSQL = "exec dbo.prSetOverrideTypeAndAttributeMeasurementDefaultUnit @p_type = :type:, @p_attr = :attr:, @p_measure = :measure:, @p_unit = :unit:";
            const string PGSQL = "exec md_measures.prSetOverrideTypeAndAttributeMeasurementDefaultUnit(p_type => :type:, p_attr => :attr:, p_measure => :measure:, p_unit => :unit:);";
            var parameters = new QueryParameters
            {
                { "type", DbType.String, type },
                { "attr", DbType.String, attr },
                { "measure", DbType.String, measure },
                { "unit", DbType.String, unit }
            };
            db.ExecuteCommand(nameof(CED_SetOverrideTypeAndAttributeMeasurementDefaultUnit), MSSQL, PGSQL, parameters);
        }

        /// <summary>
        /// The type pair here is one Int32, typeAndTypeId, instead of the parent, child and link
        /// strings of CED_SetLinkMeasurementDefaultUnit; attr, measure and unit stay strings.
        /// </summary>
        public static void CED_SetOverrideTypesLinkAttrMeasurementDefaultUnit(this DbSession db, int typeAndTypeId, string attr, string measure, string unit)
        {
            const string MSSQL = "exec dbo.prSetOverrideTypesLinkAttrMeasurementDefaultUnit @p_typeAndTypeId = :typeAndTypeId:, @p_attr = :attr:, @p_measure = :measure:, @p_unit = :unit:";
            const string PGSQL = "exec md_measures.prSetOverrideTypesLinkAttrMeasurementDefaultUnit(p_typeAndTypeId => :typeAndTypeId:, p_attr => :attr:, p_measure => :measure:, p_unit => :unit:);";
            var parameters = new QueryParameters
            {
                { "typeAndTypeId", DbType.Int32, typeAndTypeId },
                { "attr", DbType.String, attr },
                { "measure", DbType.String, measure },
                { "unit", DbType.String, unit }
            };
            db.ExecuteCommand(nameof(CED_SetOverrideTypesLinkAttrMeasurementDefaultUnit), MSSQL, PGSQL, parameters);
        }
    }
}
