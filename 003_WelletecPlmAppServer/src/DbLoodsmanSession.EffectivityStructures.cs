/*
 * Wraps the procedures in the dt_effectivity schema and the dbo equivalents that work on version
 * structures, abs links, and the effectivity and attribute values attached to them. They also
 * build trees and linked-object lists filtered by an effectivity rule. Writes go through
 * ExecuteCommand, and three of them (PROC_AddAbsLink, PROC_AddAbsLinkEff and the creation
 * wrappers) return an integer from the pResult output parameter. Reads build an untyped query that
 * the caller's executor reads. The ids returned by PROC_AddAbsLink and PROC_AddAbsLinkEff are the
 * ones the delete, get, set, fix and unfix wrappers take back.
 */
namespace Welletec.Plm.AppServer
{
   using System;
   using System.Data;
   using Welletec.Plm.DbAccess;

   /// <summary>
   /// Wrappers of the structures of versions, their occurrences and abs links and the evaluation of effectivity rules
   /// (Database/versions_structures.sql). A path is comma-separated link ids, quick parameter values a JSON array.
   /// </summary>
   internal static partial class DbLoodsmanSession
   {
      /// <summary>
      /// Reads the structures of version versionId. The executor decides how the rows are read and
      /// what is returned.
      /// </summary>
      public static T PROC_GetVersionStructures<T>(this DbSession db, int versionId, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetVersionStructures @p_inIdVersion = :versionId:";
         const string PGSQL = "exec dt_effectivity.prGetVersionStructures(p_inIdVersion => :versionId:, cr => :pCr:);";
         var parameters = new QueryParameters { { "versionId", DbType.Int32, versionId } };
         return executor(db.CreateQuery(nameof(PROC_GetVersionStructures), MSSQL, PGSQL, parameters));
      }

      /// <summary>
      /// Takes the same versionId argument as PROC_GetVersionStructures but calls
      /// prGetVersionStructure, the singular procedure.
      /// </summary>
      public static T PROC_GetVersionStructure<T>(this DbSession db, int versionId, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetVersionStructure @p_inIdVersion = :versionId:";
         const string PGSQL = "exec dt_effectivity.prGetVersionStructure(p_inIdVersion => :versionId:, cr => :pCr:);";
         var parameters = new QueryParameters { { "versionId", DbType.Int32, versionId } };
         return executor(db.CreateQuery(nameof(PROC_GetVersionStructure), MSSQL, PGSQL, parameters));
      }

      /// <summary>
      /// Reads the next states of the structure structureId. The PostgreSQL text binds the cr
      /// argument to pCr, as every read in this class does.
      /// </summary>
      public static T PROC_GetStructureNextStates<T>(this DbSession db, int structureId, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetStructureNextStates @p_inIdStructure = :structureId:";
         const string PGSQL = "exec dt_effectivity.prGetStructureNextStates(p_inIdStructure => :structureId:, cr => :pCr:);";
         var parameters = new QueryParameters { { "structureId", DbType.Int32, structureId } };
         return executor(db.CreateQuery(nameof(PROC_GetStructureNextStates), MSSQL, PGSQL, parameters));
      }

      /// <summary>
      /// Reads placement effectivities for a link and abs link pair. Both ids are sent as Int32 and
      /// neither is optional at this level.
      /// </summary>
      public static T PROC_GetPlaceEffs<T>(this DbSession db, int linkId, int absLinkId, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetPlaceEffs @p_inIdLink = :linkId:, @p_inIdAbsLink = :absLinkId:";
         const string PGSQL = "exec dt_effectivity.prGetPlaceEffs(p_inIdLink => :linkId:, p_inIdAbsLink => :absLinkId:, cr => :pCr:);";
         var parameters = new QueryParameters { { "linkId", DbType.Int32, linkId }, { "absLinkId", DbType.Int32, absLinkId } };
         return executor(db.CreateQuery(nameof(PROC_GetPlaceEffs), MSSQL, PGSQL, parameters));
      }

      /// <summary>
      /// Creates an abs link from path, given as a string, and returns the integer the procedure
      /// writes to pResult. That value is what PROC_DelAbsLink, PROC_GetAbsLinkEffs and the other
      /// absLinkId wrappers accept.
      /// </summary>
      public static int PROC_AddAbsLink(this DbSession db, string path)
      {
         const string MSSQL = "exec dbo.prAddAbsLink @p_stPath = :path:, @p_result = :pResult: out";
         const string PGSQL = "exec dt_effectivity.prAddAbsLink(p_stPath => :path:, p_result => :pResult:);";
         var parameters = new QueryParameters { { "path", DbType.String, path }, { "pResult", ParameterDirection.Output, DbType.Int32 } };
         return db.ExecuteCommand(nameof(PROC_AddAbsLink), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
      }

      /// <summary>
      /// Deletes the abs link absLinkId and returns nothing.
      /// </summary>
      public static void PROC_DelAbsLink(this DbSession db, int absLinkId)
      {
         const string MSSQL = "exec dbo.prDelAbsLink @p_inIdAbsLink = :absLinkId:";
         const string PGSQL = "exec dt_effectivity.prDelAbsLink(p_inIdAbsLink => :absLinkId:);";
         var parameters = new QueryParameters { { "absLinkId", DbType.Int32, absLinkId } };
         db.ExecuteCommand(nameof(PROC_DelAbsLink), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// Reads the abs links of the link linkId through the caller's executor.
      /// </summary>
      public static T PROC_GetAbsLinks<T>(this DbSession db, int linkId, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetAbsLinks @p_inIdLink = :linkId:";
         const string PGSQL = "exec dt_effectivity.prGetAbsLinks(p_inIdLink => :linkId:, cr => :pCr:);";
         var parameters = new QueryParameters { { "linkId", DbType.Int32, linkId } };
         return executor(db.CreateQuery(nameof(PROC_GetAbsLinks), MSSQL, PGSQL, parameters));
      }

      /// <summary>
      /// Attaches effectivity type effTypeId to abs link absLinkId for version versionId and
      /// returns the pResult integer. PROC_DelAbsLinkEff takes that integer as its effId.
      /// </summary>
      public static int PROC_AddAbsLinkEff(this DbSession db, int absLinkId, int effTypeId, int versionId)
      {
         const string MSSQL = "exec dbo.prAddAbsLinkEff @p_inIdAbsLink = :absLinkId:, @p_inIdEffType = :effTypeId:, @p_inIdVersion = :versionId:, @p_result = :pResult: out";
         const string PGSQL = "exec dt_effectivity.prAddAbsLinkEff(p_inIdAbsLink => :absLinkId:, p_inIdEffType => :effTypeId:, p_inIdVersion => :versionId:, p_result => :pResult:);";
         var parameters = new QueryParameters { { "absLinkId", DbType.Int32, absLinkId }, { "effTypeId", DbType.Int32, effTypeId }, { "versionId", DbType.Int32, versionId }, { "pResult", ParameterDirection.Output, DbType.Int32 } };
         return db.ExecuteCommand(nameof(PROC_AddAbsLinkEff), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
      }

      /// <summary>
      /// Removes one abs link effectivity by the id that PROC_AddAbsLinkEff returned.
      /// </summary>
      public static void PROC_DelAbsLinkEff(this DbSession db, int effId)
      {
         const string MSSQL = "exec dbo.prDelAbsLinkEff @p_inIdEff = :effId:";
         const string PGSQL = "exec dt_effectivity.prDelAbsLinkEff(p_inIdEff => :effId:);";
         var parameters = new QueryParameters { { "effId", DbType.Int32, effId } };
         db.ExecuteCommand(nameof(PROC_DelAbsLinkEff), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// Reads the effectivities of an abs link for a given version, keyed by the same pair that
      /// PROC_AddAbsLinkEff uses.
      /// </summary>
      public static T PROC_GetAbsLinkEffs<T>(this DbSession db, int absLinkId, int versionId, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetAbsLinkEffs @p_inIdAbsLink = :absLinkId:, @p_inIdVersion = :versionId:";
         const string PGSQL = "exec dt_effectivity.prGetAbsLinkEffs(p_inIdAbsLink => :absLinkId:, p_inIdVersion => :versionId:, cr => :pCr:);";
         var parameters = new QueryParameters { { "absLinkId", DbType.Int32, absLinkId }, { "versionId", DbType.Int32, versionId } };
         return executor(db.CreateQuery(nameof(PROC_GetAbsLinkEffs), MSSQL, PGSQL, parameters));
      }

      /// <summary>
      /// Reads the effectivity attribute values of an abs link for a version, with the same
      /// arguments as PROC_GetAbsLinkEffs but calling a different procedure.
      /// </summary>
      public static T PROC_GetAbsLinkEffAttrValues<T>(this DbSession db, int absLinkId, int versionId, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetAbsLinkEffAttrValues @p_inIdAbsLink = :absLinkId:, @p_inIdVersion = :versionId:";
         const string PGSQL = "exec dt_effectivity.prGetAbsLinkEffAttrValues(p_inIdAbsLink => :absLinkId:, p_inIdVersion => :versionId:, cr => :pCr:);";
         var parameters = new QueryParameters { { "absLinkId", DbType.Int32, absLinkId }, { "versionId", DbType.Int32, versionId } };
         return executor(db.CreateQuery(nameof(PROC_GetAbsLinkEffAttrValues), MSSQL, PGSQL, parameters));
      }

      /// <summary>
      /// Sets or deletes the attribute attrName on an abs link. The value is sent as text in value,
      /// as bytes in content, or both, together with a unit string. The delete flag travels to the
      /// procedure as a boolean and is not checked here.
      /// </summary>
      public static void PROC_SetAbsLinkAttrValue(this DbSession db, int absLinkId, string attrName, string value, byte[] content, string unitId, bool delete)
      {
         const string MSSQL = "exec dbo.prSetAbsLinkAttrValue @p_inIdAbsLink = :absLinkId:, @p_stAttrName = :attrName:, @p_stValue = :value:, @p_binContent = :content:, @p_stUnit = :unitId:, @p_biDelete = :delete:";
         const string PGSQL = "exec dt_effectivity.prSetAbsLinkAttrValue(p_inIdAbsLink => :absLinkId:, p_stAttrName => :attrName:, p_stValue => :value:, p_binContent => :content:, p_stUnit => :unitId:, p_biDelete => :delete:);";
         var parameters = new QueryParameters { { "absLinkId", DbType.Int32, absLinkId }, { "attrName", DbType.String, attrName }, { "value", DbType.String, value }, { "content", DbType.Binary, content }, { "unitId", DbType.String, unitId }, { "delete", DbType.Boolean, delete } };
         db.ExecuteCommand(nameof(PROC_SetAbsLinkAttrValue), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// Reads the values of the attribute attrName on an abs link, so it takes a name where
      /// PROC_SetAbsLinkAttrValue writes them.
      /// </summary>
      public static T PROC_GetAbsLinkAttrValues<T>(this DbSession db, int absLinkId, string attrName, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetAbsLinkAttrValues @p_inIdAbsLink = :absLinkId:, @p_stAttrName = :attrName:";
         const string PGSQL = "exec dt_effectivity.prGetAbsLinkAttrValues(p_inIdAbsLink => :absLinkId:, p_stAttrName => :attrName:, cr => :pCr:);";
         var parameters = new QueryParameters { { "absLinkId", DbType.Int32, absLinkId }, { "attrName", DbType.String, attrName } };
         return executor(db.CreateQuery(nameof(PROC_GetAbsLinkAttrValues), MSSQL, PGSQL, parameters));
      }

      /// <summary>
      /// Calls prFixAbsLink with a context, abs link and version. PROC_UnfixAbsLink takes the same
      /// context and abs link without a version.
      /// </summary>
      public static void PROC_FixAbsLink(this DbSession db, int contextId, int absLinkId, int versionId)
      {
         const string MSSQL = "exec dbo.prFixAbsLink @p_inIdContext = :contextId:, @p_inIdAbsLink = :absLinkId:, @p_inIdVersion = :versionId:";
         const string PGSQL = "exec dt_effectivity.prFixAbsLink(p_inIdContext => :contextId:, p_inIdAbsLink => :absLinkId:, p_inIdVersion => :versionId:);";
         var parameters = new QueryParameters { { "contextId", DbType.Int32, contextId }, { "absLinkId", DbType.Int32, absLinkId }, { "versionId", DbType.Int32, versionId } };
         db.ExecuteCommand(nameof(PROC_FixAbsLink), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// Calls prUnfixAbsLink for a context and abs link pair and returns nothing.
      /// </summary>
      public static void PROC_UnfixAbsLink(this DbSession db, int contextId, int absLinkId)
      {
         const string MSSQL = "exec dbo.prUnfixAbsLink @p_inIdContext = :contextId:, @p_inIdAbsLink = :absLinkId:";
         const string PGSQL = "exec dt_effectivity.prUnfixAbsLink(p_inIdContext => :contextId:, p_inIdAbsLink => :absLinkId:);";
         var parameters = new QueryParameters { { "contextId", DbType.Int32, contextId }, { "absLinkId", DbType.Int32, absLinkId } };
         db.ExecuteCommand(nameof(PROC_UnfixAbsLink), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// Builds the tree for a version under rule ruleId and end product finalProductId, starting
      /// from path, with quick values and a context. The down, up and horizontal arguments are
      /// passed as strings, and exact and onlyPassed as booleans. All eleven placeholders appear in
      /// the same order in both texts.
      /// </summary>
      public static T PROC_GetDynamicTree<T>(this DbSession db, int versionId, int ruleId, int finalProductId, string path, string quick, int contextId, string down, string up, string horizontal, bool exact, bool onlyPassed, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetDynamicTree @p_inIdVersion = :versionId:, @p_inIdRule = :ruleId:, @p_inIdFinal = :finalProductId:, @p_stPath = :path:, @p_jsQuick = :quick:, @p_inIdContext = :contextId:, @p_stDown = :down:, @p_stUp = :up:, @p_stHorizontal = :horizontal:, @p_biExact = :exact:, @p_biOnlyPassed = :onlyPassed:";
         const string PGSQL = "exec dt_effectivity.prGetDynamicTree(p_inIdVersion => :versionId:, p_inIdRule => :ruleId:, p_inIdFinal => :finalProductId:, p_stPath => :path:, p_jsQuick => :quick:, p_inIdContext => :contextId:, p_stDown => :down:, p_stUp => :up:, p_stHorizontal => :horizontal:, p_biExact => :exact:, p_biOnlyPassed => :onlyPassed:, cr => :pCr:);";
         var parameters = new QueryParameters { { "versionId", DbType.Int32, versionId }, { "ruleId", DbType.Int32, ruleId }, { "finalProductId", DbType.Int32, finalProductId }, { "path", DbType.String, path }, { "quick", DbType.String, quick }, { "contextId", DbType.Int32, contextId }, { "down", DbType.String, down }, { "up", DbType.String, up }, { "horizontal", DbType.String, horizontal }, { "exact", DbType.Boolean, exact }, { "onlyPassed", DbType.Boolean, onlyPassed } };
         return executor(db.CreateQuery(nameof(PROC_GetDynamicTree), MSSQL, PGSQL, parameters));
      }

      /// <summary>
      /// Uses the same arguments as PROC_GetDynamicTree without onlyPassed and calls
      /// prGetDynamicLinkedObjects, so the two can share most of the caller's argument set.
      /// </summary>
      public static T PROC_GetDynamicLinkedObjects<T>(this DbSession db, int versionId, int ruleId, int finalProductId, string path, string quick, int contextId, string down, string up, string horizontal, bool exact, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetDynamicLinkedObjects @p_inIdVersion = :versionId:, @p_inIdRule = :ruleId:, @p_inIdFinal = :finalProductId:, @p_stPath = :path:, @p_jsQuick = :quick:, @p_inIdContext = :contextId:, @p_stDown = :down:, @p_stUp = :up:, @p_stHorizontal = :horizontal:, @p_biExact = :exact:";
         const string PGSQL = "exec dt_effectivity.prGetDynamicLinkedObjects(p_inIdVersion => :versionId:, p_inIdRule => :ruleId:, p_inIdFinal => :finalProductId:, p_stPath => :path:, p_jsQuick => :quick:, p_inIdContext => :contextId:, p_stDown => :down:, p_stUp => :up:, p_stHorizontal => :horizontal:, p_biExact => :exact:, cr => :pCr:);";
         var parameters = new QueryParameters { { "versionId", DbType.Int32, versionId }, { "ruleId", DbType.Int32, ruleId }, { "finalProductId", DbType.Int32, finalProductId }, { "path", DbType.String, path }, { "quick", DbType.String, quick }, { "contextId", DbType.Int32, contextId }, { "down", DbType.String, down }, { "up", DbType.String, up }, { "horizontal", DbType.String, horizontal }, { "exact", DbType.Boolean, exact } };
         return executor(db.CreateQuery(nameof(PROC_GetDynamicLinkedObjects), MSSQL, PGSQL, parameters));
      }

      /// <summary>
      /// Sends the root settings for a tree of version, rule and end product, with quick values and
      /// includeRoot and onlyPassed flags. It returns nothing, unlike the tree reads.
      /// </summary>
      public static void PROC_SetDynamicTreeRoot(this DbSession db, int versionId, int ruleId, int finalProductId, string quick, bool includeRoot, bool onlyPassed)
      {
         const string MSSQL = "exec dbo.prSetDynamicTreeRoot @p_inIdVersion = :versionId:, @p_inIdRule = :ruleId:, @p_inIdFinal = :finalProductId:, @p_jsQuick = :quick:, @p_biIncludeRoot = :includeRoot:, @p_biOnlyPassed = :onlyPassed:";
         const string PGSQL = "exec dt_effectivity.prSetDynamicTreeRoot(p_inIdVersion => :versionId:, p_inIdRule => :ruleId:, p_inIdFinal => :finalProductId:, p_jsQuick => :quick:, p_biIncludeRoot => :includeRoot:, p_biOnlyPassed => :onlyPassed:);";
         var parameters = new QueryParameters { { "versionId", DbType.Int32, versionId }, { "ruleId", DbType.Int32, ruleId }, { "finalProductId", DbType.Int32, finalProductId }, { "quick", DbType.String, quick }, { "includeRoot", DbType.Boolean, includeRoot }, { "onlyPassed", DbType.Boolean, onlyPassed } };
         db.ExecuteCommand(nameof(PROC_SetDynamicTreeRoot), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// Checks an object by effectivity rule. The type and product are given as strings, not ids,
      /// together with the rule, context, quick values and rootVersionId. The rows come back
      /// through the caller's executor.
      /// </summary>
      public static T PROC_CheckObjectByEffRule<T>(this DbSession db, string typeName, string product, int ruleId, int contextId, string quick, int rootVersionId, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prCheckObjectByEffRule @p_stType = :typeName:, @p_stProduct = :product:, @p_inIdRule = :ruleId:, @p_inIdContext = :contextId:, @p_jsQuick = :quick:, @p_inIdRoot = :rootVersionId:";
         const string PGSQL = "exec dt_effectivity.prCheckObjectByEffRule(p_stType => :typeName:, p_stProduct => :product:, p_inIdRule => :ruleId:, p_inIdContext => :contextId:, p_jsQuick => :quick:, p_inIdRoot => :rootVersionId:, cr => :pCr:);";
         var parameters = new QueryParameters { { "typeName", DbType.String, typeName }, { "product", DbType.String, product }, { "ruleId", DbType.Int32, ruleId }, { "contextId", DbType.Int32, contextId }, { "quick", DbType.String, quick }, { "rootVersionId", DbType.Int32, rootVersionId } };
         return executor(db.CreateQuery(nameof(PROC_CheckObjectByEffRule), MSSQL, PGSQL, parameters));
      }
   }
}
