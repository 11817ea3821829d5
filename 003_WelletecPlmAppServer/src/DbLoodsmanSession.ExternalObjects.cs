/*
 * Wraps the external-object configuration procedures as extension methods on DbSession, one
 * procedure per method. Each method pairs a SQL Server text in the dbo schema with a PostgreSQL
 * text in md_bo. Writers build QueryParameters and call ExecuteCommand, and those that create
 * something read an int back from the pResult output. Readers build a query with CreateQuery, pass
 * it to a caller-supplied executor and return whatever that executor returns. Most binding rules
 * are addressed by type name plus group and concept names, while independent attribute rules and
 * link quantity rule order use a numeric id, and no method checks its arguments before sending
 * them.
 */
namespace Welletec.Plm.AppServer
{
   using System;
   using System.Data;
   using Welletec.Plm.DbAccess;

   /// <summary>
   /// Wrappers of the external objects configuration (Database/metadata7.sql): the BO servers, the types integrated with
   /// or classified in the external catalogue, and the rules binding a type, its key attribute, states, links, link
   /// quantities and attributes to the catalogue's concepts.
   /// </summary>
   internal static partial class DbLoodsmanSession
   {
      /// <summary>
      /// Sends name, version, options and connection string in one command and reads nothing back.
      /// inOptions travels as Int32 and is passed through unchanged, so this method gives its value
      /// no meaning. The three strings, the connection string among them, go as DbType.String
      /// exactly as the caller gave them, and a null is not rejected here.
      /// </summary>
      public static void CED_UpdateBOServer(this DbSession db, string stName, string stVersion, int inOptions, string connectionString)
      {
         // Each :name: placeholder pairs with the parameters entry of the same key, for example
         // :stVersion: with the stVersion entry, and the PostgreSQL text uses the same
         // placeholders. Renaming a key therefore means changing both texts and the entry
         // together.
         const string MSSQL = "exec dbo.prUpdateBOServer @p_stName = :stName:, @p_stVersion = :stVersion:, @p_inOptions = :inOptions:, @p_connectionString = :connectionString:";
         const string PGSQL = "exec md_bo.prUpdateBOServer(p_stName => :stName:, p_stVersion => :stVersion:, p_inOptions => :inOptions:, p_connectionString => :connectionString:);";
         var parameters = new QueryParameters { { "stName", DbType.String, stName }, { "stVersion", DbType.String, stVersion }, { "inOptions", DbType.Int32, inOptions }, { "connectionString", DbType.String, connectionString } };
         // The object ExecuteCommand returns is discarded here, unlike in the writers that read
         // pResult from it.
         db.ExecuteCommand(nameof(CED_UpdateBOServer), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// Lists the servers with no arguments; parameters is created empty but is still handed to
      /// CreateQuery. The executor gets a query typed to DtoCVI_GetBOServers and decides how to
      /// read the rows. Its return value goes straight back to the caller as T.
      /// </summary>
      public static T CVI_GetBOServers<T>(this DbSession db, Func<IDbQuery<DtoCVI_GetBOServers>, T> executor)
      {
         const string MSSQL = "exec dbo.prGetBOServers";
         // Only the PostgreSQL call has a cr argument, filled from :pCr:, which has no entry in
         // parameters. Every reader in this class has this extra argument and no writer has it.
         const string PGSQL = "exec md_bo.prGetBOServers(cr => :pCr:);";
         var parameters = new QueryParameters();
         // The nameof label follows the method name, so renaming the method also changes the label
         // passed with the query.
         return executor(db.CreateQuery<DtoCVI_GetBOServers>(nameof(CVI_GetBOServers), MSSQL, PGSQL, parameters));
      }

      /// <summary>
      /// Looks up by type name alone. The result is a query of DtoMD_GetServerNameForType rows
      /// rather than a plain string, so an unknown type or several matches reach the executor as
      /// whatever rows the procedure yields.
      /// </summary>
      public static T MD_GetServerNameForType<T>(this DbSession db, string typeName, Func<IDbQuery<DtoMD_GetServerNameForType>, T> executor)
      {
         const string MSSQL = "exec dbo.prGetServerNameForType @p_typeName = :typeName:";
         const string PGSQL = "exec md_bo.prGetServerNameForType(p_typeName => :typeName:, cr => :pCr:);";
         var parameters = new QueryParameters { { "typeName", DbType.String, typeName } };
         return executor(db.CreateQuery<DtoMD_GetServerNameForType>(nameof(MD_GetServerNameForType), MSSQL, PGSQL, parameters));
      }

      /// <summary>
      /// Integrates one type by name and returns the int the procedure writes into its result
      /// parameter. The method gives that number no meaning and compares it with nothing, so the
      /// caller alone interprets it.
      /// </summary>
      public static int BO_IntegrateTypeWithPolynom(this DbSession db, string typeName)
      {
         // In the SQL Server call, the out keyword after :pResult: makes the procedure's value
         // flow back into the parameter; without it the value would not be returned. The
         // PostgreSQL call has no marker, and only the entry's Output direction sets it apart.
         const string MSSQL = "exec dbo.prIntegrateTypeWithPolynom @p_typeName = :typeName:, @p_result = :pResult: out";
         const string PGSQL = "exec md_bo.prIntegrateTypeWithPolynom(p_typeName => :typeName:, p_result => :pResult:);";
         var parameters = new QueryParameters { { "typeName", DbType.String, typeName }, { "pResult", ParameterDirection.Output, DbType.Int32 } };
         // GetOutputParameter reads by the key pResult, the same key as the Output entry above, so
         // the two must change together.
         return db.ExecuteCommand(nameof(BO_IntegrateTypeWithPolynom), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
      }

      /// <summary>
      /// Has the same call shape as BO_IntegrateTypeWithPolynom with two more inputs,
      /// associationType as Int32 and allowNonBOObjects as Boolean, and also returns the pResult
      /// int. BO_UpdateTypeWithPolynom sends the same three values to a different procedure without
      /// reading a result.
      /// </summary>
      public static int BO_IntegrateTypeWithPolynomEx(this DbSession db, string typeName, int associationType, bool allowNonBOObjects)
      {
         const string MSSQL = "exec dbo.prIntegrateTypeWithPolynomEx @p_typeName = :typeName:, @p_associationType = :associationType:, @p_allowNonBOObjects = :allowNonBOObjects:, @p_result = :pResult: out";
         const string PGSQL = "exec md_bo.prIntegrateTypeWithPolynomEx(p_typeName => :typeName:, p_associationType => :associationType:, p_allowNonBOObjects => :allowNonBOObjects:, p_result => :pResult:);";
         var parameters = new QueryParameters { { "typeName", DbType.String, typeName }, { "associationType", DbType.Int32, associationType }, { "allowNonBOObjects", DbType.Boolean, allowNonBOObjects }, { "pResult", ParameterDirection.Output, DbType.Int32 } };
         return db.ExecuteCommand(nameof(BO_IntegrateTypeWithPolynomEx), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
      }

      /// <summary>
      /// Changes the association type and the non-BO flag for a type addressed by name. Both are
      /// non-nullable, so both are sent on every call, and a caller changing only one must pass the
      /// current value of the other.
      /// </summary>
      public static void BO_UpdateTypeWithPolynom(this DbSession db, string typeName, int associationType, bool allowNonBOObjects)
      {
         const string MSSQL = "exec dbo.prUpdateTypeWithPolynom @p_typeName = :typeName:, @p_associationType = :associationType:, @p_allowNonBOObjects = :allowNonBOObjects:";
         const string PGSQL = "exec md_bo.prUpdateTypeWithPolynom(p_typeName => :typeName:, p_associationType => :associationType:, p_allowNonBOObjects => :allowNonBOObjects:);";
         var parameters = new QueryParameters { { "typeName", DbType.String, typeName }, { "associationType", DbType.Int32, associationType }, { "allowNonBOObjects", DbType.Boolean, allowNonBOObjects } };
         db.ExecuteCommand(nameof(BO_UpdateTypeWithPolynom), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// Takes only the type name and reads no result. Like the two independent-integration
      /// switches below, it sends no settings besides the name.
      /// </summary>
      public static void BO_DisableIntegrationTypeWithPolynom(this DbSession db, string typeName)
      {
         const string MSSQL = "exec dbo.prDisableIntegrationTypeWithPolynom @p_typeName = :typeName:";
         const string PGSQL = "exec md_bo.prDisableIntegrationTypeWithPolynom(p_typeName => :typeName:);";
         var parameters = new QueryParameters { { "typeName", DbType.String, typeName } };
         db.ExecuteCommand(nameof(BO_DisableIntegrationTypeWithPolynom), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// Reads one type's integration settings as DtoBO_GetIntegrationTypeWithPolynom rows. The
      /// executor is given the query, not the rows, so it controls when and how they are read.
      /// </summary>
      public static T BO_GetIntegrationTypeWithPolynom<T>(this DbSession db, string typeName, Func<IDbQuery<DtoBO_GetIntegrationTypeWithPolynom>, T> executor)
      {
         const string MSSQL = "exec dbo.prGetIntegrationTypeWithPolynom @p_typeName = :typeName:";
         const string PGSQL = "exec md_bo.prGetIntegrationTypeWithPolynom(p_typeName => :typeName:, cr => :pCr:);";
         var parameters = new QueryParameters { { "typeName", DbType.String, typeName } };
         return executor(db.CreateQuery<DtoBO_GetIntegrationTypeWithPolynom>(nameof(BO_GetIntegrationTypeWithPolynom), MSSQL, PGSQL, parameters));
      }

      /// <summary>
      /// Lists integrated types with an empty parameter set. Apart from the procedure and the DTO
      /// type, it has the same shape as CVI_GetBOServers.
      /// </summary>
      public static T BO_GetBOIntegratedTypes<T>(this DbSession db, Func<IDbQuery<DtoBO_GetBOIntegratedTypes>, T> executor)
      {
         const string MSSQL = "exec dbo.prGetBOIntegratedTypes";
         const string PGSQL = "exec md_bo.prGetBOIntegratedTypes(cr => :pCr:);";
         var parameters = new QueryParameters();
         return executor(db.CreateQuery<DtoBO_GetBOIntegratedTypes>(nameof(BO_GetBOIntegratedTypes), MSSQL, PGSQL, parameters));
      }

      /// <summary>
      /// Switches independent integration on for a type name. It pairs with
      /// BO_DisableIndependentIntegrationWithPolynom: both send just typeName, read nothing back
      /// and differ only in the procedure called. No current setting is checked here, so repeated
      /// calls all reach the database.
      /// </summary>
      public static void BO_EnableIndependentIntegrationWithPolynom(this DbSession db, string typeName)
      {
         const string MSSQL = "exec dbo.prEnableIndependentIntegrationWithPolynom @p_typeName = :typeName:";
         const string PGSQL = "exec md_bo.prEnableIndependentIntegrationWithPolynom(p_typeName => :typeName:);";
         var parameters = new QueryParameters { { "typeName", DbType.String, typeName } };
         db.ExecuteCommand(nameof(BO_EnableIndependentIntegrationWithPolynom), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// Counterpart of the enable call above. This class keeps no state between calls, so a
      /// disable without an earlier enable still reaches the procedure.
      /// </summary>
      public static void BO_DisableIndependentIntegrationWithPolynom(this DbSession db, string typeName)
      {
         const string MSSQL = "exec dbo.prDisableIndependentIntegrationWithPolynom @p_typeName = :typeName:";
         const string PGSQL = "exec md_bo.prDisableIndependentIntegrationWithPolynom(p_typeName => :typeName:);";
         var parameters = new QueryParameters { { "typeName", DbType.String, typeName } };
         db.ExecuteCommand(nameof(BO_DisableIndependentIntegrationWithPolynom), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// Classifies a type by name and returns the pResult int, read the same way as in the
      /// integrate methods. The classification flags are not part of this call;
      /// BO_UpdateClassificationTypeInPolynom sends them.
      /// </summary>
      public static int BO_ClassifyTypeInPolynom(this DbSession db, string typeName)
      {
         const string MSSQL = "exec dbo.prClassifyTypeInPolynom @p_typeName = :typeName:, @p_result = :pResult: out";
         const string PGSQL = "exec md_bo.prClassifyTypeInPolynom(p_typeName => :typeName:, p_result => :pResult:);";
         var parameters = new QueryParameters { { "typeName", DbType.String, typeName }, { "pResult", ParameterDirection.Output, DbType.Int32 } };
         return db.ExecuteCommand(nameof(BO_ClassifyTypeInPolynom), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
      }

      /// <summary>
      /// Sends only the type name to turn classification off; no result is read.
      /// </summary>
      public static void BO_DisableClassificationTypeInPolynom(this DbSession db, string typeName)
      {
         const string MSSQL = "exec dbo.prDisableClassificationTypeInPolynom @p_typeName = :typeName:";
         const string PGSQL = "exec md_bo.prDisableClassificationTypeInPolynom(p_typeName => :typeName:);";
         var parameters = new QueryParameters { { "typeName", DbType.String, typeName } };
         db.ExecuteCommand(nameof(BO_DisableClassificationTypeInPolynom), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// Sends onCreateVersion and onCreateCopy as two Boolean values for the type. Both are plain
      /// bool parameters, so a caller cannot leave either unchanged by passing null and must supply
      /// both on every call.
      /// </summary>
      public static void BO_UpdateClassificationTypeInPolynom(this DbSession db, string typeName, bool onCreateVersion, bool onCreateCopy)
      {
         const string MSSQL = "exec dbo.prUpdateClassificationTypeInPolynom @p_typeName = :typeName:, @p_onCreateVersion = :onCreateVersion:, @p_onCreateCopy = :onCreateCopy:";
         const string PGSQL = "exec md_bo.prUpdateClassificationTypeInPolynom(p_typeName => :typeName:, p_onCreateVersion => :onCreateVersion:, p_onCreateCopy => :onCreateCopy:);";
         var parameters = new QueryParameters { { "typeName", DbType.String, typeName }, { "onCreateVersion", DbType.Boolean, onCreateVersion }, { "onCreateCopy", DbType.Boolean, onCreateCopy } };
         db.ExecuteCommand(nameof(BO_UpdateClassificationTypeInPolynom), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// Reads one type's classification settings as DtoBO_GetClassificationTypeInPolynom rows
      /// through the executor.
      /// </summary>
      public static T BO_GetClassificationTypeInPolynom<T>(this DbSession db, string typeName, Func<IDbQuery<DtoBO_GetClassificationTypeInPolynom>, T> executor)
      {
         const string MSSQL = "exec dbo.prGetClassificationTypeInPolynom @p_typeName = :typeName:";
         const string PGSQL = "exec md_bo.prGetClassificationTypeInPolynom(p_typeName => :typeName:, cr => :pCr:);";
         var parameters = new QueryParameters { { "typeName", DbType.String, typeName } };
         return executor(db.CreateQuery<DtoBO_GetClassificationTypeInPolynom>(nameof(BO_GetClassificationTypeInPolynom), MSSQL, PGSQL, parameters));
      }

      /// <summary>
      /// Returns the type's relation to Polynom as DtoBO_GetTypeAndPolynomRelation rows. The method
      /// only builds the query and hands it on.
      /// </summary>
      public static T BO_GetTypeAndPolynomRelation<T>(this DbSession db, string typeName, Func<IDbQuery<DtoBO_GetTypeAndPolynomRelation>, T> executor)
      {
         const string MSSQL = "exec dbo.prGetTypeAndPolynomRelation @p_typeName = :typeName:";
         const string PGSQL = "exec md_bo.prGetTypeAndPolynomRelation(p_typeName => :typeName:, cr => :pCr:);";
         var parameters = new QueryParameters { { "typeName", DbType.String, typeName } };
         return executor(db.CreateQuery<DtoBO_GetTypeAndPolynomRelation>(nameof(BO_GetTypeAndPolynomRelation), MSSQL, PGSQL, parameters));
      }

      /// <summary>
      /// Reads all type binding rules for one type name. The add, update, order and delete methods
      /// below each address one rule by adding group and concept names to the type name.
      /// </summary>
      public static T BO_GetBOTypeBindingRules<T>(this DbSession db, string typeName, Func<IDbQuery<DtoBO_GetBOTypeBindingRules>, T> executor)
      {
         const string MSSQL = "exec dbo.prGetBOTypeBindingRules @p_typeName = :typeName:";
         const string PGSQL = "exec md_bo.prGetBOTypeBindingRules(p_typeName => :typeName:, cr => :pCr:);";
         var parameters = new QueryParameters { { "typeName", DbType.String, typeName } };
         return executor(db.CreateQuery<DtoBO_GetBOTypeBindingRules>(nameof(BO_GetBOTypeBindingRules), MSSQL, PGSQL, parameters));
      }

      /// <summary>
      /// Adds a type binding rule identified by type, group and concept names, with its rule text,
      /// and returns the pResult int. Update, order and delete address these rules by the same name
      /// triple, not by this number.
      /// </summary>
      public static int BO_AddBOTypeBindingRule(this DbSession db, string typeName, string groupName, string conceptName, string bindingRule)
      {
         const string MSSQL = "exec dbo.prAddBOTypeBindingRule @p_typeName = :typeName:, @p_groupName = :groupName:, @p_conceptName = :conceptName:, @p_bindingRule = :bindingRule:, @p_result = :pResult: out";
         const string PGSQL = "exec md_bo.prAddBOTypeBindingRule(p_typeName => :typeName:, p_groupName => :groupName:, p_conceptName => :conceptName:, p_bindingRule => :bindingRule:, p_result => :pResult:);";
         var parameters = new QueryParameters { { "typeName", DbType.String, typeName }, { "groupName", DbType.String, groupName }, { "conceptName", DbType.String, conceptName }, { "bindingRule", DbType.String, bindingRule }, { "pResult", ParameterDirection.Output, DbType.Int32 } };
         return db.ExecuteCommand(nameof(BO_AddBOTypeBindingRule), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
      }

      /// <summary>
      /// Finds the rule by typeName with groupNameOld and conceptNameOld and sends groupNameNew and
      /// conceptNameNew beside them with the text. For example, old G/C with new G/D sends C as the
      /// old concept and D as the new one. The type name itself is never changed by this call.
      /// </summary>
      public static void BO_UpdateBOTypeBindingRule(this DbSession db, string typeName, string groupNameOld, string conceptNameOld, string groupNameNew, string conceptNameNew, string bindingRule)
      {
         const string MSSQL = "exec dbo.prUpdateBOTypeBindingRule @p_typeName = :typeName:, @p_groupNameOld = :groupNameOld:, @p_conceptNameOld = :conceptNameOld:, @p_groupNameNew = :groupNameNew:, @p_conceptNameNew = :conceptNameNew:, @p_bindingRule = :bindingRule:";
         const string PGSQL = "exec md_bo.prUpdateBOTypeBindingRule(p_typeName => :typeName:, p_groupNameOld => :groupNameOld:, p_conceptNameOld => :conceptNameOld:, p_groupNameNew => :groupNameNew:, p_conceptNameNew => :conceptNameNew:, p_bindingRule => :bindingRule:);";
         var parameters = new QueryParameters { { "typeName", DbType.String, typeName }, { "groupNameOld", DbType.String, groupNameOld }, { "conceptNameOld", DbType.String, conceptNameOld }, { "groupNameNew", DbType.String, groupNameNew }, { "conceptNameNew", DbType.String, conceptNameNew }, { "bindingRule", DbType.String, bindingRule } };
         db.ExecuteCommand(nameof(BO_UpdateBOTypeBindingRule), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// Sets the order value of the rule addressed by the name triple. order goes as Int32 with no
      /// range check, so 0, negative values or a value another rule already has reach the procedure
      /// unchanged.
      /// </summary>
      public static void BO_SetBOTypeBindingRuleOrder(this DbSession db, string typeName, string groupName, string conceptName, int order)
      {
         const string MSSQL = "exec dbo.prSetBOTypeBindingRuleOrder @p_typeName = :typeName:, @p_groupName = :groupName:, @p_conceptName = :conceptName:, @p_order = :order:";
         const string PGSQL = "exec md_bo.prSetBOTypeBindingRuleOrder(p_typeName => :typeName:, p_groupName => :groupName:, p_conceptName => :conceptName:, p_order => :order:);";
         var parameters = new QueryParameters { { "typeName", DbType.String, typeName }, { "groupName", DbType.String, groupName }, { "conceptName", DbType.String, conceptName }, { "order", DbType.Int32, order } };
         db.ExecuteCommand(nameof(BO_SetBOTypeBindingRuleOrder), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// Deletes by the same triple used to add the rule; type binding rules have no id-based
      /// delete in this class.
      /// </summary>
      public static void BO_DelBOTypeBindingRule(this DbSession db, string typeName, string groupName, string conceptName)
      {
         const string MSSQL = "exec dbo.prDelBOTypeBindingRule @p_typeName = :typeName:, @p_groupName = :groupName:, @p_conceptName = :conceptName:";
         const string PGSQL = "exec md_bo.prDelBOTypeBindingRule(p_typeName => :typeName:, p_groupName => :groupName:, p_conceptName => :conceptName:);";
         var parameters = new QueryParameters { { "typeName", DbType.String, typeName }, { "groupName", DbType.String, groupName }, { "conceptName", DbType.String, conceptName } };
         db.ExecuteCommand(nameof(BO_DelBOTypeBindingRule), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// A setter rather than an adder: no pResult is read. The key attribute rule for a triple is
      /// read and removed by the get and delete methods that take the same three names.
      /// </summary>
      public static void BO_SetBOKeyAttrBindingRule(this DbSession db, string typeName, string groupName, string conceptName, string bindingRule)
      {
         const string MSSQL = "exec dbo.prSetBOKeyAttrBindingRule @p_typeName = :typeName:, @p_groupName = :groupName:, @p_conceptName = :conceptName:, @p_bindingRule = :bindingRule:";
         const string PGSQL = "exec md_bo.prSetBOKeyAttrBindingRule(p_typeName => :typeName:, p_groupName => :groupName:, p_conceptName => :conceptName:, p_bindingRule => :bindingRule:);";
         var parameters = new QueryParameters { { "typeName", DbType.String, typeName }, { "groupName", DbType.String, groupName }, { "conceptName", DbType.String, conceptName }, { "bindingRule", DbType.String, bindingRule } };
         db.ExecuteCommand(nameof(BO_SetBOKeyAttrBindingRule), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// Removes the key attribute rule addressed by the triple; nothing is returned.
      /// </summary>
      public static void BO_DelBOKeyAttrBindingRule(this DbSession db, string typeName, string groupName, string conceptName)
      {
         const string MSSQL = "exec dbo.prDelBOKeyAttrBindingRule @p_typeName = :typeName:, @p_groupName = :groupName:, @p_conceptName = :conceptName:";
         const string PGSQL = "exec md_bo.prDelBOKeyAttrBindingRule(p_typeName => :typeName:, p_groupName => :groupName:, p_conceptName => :conceptName:);";
         var parameters = new QueryParameters { { "typeName", DbType.String, typeName }, { "groupName", DbType.String, groupName }, { "conceptName", DbType.String, conceptName } };
         db.ExecuteCommand(nameof(BO_DelBOKeyAttrBindingRule), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// Reads the key attribute rule for one triple as DtoBO_GetBOKeyAttrBindingRule rows.
      /// </summary>
      public static T BO_GetBOKeyAttrBindingRule<T>(this DbSession db, string typeName, string groupName, string conceptName, Func<IDbQuery<DtoBO_GetBOKeyAttrBindingRule>, T> executor)
      {
         const string MSSQL = "exec dbo.prGetBOKeyAttrBindingRule @p_typeName = :typeName:, @p_groupName = :groupName:, @p_conceptName = :conceptName:";
         const string PGSQL = "exec md_bo.prGetBOKeyAttrBindingRule(p_typeName => :typeName:, p_groupName => :groupName:, p_conceptName => :conceptName:, cr => :pCr:);";
         var parameters = new QueryParameters { { "typeName", DbType.String, typeName }, { "groupName", DbType.String, groupName }, { "conceptName", DbType.String, conceptName } };
         return executor(db.CreateQuery<DtoBO_GetBOKeyAttrBindingRule>(nameof(BO_GetBOKeyAttrBindingRule), MSSQL, PGSQL, parameters));
      }

      /// <summary>
      /// Sets the state binding rule for the triple with its text. It matches the key attribute
      /// setter argument for argument and differs only in the procedure called.
      /// </summary>
      public static void BO_SetBOStateBindingRule(this DbSession db, string typeName, string groupName, string conceptName, string bindingRule)
      {
         const string MSSQL = "exec dbo.prSetBOStateBindingRule @p_typeName = :typeName:, @p_groupName = :groupName:, @p_conceptName = :conceptName:, @p_bindingRule = :bindingRule:";
         const string PGSQL = "exec md_bo.prSetBOStateBindingRule(p_typeName => :typeName:, p_groupName => :groupName:, p_conceptName => :conceptName:, p_bindingRule => :bindingRule:);";
         var parameters = new QueryParameters { { "typeName", DbType.String, typeName }, { "groupName", DbType.String, groupName }, { "conceptName", DbType.String, conceptName }, { "bindingRule", DbType.String, bindingRule } };
         db.ExecuteCommand(nameof(BO_SetBOStateBindingRule), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// Deletes the state binding rule for the triple, taking no rule text.
      /// </summary>
      public static void BO_DelBOStateBindingRule(this DbSession db, string typeName, string groupName, string conceptName)
      {
         const string MSSQL = "exec dbo.prDelBOStateBindingRule @p_typeName = :typeName:, @p_groupName = :groupName:, @p_conceptName = :conceptName:";
         const string PGSQL = "exec md_bo.prDelBOStateBindingRule(p_typeName => :typeName:, p_groupName => :groupName:, p_conceptName => :conceptName:);";
         var parameters = new QueryParameters { { "typeName", DbType.String, typeName }, { "groupName", DbType.String, groupName }, { "conceptName", DbType.String, conceptName } };
         db.ExecuteCommand(nameof(BO_DelBOStateBindingRule), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// Reads the state binding rule for the triple as DtoBO_GetBOStateBindingRule rows.
      /// </summary>
      public static T BO_GetBOStateBindingRule<T>(this DbSession db, string typeName, string groupName, string conceptName, Func<IDbQuery<DtoBO_GetBOStateBindingRule>, T> executor)
      {
         const string MSSQL = "exec dbo.prGetBOStateBindingRule @p_typeName = :typeName:, @p_groupName = :groupName:, @p_conceptName = :conceptName:";
         const string PGSQL = "exec md_bo.prGetBOStateBindingRule(p_typeName => :typeName:, p_groupName => :groupName:, p_conceptName => :conceptName:, cr => :pCr:);";
         var parameters = new QueryParameters { { "typeName", DbType.String, typeName }, { "groupName", DbType.String, groupName }, { "conceptName", DbType.String, conceptName } };
         return executor(db.CreateQuery<DtoBO_GetBOStateBindingRule>(nameof(BO_GetBOStateBindingRule), MSSQL, PGSQL, parameters));
      }

      /// <summary>
      /// Adds a pairing of a type state name with a BO state value under the rule triple, five
      /// strings in all. No id is returned, so the pairing is later reached by these names and, for
      /// an update, by its old value.
      /// </summary>
      public static void BO_AddBOStateAndTypeState(this DbSession db, string typeName, string groupName, string conceptName, string stateName, string boStateValue)
      {
         const string MSSQL = "exec dbo.prAddBOStateAndTypeState @p_typeName = :typeName:, @p_groupName = :groupName:, @p_conceptName = :conceptName:, @p_stateName = :stateName:, @p_boStateValue = :boStateValue:";
         const string PGSQL = "exec md_bo.prAddBOStateAndTypeState(p_typeName => :typeName:, p_groupName => :groupName:, p_conceptName => :conceptName:, p_stateName => :stateName:, p_boStateValue => :boStateValue:);";
         var parameters = new QueryParameters { { "typeName", DbType.String, typeName }, { "groupName", DbType.String, groupName }, { "conceptName", DbType.String, conceptName }, { "stateName", DbType.String, stateName }, { "boStateValue", DbType.String, boStateValue } };
         db.ExecuteCommand(nameof(BO_AddBOStateAndTypeState), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// Sends boStateValueOld next to boStateValueNew for the same triple and stateName. For
      /// example, old A and new B sends both strings, while stateName is never changed by this
      /// call.
      /// </summary>
      public static void BO_UpdateBOStateAndTypeState(this DbSession db, string typeName, string groupName, string conceptName, string stateName, string boStateValueOld, string boStateValueNew)
      {
         const string MSSQL = "exec dbo.prUpdateBOStateAndTypeState @p_typeName = :typeName:, @p_groupName = :groupName:, @p_conceptName = :conceptName:, @p_stateName = :stateName:, @p_boStateValueOld = :boStateValueOld:, @p_boStateValueNew = :boStateValueNew:";
         const string PGSQL = "exec md_bo.prUpdateBOStateAndTypeState(p_typeName => :typeName:, p_groupName => :groupName:, p_conceptName => :conceptName:, p_stateName => :stateName:, p_boStateValueOld => :boStateValueOld:, p_boStateValueNew => :boStateValueNew:);";
         var parameters = new QueryParameters { { "typeName", DbType.String, typeName }, { "groupName", DbType.String, groupName }, { "conceptName", DbType.String, conceptName }, { "stateName", DbType.String, stateName }, { "boStateValueOld", DbType.String, boStateValueOld }, { "boStateValueNew", DbType.String, boStateValueNew } };
         db.ExecuteCommand(nameof(BO_UpdateBOStateAndTypeState), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// Deletes by the triple and stateName with no BO state value. BO_DelBOStateAndTypeState2
      /// takes the same arguments plus boStateValue and calls a separate procedure, so callers
      /// choose one by whether they hold that value.
      /// </summary>
      public static void BO_DelBOStateAndTypeState1(this DbSession db, string typeName, string groupName, string conceptName, string stateName)
      {
         const string MSSQL = "exec dbo.prDelBOStateAndTypeState1 @p_typeName = :typeName:, @p_groupName = :groupName:, @p_conceptName = :conceptName:, @p_stateName = :stateName:";
         const string PGSQL = "exec md_bo.prDelBOStateAndTypeState1(p_typeName => :typeName:, p_groupName => :groupName:, p_conceptName => :conceptName:, p_stateName => :stateName:);";
         var parameters = new QueryParameters { { "typeName", DbType.String, typeName }, { "groupName", DbType.String, groupName }, { "conceptName", DbType.String, conceptName }, { "stateName", DbType.String, stateName } };
         db.ExecuteCommand(nameof(BO_DelBOStateAndTypeState1), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// Adds boStateValue to the arguments of BO_DelBOStateAndTypeState1; both are void commands.
      /// </summary>
      public static void BO_DelBOStateAndTypeState2(this DbSession db, string typeName, string groupName, string conceptName, string stateName, string boStateValue)
      {
         const string MSSQL = "exec dbo.prDelBOStateAndTypeState2 @p_typeName = :typeName:, @p_groupName = :groupName:, @p_conceptName = :conceptName:, @p_stateName = :stateName:, @p_boStateValue = :boStateValue:";
         const string PGSQL = "exec md_bo.prDelBOStateAndTypeState2(p_typeName => :typeName:, p_groupName => :groupName:, p_conceptName => :conceptName:, p_stateName => :stateName:, p_boStateValue => :boStateValue:);";
         var parameters = new QueryParameters { { "typeName", DbType.String, typeName }, { "groupName", DbType.String, groupName }, { "conceptName", DbType.String, conceptName }, { "stateName", DbType.String, stateName }, { "boStateValue", DbType.String, boStateValue } };
         db.ExecuteCommand(nameof(BO_DelBOStateAndTypeState2), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// Reads state pairings for the triple without a state name. BO_GetBOStateAndTypeStates2 adds
      /// stateName, and BO_GetBOStateAndTypeStatesAll takes the same three names as this method but
      /// calls another procedure with its own DTO.
      /// </summary>
      public static T BO_GetBOStateAndTypeStates1<T>(this DbSession db, string typeName, string groupName, string conceptName, Func<IDbQuery<DtoBO_GetBOStateAndTypeStates1>, T> executor)
      {
         const string MSSQL = "exec dbo.prGetBOStateAndTypeStates1 @p_typeName = :typeName:, @p_groupName = :groupName:, @p_conceptName = :conceptName:";
         const string PGSQL = "exec md_bo.prGetBOStateAndTypeStates1(p_typeName => :typeName:, p_groupName => :groupName:, p_conceptName => :conceptName:, cr => :pCr:);";
         var parameters = new QueryParameters { { "typeName", DbType.String, typeName }, { "groupName", DbType.String, groupName }, { "conceptName", DbType.String, conceptName } };
         return executor(db.CreateQuery<DtoBO_GetBOStateAndTypeStates1>(nameof(BO_GetBOStateAndTypeStates1), MSSQL, PGSQL, parameters));
      }

      /// <summary>
      /// Takes the triple plus stateName and types the rows as DtoBO_GetBOStateAndTypeStates2.
      /// </summary>
      public static T BO_GetBOStateAndTypeStates2<T>(this DbSession db, string typeName, string groupName, string conceptName, string stateName, Func<IDbQuery<DtoBO_GetBOStateAndTypeStates2>, T> executor)
      {
         const string MSSQL = "exec dbo.prGetBOStateAndTypeStates2 @p_typeName = :typeName:, @p_groupName = :groupName:, @p_conceptName = :conceptName:, @p_stateName = :stateName:";
         const string PGSQL = "exec md_bo.prGetBOStateAndTypeStates2(p_typeName => :typeName:, p_groupName => :groupName:, p_conceptName => :conceptName:, p_stateName => :stateName:, cr => :pCr:);";
         var parameters = new QueryParameters { { "typeName", DbType.String, typeName }, { "groupName", DbType.String, groupName }, { "conceptName", DbType.String, conceptName }, { "stateName", DbType.String, stateName } };
         return executor(db.CreateQuery<DtoBO_GetBOStateAndTypeStates2>(nameof(BO_GetBOStateAndTypeStates2), MSSQL, PGSQL, parameters));
      }

      /// <summary>
      /// Takes exactly the arguments of BO_GetBOStateAndTypeStates1. Only the procedure and the DTO
      /// type DtoBO_GetBOStateAndTypeStatesAll differ, so the database alone decides which rows
      /// come back.
      /// </summary>
      public static T BO_GetBOStateAndTypeStatesAll<T>(this DbSession db, string typeName, string groupName, string conceptName, Func<IDbQuery<DtoBO_GetBOStateAndTypeStatesAll>, T> executor)
      {
         const string MSSQL = "exec dbo.prGetBOStateAndTypeStatesAll @p_typeName = :typeName:, @p_groupName = :groupName:, @p_conceptName = :conceptName:";
         const string PGSQL = "exec md_bo.prGetBOStateAndTypeStatesAll(p_typeName => :typeName:, p_groupName => :groupName:, p_conceptName => :conceptName:, cr => :pCr:);";
         var parameters = new QueryParameters { { "typeName", DbType.String, typeName }, { "groupName", DbType.String, groupName }, { "conceptName", DbType.String, conceptName } };
         return executor(db.CreateQuery<DtoBO_GetBOStateAndTypeStatesAll>(nameof(BO_GetBOStateAndTypeStatesAll), MSSQL, PGSQL, parameters));
      }

      /// <summary>
      /// Sets a link binding rule addressed by five strings: the triple, childTypeName and
      /// linkName. The delete call needs the same five to find the rule again.
      /// </summary>
      public static void BO_SetBOLinkBindingRule(this DbSession db, string typeName, string groupName, string conceptName, string childTypeName, string linkName, string bindingRule)
      {
         const string MSSQL = "exec dbo.prSetBOLinkBindingRule @p_typeName = :typeName:, @p_groupName = :groupName:, @p_conceptName = :conceptName:, @p_childTypeName = :childTypeName:, @p_linkName = :linkName:, @p_bindingRule = :bindingRule:";
         const string PGSQL = "exec md_bo.prSetBOLinkBindingRule(p_typeName => :typeName:, p_groupName => :groupName:, p_conceptName => :conceptName:, p_childTypeName => :childTypeName:, p_linkName => :linkName:, p_bindingRule => :bindingRule:);";
         var parameters = new QueryParameters { { "typeName", DbType.String, typeName }, { "groupName", DbType.String, groupName }, { "conceptName", DbType.String, conceptName }, { "childTypeName", DbType.String, childTypeName }, { "linkName", DbType.String, linkName }, { "bindingRule", DbType.String, bindingRule } };
         db.ExecuteCommand(nameof(BO_SetBOLinkBindingRule), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// Deletes the link rule by the same five names. Quantity rules on the link are removed by
      /// their own delete method.
      /// </summary>
      public static void BO_DelBOLinkBindingRule(this DbSession db, string typeName, string groupName, string conceptName, string childTypeName, string linkName)
      {
         const string MSSQL = "exec dbo.prDelBOLinkBindingRule @p_typeName = :typeName:, @p_groupName = :groupName:, @p_conceptName = :conceptName:, @p_childTypeName = :childTypeName:, @p_linkName = :linkName:";
         const string PGSQL = "exec md_bo.prDelBOLinkBindingRule(p_typeName => :typeName:, p_groupName => :groupName:, p_conceptName => :conceptName:, p_childTypeName => :childTypeName:, p_linkName => :linkName:);";
         var parameters = new QueryParameters { { "typeName", DbType.String, typeName }, { "groupName", DbType.String, groupName }, { "conceptName", DbType.String, conceptName }, { "childTypeName", DbType.String, childTypeName }, { "linkName", DbType.String, linkName } };
         db.ExecuteCommand(nameof(BO_DelBOLinkBindingRule), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// Uses the untyped CreateQuery, so the executor gets a plain IDbQuery with no DTO and reads
      /// the link and quantity columns itself. A change to the procedure's columns therefore
      /// reaches callers directly rather than through a DTO mapping.
      /// </summary>
      public static T BO_GetBOLinkAndQuantityBindingRules<T>(this DbSession db, string typeName, string groupName, string conceptName, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetBOLinkAndQuantityBindingRules @p_typeName = :typeName:, @p_groupName = :groupName:, @p_conceptName = :conceptName:";
         const string PGSQL = "exec md_bo.prGetBOLinkAndQuantityBindingRules(p_typeName => :typeName:, p_groupName => :groupName:, p_conceptName => :conceptName:, cr => :pCr:);";
         var parameters = new QueryParameters { { "typeName", DbType.String, typeName }, { "groupName", DbType.String, groupName }, { "conceptName", DbType.String, conceptName } };
         return executor(db.CreateQuery(nameof(BO_GetBOLinkAndQuantityBindingRules), MSSQL, PGSQL, parameters));
      }

      /// <summary>
      /// Adds boPropertyName to the five link names. Set and delete address quantity rules by these
      /// names, while ordering uses a numeric id.
      /// </summary>
      public static void BO_SetBOLinkQuantityBindingRule(this DbSession db, string typeName, string groupName, string conceptName, string childTypeName, string linkName, string boPropertyName, string bindingRule)
      {
         const string MSSQL = "exec dbo.prSetBOLinkQuantityBindingRule @p_typeName = :typeName:, @p_groupName = :groupName:, @p_conceptName = :conceptName:, @p_childTypeName = :childTypeName:, @p_linkName = :linkName:, @p_boPropertyName = :boPropertyName:, @p_bindingRule = :bindingRule:";
         const string PGSQL = "exec md_bo.prSetBOLinkQuantityBindingRule(p_typeName => :typeName:, p_groupName => :groupName:, p_conceptName => :conceptName:, p_childTypeName => :childTypeName:, p_linkName => :linkName:, p_boPropertyName => :boPropertyName:, p_bindingRule => :bindingRule:);";
         var parameters = new QueryParameters { { "typeName", DbType.String, typeName }, { "groupName", DbType.String, groupName }, { "conceptName", DbType.String, conceptName }, { "childTypeName", DbType.String, childTypeName }, { "linkName", DbType.String, linkName }, { "boPropertyName", DbType.String, boPropertyName }, { "bindingRule", DbType.String, bindingRule } };
         db.ExecuteCommand(nameof(BO_SetBOLinkQuantityBindingRule), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// Deletes the quantity rule by six names, one fewer than the setter, since the rule text is
      /// not needed to find it.
      /// </summary>
      public static void BO_DelBOLinkQuantityBindingRule(this DbSession db, string typeName, string groupName, string conceptName, string childTypeName, string linkName, string boPropertyName)
      {
         const string MSSQL = "exec dbo.prDelBOLinkQuantityBindingRule @p_typeName = :typeName:, @p_groupName = :groupName:, @p_conceptName = :conceptName:, @p_childTypeName = :childTypeName:, @p_linkName = :linkName:, @p_boPropertyName = :boPropertyName:";
         const string PGSQL = "exec md_bo.prDelBOLinkQuantityBindingRule(p_typeName => :typeName:, p_groupName => :groupName:, p_conceptName => :conceptName:, p_childTypeName => :childTypeName:, p_linkName => :linkName:, p_boPropertyName => :boPropertyName:);";
         var parameters = new QueryParameters { { "typeName", DbType.String, typeName }, { "groupName", DbType.String, groupName }, { "conceptName", DbType.String, conceptName }, { "childTypeName", DbType.String, childTypeName }, { "linkName", DbType.String, linkName }, { "boPropertyName", DbType.String, boPropertyName } };
         db.ExecuteCommand(nameof(BO_DelBOLinkQuantityBindingRule), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// Orders a quantity rule by its numeric id rather than by the names that set and delete use.
      /// No method in this class returns that id, so the caller must obtain it before calling.
      /// </summary>
      public static void BO_SetBOLinkQuantityBindingRuleOrder(this DbSession db, int linkQuantityBindingRuleId, int order)
      {
         const string MSSQL = "exec dbo.prSetBOLinkQuantityBindingRuleOrder @p_id = :id:, @p_order = :order:";
         const string PGSQL = "exec md_bo.prSetBOLinkQuantityBindingRuleOrder(p_id => :id:, p_order => :order:);";
         var parameters = new QueryParameters { { "id", DbType.Int32, linkQuantityBindingRuleId }, { "order", DbType.Int32, order } };
         db.ExecuteCommand(nameof(BO_SetBOLinkQuantityBindingRuleOrder), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// Reads the quantity rules for one link, addressed by the triple plus childTypeName and
      /// linkName, as DtoBO_GetBOLinkQuantityBindingRules rows.
      /// </summary>
      public static T BO_GetBOLinkQuantityBindingRules<T>(this DbSession db, string typeName, string groupName, string conceptName, string childTypeName, string linkName, Func<IDbQuery<DtoBO_GetBOLinkQuantityBindingRules>, T> executor)
      {
         const string MSSQL = "exec dbo.prGetBOLinkQuantityBindingRules @p_typeName = :typeName:, @p_groupName = :groupName:, @p_conceptName = :conceptName:, @p_childTypeName = :childTypeName:, @p_linkName = :linkName:";
         const string PGSQL = "exec md_bo.prGetBOLinkQuantityBindingRules(p_typeName => :typeName:, p_groupName => :groupName:, p_conceptName => :conceptName:, p_childTypeName => :childTypeName:, p_linkName => :linkName:, cr => :pCr:);";
         var parameters = new QueryParameters { { "typeName", DbType.String, typeName }, { "groupName", DbType.String, groupName }, { "conceptName", DbType.String, conceptName }, { "childTypeName", DbType.String, childTypeName }, { "linkName", DbType.String, linkName } };
         return executor(db.CreateQuery<DtoBO_GetBOLinkQuantityBindingRules>(nameof(BO_GetBOLinkQuantityBindingRules), MSSQL, PGSQL, parameters));
      }

      /// <summary>
      /// Lists the type's links for the triple as DtoBO_GetBOTypeLinks rows. Unlike the quantity
      /// reader, it takes no child type or link name.
      /// </summary>
      public static T BO_GetBOTypeLinks<T>(this DbSession db, string typeName, string groupName, string conceptName, Func<IDbQuery<DtoBO_GetBOTypeLinks>, T> executor)
      {
         const string MSSQL = "exec dbo.prGetBOTypeLinks @p_typeName = :typeName:, @p_groupName = :groupName:, @p_conceptName = :conceptName:";
         const string PGSQL = "exec md_bo.prGetBOTypeLinks(p_typeName => :typeName:, p_groupName => :groupName:, p_conceptName => :conceptName:, cr => :pCr:);";
         var parameters = new QueryParameters { { "typeName", DbType.String, typeName }, { "groupName", DbType.String, groupName }, { "conceptName", DbType.String, conceptName } };
         return executor(db.CreateQuery<DtoBO_GetBOTypeLinks>(nameof(BO_GetBOTypeLinks), MSSQL, PGSQL, parameters));
      }

      /// <summary>
      /// Sets a dependent attribute rule addressed by the triple and attributeName, sending
      /// allowEdit as Boolean beside the rule text. Because allowEdit is a plain bool, every call
      /// states it.
      /// </summary>
      public static void BO_SetBODependentAttributeBindingRule(this DbSession db, string typeName, string groupName, string conceptName, string attributeName, bool allowEdit, string bindingRule)
      {
         const string MSSQL = "exec dbo.prSetBODependentAttributeBindingRule @p_typeName = :typeName:, @p_groupName = :groupName:, @p_conceptName = :conceptName:, @p_attributeName = :attributeName:, @p_allowEdit = :allowEdit:, @p_bindingRule = :bindingRule:";
         const string PGSQL = "exec md_bo.prSetBODependentAttributeBindingRule(p_typeName => :typeName:, p_groupName => :groupName:, p_conceptName => :conceptName:, p_attributeName => :attributeName:, p_allowEdit => :allowEdit:, p_bindingRule => :bindingRule:);";
         var parameters = new QueryParameters { { "typeName", DbType.String, typeName }, { "groupName", DbType.String, groupName }, { "conceptName", DbType.String, conceptName }, { "attributeName", DbType.String, attributeName }, { "allowEdit", DbType.Boolean, allowEdit }, { "bindingRule", DbType.String, bindingRule } };
         db.ExecuteCommand(nameof(BO_SetBODependentAttributeBindingRule), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// Deletes by the triple and attributeName; neither allowEdit nor the rule text is needed to
      /// find the rule.
      /// </summary>
      public static void BO_DelBODependentAttributeBindingRule(this DbSession db, string typeName, string groupName, string conceptName, string attributeName)
      {
         const string MSSQL = "exec dbo.prDelBODependentAttributeBindingRule @p_typeName = :typeName:, @p_groupName = :groupName:, @p_conceptName = :conceptName:, @p_attributeName = :attributeName:";
         const string PGSQL = "exec md_bo.prDelBODependentAttributeBindingRule(p_typeName => :typeName:, p_groupName => :groupName:, p_conceptName => :conceptName:, p_attributeName => :attributeName:);";
         var parameters = new QueryParameters { { "typeName", DbType.String, typeName }, { "groupName", DbType.String, groupName }, { "conceptName", DbType.String, conceptName }, { "attributeName", DbType.String, attributeName } };
         db.ExecuteCommand(nameof(BO_DelBODependentAttributeBindingRule), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// The link attribute variant adds parentTypeName and linkName, eight parameters with
      /// allowEdit and bindingRule. It names a parent type, whereas the link binding rule above
      /// names a child type.
      /// </summary>
      public static void BO_SetBODependentLinkAttrBindingRule(this DbSession db, string typeName, string groupName, string conceptName, string parentTypeName, string linkName, string attributeName, bool allowEdit, string bindingRule)
      {
         const string MSSQL = "exec dbo.prSetBODependentLinkAttrBindingRule @p_typeName = :typeName:, @p_groupName = :groupName:, @p_conceptName = :conceptName:, @p_parentTypeName = :parentTypeName:, @p_linkName = :linkName:, @p_attributeName = :attributeName:, @p_allowEdit = :allowEdit:, @p_bindingRule = :bindingRule:";
         const string PGSQL = "exec md_bo.prSetBODependentLinkAttrBindingRule(p_typeName => :typeName:, p_groupName => :groupName:, p_conceptName => :conceptName:, p_parentTypeName => :parentTypeName:, p_linkName => :linkName:, p_attributeName => :attributeName:, p_allowEdit => :allowEdit:, p_bindingRule => :bindingRule:);";
         var parameters = new QueryParameters { { "typeName", DbType.String, typeName }, { "groupName", DbType.String, groupName }, { "conceptName", DbType.String, conceptName }, { "parentTypeName", DbType.String, parentTypeName }, { "linkName", DbType.String, linkName }, { "attributeName", DbType.String, attributeName }, { "allowEdit", DbType.Boolean, allowEdit }, { "bindingRule", DbType.String, bindingRule } };
         db.ExecuteCommand(nameof(BO_SetBODependentLinkAttrBindingRule), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// Deletes a dependent link attribute rule by the six names used to set it.
      /// </summary>
      public static void BO_DelBODependentLinkAttrBindingRule(this DbSession db, string typeName, string groupName, string conceptName, string parentTypeName, string linkName, string attributeName)
      {
         const string MSSQL = "exec dbo.prDelBODependentLinkAttrBindingRule @p_typeName = :typeName:, @p_groupName = :groupName:, @p_conceptName = :conceptName:, @p_parentTypeName = :parentTypeName:, @p_linkName = :linkName:, @p_attributeName = :attributeName:";
         const string PGSQL = "exec md_bo.prDelBODependentLinkAttrBindingRule(p_typeName => :typeName:, p_groupName => :groupName:, p_conceptName => :conceptName:, p_parentTypeName => :parentTypeName:, p_linkName => :linkName:, p_attributeName => :attributeName:);";
         var parameters = new QueryParameters { { "typeName", DbType.String, typeName }, { "groupName", DbType.String, groupName }, { "conceptName", DbType.String, conceptName }, { "parentTypeName", DbType.String, parentTypeName }, { "linkName", DbType.String, linkName }, { "attributeName", DbType.String, attributeName } };
         db.ExecuteCommand(nameof(BO_DelBODependentLinkAttrBindingRule), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// Reads the dependent attribute rules for the triple as
      /// DtoBO_GetBODependentAttributeBindingRules rows.
      /// </summary>
      public static T BO_GetBODependentAttributeBindingRules<T>(this DbSession db, string typeName, string groupName, string conceptName, Func<IDbQuery<DtoBO_GetBODependentAttributeBindingRules>, T> executor)
      {
         const string MSSQL = "exec dbo.prGetBODependentAttributeBindingRules @p_typeName = :typeName:, @p_groupName = :groupName:, @p_conceptName = :conceptName:";
         const string PGSQL = "exec md_bo.prGetBODependentAttributeBindingRules(p_typeName => :typeName:, p_groupName => :groupName:, p_conceptName => :conceptName:, cr => :pCr:);";
         var parameters = new QueryParameters { { "typeName", DbType.String, typeName }, { "groupName", DbType.String, groupName }, { "conceptName", DbType.String, conceptName } };
         return executor(db.CreateQuery<DtoBO_GetBODependentAttributeBindingRules>(nameof(BO_GetBODependentAttributeBindingRules), MSSQL, PGSQL, parameters));
      }

      /// <summary>
      /// Lists attributes for the triple as DtoBO_GetBODependentAttributeList rows. The DTO name
      /// leaves out NonIntegrated, so search by the DTO name when tracing the row shape.
      /// </summary>
      public static T BO_GetNonIntegratedBODependentAttrList<T>(this DbSession db, string typeName, string groupName, string conceptName, Func<IDbQuery<DtoBO_GetBODependentAttributeList>, T> executor)
      {
         const string MSSQL = "exec dbo.prGetNonIntegratedBODependentAttrList @p_typeName = :typeName:, @p_groupName = :groupName:, @p_conceptName = :conceptName:";
         const string PGSQL = "exec md_bo.prGetNonIntegratedBODependentAttrList(p_typeName => :typeName:, p_groupName => :groupName:, p_conceptName => :conceptName:, cr => :pCr:);";
         var parameters = new QueryParameters { { "typeName", DbType.String, typeName }, { "groupName", DbType.String, groupName }, { "conceptName", DbType.String, conceptName } };
         return executor(db.CreateQuery<DtoBO_GetBODependentAttributeList>(nameof(BO_GetNonIntegratedBODependentAttrList), MSSQL, PGSQL, parameters));
      }

      /// <summary>
      /// Sends the parent as parentName rather than parentTypeName as the link attribute writers
      /// do, so both texts use :parentName: and the key is parentName.
      /// </summary>
      public static T BO_GetNonIntegratedBODependentLinkAttrList<T>(this DbSession db, string typeName, string groupName, string conceptName, string parentName, Func<IDbQuery<DtoBO_GetBODependentLinkAttrList>, T> executor)
      {
         const string MSSQL = "exec dbo.prGetNonIntegratedBODependentLinkAttrList @p_typeName = :typeName:, @p_groupName = :groupName:, @p_conceptName = :conceptName:, @p_parentName = :parentName:";
         const string PGSQL = "exec md_bo.prGetNonIntegratedBODependentLinkAttrList(p_typeName => :typeName:, p_groupName => :groupName:, p_conceptName => :conceptName:, p_parentName => :parentName:, cr => :pCr:);";
         var parameters = new QueryParameters { { "typeName", DbType.String, typeName }, { "groupName", DbType.String, groupName }, { "conceptName", DbType.String, conceptName }, { "parentName", DbType.String, parentName } };
         return executor(db.CreateQuery<DtoBO_GetBODependentLinkAttrList>(nameof(BO_GetNonIntegratedBODependentLinkAttrList), MSSQL, PGSQL, parameters));
      }

      /// <summary>
      /// Registers an attribute on the type with no group, concept or rule text, unlike the
      /// dependent rules. allowEdit is not sent here; only BO_UpdateBOIndependentAttribute carries
      /// it.
      /// </summary>
      public static void BO_AddBOIndependentAttribute(this DbSession db, string typeName, string attributeName)
      {
         const string MSSQL = "exec dbo.prAddBOIndependentAttribute @p_typeName = :typeName:, @p_attributeName = :attributeName:";
         const string PGSQL = "exec md_bo.prAddBOIndependentAttribute(p_typeName => :typeName:, p_attributeName => :attributeName:);";
         var parameters = new QueryParameters { { "typeName", DbType.String, typeName }, { "attributeName", DbType.String, attributeName } };
         db.ExecuteCommand(nameof(BO_AddBOIndependentAttribute), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// Sets allowEdit for the attribute named by type and attribute name; the Boolean is sent on
      /// every call.
      /// </summary>
      public static void BO_UpdateBOIndependentAttribute(this DbSession db, string typeName, string attributeName, bool allowEdit)
      {
         const string MSSQL = "exec dbo.prUpdateBOIndependentAttribute @p_typeName = :typeName:, @p_attributeName = :attributeName:, @p_allowEdit = :allowEdit:";
         const string PGSQL = "exec md_bo.prUpdateBOIndependentAttribute(p_typeName => :typeName:, p_attributeName => :attributeName:, p_allowEdit => :allowEdit:);";
         var parameters = new QueryParameters { { "typeName", DbType.String, typeName }, { "attributeName", DbType.String, attributeName }, { "allowEdit", DbType.Boolean, allowEdit } };
         db.ExecuteCommand(nameof(BO_UpdateBOIndependentAttribute), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// Removes the independent attribute by type and attribute name.
      /// </summary>
      public static void BO_DelBOIndependentAttribute(this DbSession db, string typeName, string attributeName)
      {
         const string MSSQL = "exec dbo.prDelBOIndependentAttribute @p_typeName = :typeName:, @p_attributeName = :attributeName:";
         const string PGSQL = "exec md_bo.prDelBOIndependentAttribute(p_typeName => :typeName:, p_attributeName => :attributeName:);";
         var parameters = new QueryParameters { { "typeName", DbType.String, typeName }, { "attributeName", DbType.String, attributeName } };
         db.ExecuteCommand(nameof(BO_DelBOIndependentAttribute), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// An independent link attribute is identified by typeName, parentTypeName, linkName and
      /// attributeName together. As with the plain attribute, allowEdit is left to the update call.
      /// </summary>
      public static void BO_AddBOIndependentLinkAttr(this DbSession db, string typeName, string parentTypeName, string linkName, string attributeName)
      {
         const string MSSQL = "exec dbo.prAddBOIndependentLinkAttr @p_typeName = :typeName:, @p_parentTypeName = :parentTypeName:, @p_linkName = :linkName:, @p_attributeName = :attributeName:";
         const string PGSQL = "exec md_bo.prAddBOIndependentLinkAttr(p_typeName => :typeName:, p_parentTypeName => :parentTypeName:, p_linkName => :linkName:, p_attributeName => :attributeName:);";
         var parameters = new QueryParameters { { "typeName", DbType.String, typeName }, { "parentTypeName", DbType.String, parentTypeName }, { "linkName", DbType.String, linkName }, { "attributeName", DbType.String, attributeName } };
         db.ExecuteCommand(nameof(BO_AddBOIndependentLinkAttr), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// Takes the same four names plus allowEdit as Boolean.
      /// </summary>
      public static void BO_UpdateBOIndependentLinkAttr(this DbSession db, string typeName, string parentTypeName, string linkName, string attributeName, bool allowEdit)
      {
         const string MSSQL = "exec dbo.prUpdateBOIndependentLinkAttr @p_typeName = :typeName:, @p_parentTypeName = :parentTypeName:, @p_linkName = :linkName:, @p_attributeName = :attributeName:, @p_allowEdit = :allowEdit:";
         const string PGSQL = "exec md_bo.prUpdateBOIndependentLinkAttr(p_typeName => :typeName:, p_parentTypeName => :parentTypeName:, p_linkName => :linkName:, p_attributeName => :attributeName:, p_allowEdit => :allowEdit:);";
         var parameters = new QueryParameters { { "typeName", DbType.String, typeName }, { "parentTypeName", DbType.String, parentTypeName }, { "linkName", DbType.String, linkName }, { "attributeName", DbType.String, attributeName }, { "allowEdit", DbType.Boolean, allowEdit } };
         db.ExecuteCommand(nameof(BO_UpdateBOIndependentLinkAttr), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// Deletes by the same four names that added the link attribute.
      /// </summary>
      public static void BO_DelBOIndependentLinkAttr(this DbSession db, string typeName, string parentTypeName, string linkName, string attributeName)
      {
         const string MSSQL = "exec dbo.prDelBOIndependentLinkAttr @p_typeName = :typeName:, @p_parentTypeName = :parentTypeName:, @p_linkName = :linkName:, @p_attributeName = :attributeName:";
         const string PGSQL = "exec md_bo.prDelBOIndependentLinkAttr(p_typeName => :typeName:, p_parentTypeName => :parentTypeName:, p_linkName => :linkName:, p_attributeName => :attributeName:);";
         var parameters = new QueryParameters { { "typeName", DbType.String, typeName }, { "parentTypeName", DbType.String, parentTypeName }, { "linkName", DbType.String, linkName }, { "attributeName", DbType.String, attributeName } };
         db.ExecuteCommand(nameof(BO_DelBOIndependentLinkAttr), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// Reads the type's independent attributes as DtoBO_GetBOIndependentAttributes rows, keyed by
      /// type name only.
      /// </summary>
      public static T BO_GetBOIndependentAttributes<T>(this DbSession db, string typeName, Func<IDbQuery<DtoBO_GetBOIndependentAttributes>, T> executor)
      {
         const string MSSQL = "exec dbo.prGetBOIndependentAttributes @p_typeName = :typeName:";
         const string PGSQL = "exec md_bo.prGetBOIndependentAttributes(p_typeName => :typeName:, cr => :pCr:);";
         var parameters = new QueryParameters { { "typeName", DbType.String, typeName } };
         return executor(db.CreateQuery<DtoBO_GetBOIndependentAttributes>(nameof(BO_GetBOIndependentAttributes), MSSQL, PGSQL, parameters));
      }

      /// <summary>
      /// The WithBR variant uses the untyped CreateQuery, so its executor reads raw columns from an
      /// IDbQuery, while the reader above gets DTO-typed rows; both send only the type name.
      /// </summary>
      public static T BO_GetBOIndependentAttributesWithBR<T>(this DbSession db, string typeName, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetBOIndependentAttributesWithBR @p_typeName = :typeName:";
         const string PGSQL = "exec md_bo.prGetBOIndependentAttributesWithBR(p_typeName => :typeName:, cr => :pCr:);";
         var parameters = new QueryParameters { { "typeName", DbType.String, typeName } };
         return executor(db.CreateQuery(nameof(BO_GetBOIndependentAttributesWithBR), MSSQL, PGSQL, parameters));
      }

      /// <summary>
      /// Adds a rule for an independent attribute with group, concept and text, and returns the
      /// pResult int. The update, order and delete methods below address these rules by an int id
      /// instead of names, unlike dependent rules, which are keyed by the triple.
      /// </summary>
      public static int BO_AddBOIndependentAttrBindingRule(this DbSession db, string typeName, string attributeName, string groupName, string conceptName, string bindingRule)
      {
         const string MSSQL = "exec dbo.prAddBOIndependentAttrBindingRule @p_typeName = :typeName:, @p_attributeName = :attributeName:, @p_groupName = :groupName:, @p_conceptName = :conceptName:, @p_bindingRule = :bindingRule:, @p_result = :pResult: out";
         const string PGSQL = "exec md_bo.prAddBOIndependentAttrBindingRule(p_typeName => :typeName:, p_attributeName => :attributeName:, p_groupName => :groupName:, p_conceptName => :conceptName:, p_bindingRule => :bindingRule:, p_result => :pResult:);";
         var parameters = new QueryParameters { { "typeName", DbType.String, typeName }, { "attributeName", DbType.String, attributeName }, { "groupName", DbType.String, groupName }, { "conceptName", DbType.String, conceptName }, { "bindingRule", DbType.String, bindingRule }, { "pResult", ParameterDirection.Output, DbType.Int32 } };
         return db.ExecuteCommand(nameof(BO_AddBOIndependentAttrBindingRule), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
      }

      /// <summary>
      /// Like the attribute version, with parentTypeName and linkName added: eight parameters
      /// counting the Output pResult entry, whose int is returned.
      /// </summary>
      public static int BO_AddBOIndependentLinkAttrBindingRule(this DbSession db, string typeName, string parentTypeName, string linkName, string attributeName, string groupName, string conceptName, string bindingRule)
      {
         const string MSSQL = "exec dbo.prAddBOIndependentLinkAttrBindingRule @p_typeName = :typeName:, @p_parentTypeName = :parentTypeName:, @p_linkName = :linkName:, @p_attributeName = :attributeName:, @p_groupName = :groupName:, @p_conceptName = :conceptName:, @p_bindingRule = :bindingRule:, @p_result = :pResult: out";
         const string PGSQL = "exec md_bo.prAddBOIndependentLinkAttrBindingRule(p_typeName => :typeName:, p_parentTypeName => :parentTypeName:, p_linkName => :linkName:, p_attributeName => :attributeName:, p_groupName => :groupName:, p_conceptName => :conceptName:, p_bindingRule => :bindingRule:, p_result => :pResult:);";
         var parameters = new QueryParameters { { "typeName", DbType.String, typeName }, { "parentTypeName", DbType.String, parentTypeName }, { "linkName", DbType.String, linkName }, { "attributeName", DbType.String, attributeName }, { "groupName", DbType.String, groupName }, { "conceptName", DbType.String, conceptName }, { "bindingRule", DbType.String, bindingRule }, { "pResult", ParameterDirection.Output, DbType.Int32 } };
         return db.ExecuteCommand(nameof(BO_AddBOIndependentLinkAttrBindingRule), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
      }

      /// <summary>
      /// Addresses the rule by its Int32 id and sends the new group, concept and text together.
      /// There is no old-name pair as in BO_UpdateBOTypeBindingRule, since the id stands in for the
      /// old names.
      /// </summary>
      public static void BO_UpdateBOIndependentAttrBindingRule(this DbSession db, int boIndependentAttrBindingRuleId, string groupName, string conceptName, string bindingRule)
      {
         const string MSSQL = "exec dbo.prUpdateBOIndependentAttrBindingRule @p_id = :id:, @p_groupName = :groupName:, @p_conceptName = :conceptName:, @p_bindingRule = :bindingRule:";
         const string PGSQL = "exec md_bo.prUpdateBOIndependentAttrBindingRule(p_id => :id:, p_groupName => :groupName:, p_conceptName => :conceptName:, p_bindingRule => :bindingRule:);";
         var parameters = new QueryParameters { { "id", DbType.Int32, boIndependentAttrBindingRuleId }, { "groupName", DbType.String, groupName }, { "conceptName", DbType.String, conceptName }, { "bindingRule", DbType.String, bindingRule } };
         db.ExecuteCommand(nameof(BO_UpdateBOIndependentAttrBindingRule), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// The link attribute counterpart: an id plus the same three strings, sent to its own
      /// procedure.
      /// </summary>
      public static void BO_UpdateBOIndependentLinkAttrBindingRule(this DbSession db, int boIndependentLinkAttrBindingRuleId, string groupName, string conceptName, string bindingRule)
      {
         const string MSSQL = "exec dbo.prUpdateBOIndependentLinkAttrBindingRule @p_id = :id:, @p_groupName = :groupName:, @p_conceptName = :conceptName:, @p_bindingRule = :bindingRule:";
         const string PGSQL = "exec md_bo.prUpdateBOIndependentLinkAttrBindingRule(p_id => :id:, p_groupName => :groupName:, p_conceptName => :conceptName:, p_bindingRule => :bindingRule:);";
         var parameters = new QueryParameters { { "id", DbType.Int32, boIndependentLinkAttrBindingRuleId }, { "groupName", DbType.String, groupName }, { "conceptName", DbType.String, conceptName }, { "bindingRule", DbType.String, bindingRule } };
         db.ExecuteCommand(nameof(BO_UpdateBOIndependentLinkAttrBindingRule), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// Sets an attribute rule's order by id. The Int32 order is not checked, so 0, negative or
      /// repeated values reach the procedure as given.
      /// </summary>
      public static void BO_SetBOIndependentAttrBindingRuleOrder(this DbSession db, int boIndependentAttrBindingRuleId, int order)
      {
         const string MSSQL = "exec dbo.prSetBOIndependentAttrBindingRuleOrder @p_id = :id:, @p_order = :order:";
         const string PGSQL = "exec md_bo.prSetBOIndependentAttrBindingRuleOrder(p_id => :id:, p_order => :order:);";
         var parameters = new QueryParameters { { "id", DbType.Int32, boIndependentAttrBindingRuleId }, { "order", DbType.Int32, order } };
         db.ExecuteCommand(nameof(BO_SetBOIndependentAttrBindingRuleOrder), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// Sends the same two Int32 values to the link attribute rule procedure. Nothing here checks
      /// which add method produced the id.
      /// </summary>
      public static void BO_SetBOIndependentLinkAttrBindingRuleOrder(this DbSession db, int boIndependentLinkAttrBindingRuleId, int order)
      {
         const string MSSQL = "exec dbo.prSetBOIndependentLinkAttrBindingRuleOrder @p_id = :id:, @p_order = :order:";
         const string PGSQL = "exec md_bo.prSetBOIndependentLinkAttrBindingRuleOrder(p_id => :id:, p_order => :order:);";
         var parameters = new QueryParameters { { "id", DbType.Int32, boIndependentLinkAttrBindingRuleId }, { "order", DbType.Int32, order } };
         db.ExecuteCommand(nameof(BO_SetBOIndependentLinkAttrBindingRuleOrder), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// Deletes an attribute rule by id alone; no names are sent.
      /// </summary>
      public static void BO_DelBOIndependentAttrBindingRule(this DbSession db, int boIndependentAttrBindingRuleId)
      {
         const string MSSQL = "exec dbo.prDelBOIndependentAttrBindingRule @p_id = :id:";
         const string PGSQL = "exec md_bo.prDelBOIndependentAttrBindingRule(p_id => :id:);";
         var parameters = new QueryParameters { { "id", DbType.Int32, boIndependentAttrBindingRuleId } };
         db.ExecuteCommand(nameof(BO_DelBOIndependentAttrBindingRule), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// Deletes a link attribute rule by id alone.
      /// </summary>
      public static void BO_DelBOIndependentLinkAttrBindingRule(this DbSession db, int boIndependentLinkAttrBindingRuleId)
      {
         const string MSSQL = "exec dbo.prDelBOIndependentLinkAttrBindingRule @p_id = :id:";
         const string PGSQL = "exec md_bo.prDelBOIndependentLinkAttrBindingRule(p_id => :id:);";
         var parameters = new QueryParameters { { "id", DbType.Int32, boIndependentLinkAttrBindingRuleId } };
         db.ExecuteCommand(nameof(BO_DelBOIndependentLinkAttrBindingRule), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// Reads the rules for one independent attribute, addressed by type and attribute name, as
      /// DtoBO_GetBOIndependentAttrBindingRules rows.
      /// </summary>
      public static T BO_GetBOIndependentAttrBindingRules<T>(this DbSession db, string typeName, string attributeName, Func<IDbQuery<DtoBO_GetBOIndependentAttrBindingRules>, T> executor)
      {
         const string MSSQL = "exec dbo.prGetBOIndependentAttrBindingRules @p_typeName = :typeName:, @p_attributeName = :attributeName:";
         const string PGSQL = "exec md_bo.prGetBOIndependentAttrBindingRules(p_typeName => :typeName:, p_attributeName => :attributeName:, cr => :pCr:);";
         var parameters = new QueryParameters { { "typeName", DbType.String, typeName }, { "attributeName", DbType.String, attributeName } };
         return executor(db.CreateQuery<DtoBO_GetBOIndependentAttrBindingRules>(nameof(BO_GetBOIndependentAttrBindingRules), MSSQL, PGSQL, parameters));
      }

      /// <summary>
      /// Reads the rules for one independent link attribute, addressed by the four names used to
      /// add it.
      /// </summary>
      public static T BO_GetBOIndependentLinkAttrBindingRules<T>(this DbSession db, string typeName, string parentTypeName, string linkName, string attributeName, Func<IDbQuery<DtoBO_GetBOIndependentLinkAttrBindingRules>, T> executor)
      {
         const string MSSQL = "exec dbo.prGetBOIndependentLinkAttrBindingRules @p_typeName = :typeName:, @p_parentTypeName = :parentTypeName:, @p_linkName = :linkName:, @p_attributeName = :attributeName:";
         const string PGSQL = "exec md_bo.prGetBOIndependentLinkAttrBindingRules(p_typeName => :typeName:, p_parentTypeName => :parentTypeName:, p_linkName => :linkName:, p_attributeName => :attributeName:, cr => :pCr:);";
         var parameters = new QueryParameters { { "typeName", DbType.String, typeName }, { "parentTypeName", DbType.String, parentTypeName }, { "linkName", DbType.String, linkName }, { "attributeName", DbType.String, attributeName } };
         return executor(db.CreateQuery<DtoBO_GetBOIndependentLinkAttrBindingRules>(nameof(BO_GetBOIndependentLinkAttrBindingRules), MSSQL, PGSQL, parameters));
      }

      /// <summary>
      /// Lists the type's attributes as DtoBO_GetBOIndependentAttributeList rows; as with the
      /// dependent list, the DTO name leaves out NonIntegrated.
      /// </summary>
      public static T BO_GetNonIntegratedBOIndependentAttrList<T>(this DbSession db, string typeName, Func<IDbQuery<DtoBO_GetBOIndependentAttributeList>, T> executor)
      {
         const string MSSQL = "exec dbo.prGetNonIntegratedBOIndependentAttrList @p_typeName = :typeName:";
         const string PGSQL = "exec md_bo.prGetNonIntegratedBOIndependentAttrList(p_typeName => :typeName:, cr => :pCr:);";
         var parameters = new QueryParameters { { "typeName", DbType.String, typeName } };
         return executor(db.CreateQuery<DtoBO_GetBOIndependentAttributeList>(nameof(BO_GetNonIntegratedBOIndependentAttrList), MSSQL, PGSQL, parameters));
      }

      /// <summary>
      /// Uses parentName, not parentTypeName, for the parent, matching the dependent list reader.
      /// </summary>
      public static T BO_GetNonIntegratedBOIndependentLinkAttrList<T>(this DbSession db, string typeName, string parentName, Func<IDbQuery<DtoBO_GetBOIndependentLinkAttrList>, T> executor)
      {
         const string MSSQL = "exec dbo.prGetNonIntegratedBOIndependentLinkAttrList @p_typeName = :typeName:, @p_parentName = :parentName:";
         const string PGSQL = "exec md_bo.prGetNonIntegratedBOIndependentLinkAttrList(p_typeName => :typeName:, p_parentName => :parentName:, cr => :pCr:);";
         var parameters = new QueryParameters { { "typeName", DbType.String, typeName }, { "parentName", DbType.String, parentName } };
         return executor(db.CreateQuery<DtoBO_GetBOIndependentLinkAttrList>(nameof(BO_GetNonIntegratedBOIndependentLinkAttrList), MSSQL, PGSQL, parameters));
      }

      /// <summary>
      /// Reads the classification binding rules for a type, keyed by type name only.
      /// </summary>
      public static T BO_GetPolynomClassificationBindingRules<T>(this DbSession db, string typeName, Func<IDbQuery<DtoBO_GetPolynomClassificationBindingRules>, T> executor)
      {
         const string MSSQL = "exec dbo.prGetPolynomClassificationBindingRules @p_typeName = :typeName:";
         const string PGSQL = "exec md_bo.prGetPolynomClassificationBindingRules(p_typeName => :typeName:, cr => :pCr:);";
         var parameters = new QueryParameters { { "typeName", DbType.String, typeName } };
         return executor(db.CreateQuery<DtoBO_GetPolynomClassificationBindingRules>(nameof(BO_GetPolynomClassificationBindingRules), MSSQL, PGSQL, parameters));
      }

      /// <summary>
      /// Adds a classification rule by type, group and concept with its text and returns the
      /// pResult int. As with the type binding rules, update and delete below address it by names.
      /// </summary>
      public static int BO_AddPolynomClassificationBindingRule(this DbSession db, string typeName, string groupName, string conceptName, string bindingRule)
      {
         const string MSSQL = "exec dbo.prAddPolynomClassificationBindingRule @p_typeName = :typeName:, @p_groupName = :groupName:, @p_conceptName = :conceptName:, @p_bindingRule = :bindingRule:, @p_result = :pResult: out";
         const string PGSQL = "exec md_bo.prAddPolynomClassificationBindingRule(p_typeName => :typeName:, p_groupName => :groupName:, p_conceptName => :conceptName:, p_bindingRule => :bindingRule:, p_result => :pResult:);";
         var parameters = new QueryParameters { { "typeName", DbType.String, typeName }, { "groupName", DbType.String, groupName }, { "conceptName", DbType.String, conceptName }, { "bindingRule", DbType.String, bindingRule }, { "pResult", ParameterDirection.Output, DbType.Int32 } };
         return db.ExecuteCommand(nameof(BO_AddPolynomClassificationBindingRule), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
      }

      /// <summary>
      /// Uses the same old/new scheme as BO_UpdateBOTypeBindingRule: the rule is found by
      /// groupNameOld and conceptNameOld, and the new pair is sent beside them with the rule text.
      /// </summary>
      public static void BO_UpdatePolynomClassificationBindingRule(this DbSession db, string typeName, string groupNameOld, string conceptNameOld, string groupNameNew, string conceptNameNew, string bindingRule)
      {
         const string MSSQL = "exec dbo.prUpdatePolynomClassificationBindingRule @p_typeName = :typeName:, @p_groupNameOld = :groupNameOld:, @p_conceptNameOld = :conceptNameOld:, @p_groupNameNew = :groupNameNew:, @p_conceptNameNew = :conceptNameNew:, @p_bindingRule = :bindingRule:";
         const string PGSQL = "exec md_bo.prUpdatePolynomClassificationBindingRule(p_typeName => :typeName:, p_groupNameOld => :groupNameOld:, p_conceptNameOld => :conceptNameOld:, p_groupNameNew => :groupNameNew:, p_conceptNameNew => :conceptNameNew:, p_bindingRule => :bindingRule:);";
         var parameters = new QueryParameters { { "typeName", DbType.String, typeName }, { "groupNameOld", DbType.String, groupNameOld }, { "conceptNameOld", DbType.String, conceptNameOld }, { "groupNameNew", DbType.String, groupNameNew }, { "conceptNameNew", DbType.String, conceptNameNew }, { "bindingRule", DbType.String, bindingRule } };
         db.ExecuteCommand(nameof(BO_UpdatePolynomClassificationBindingRule), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// Deletes the classification rule by the triple. Unlike the type binding rules, these rules
      /// have no order setter in this class.
      /// </summary>
      public static void BO_DelPolynomClassificationBindingRule(this DbSession db, string typeName, string groupName, string conceptName)
      {
         const string MSSQL = "exec dbo.prDelPolynomClassificationBindingRule @p_typeName = :typeName:, @p_groupName = :groupName:, @p_conceptName = :conceptName:";
         const string PGSQL = "exec md_bo.prDelPolynomClassificationBindingRule(p_typeName => :typeName:, p_groupName => :groupName:, p_conceptName => :conceptName:);";
         var parameters = new QueryParameters { { "typeName", DbType.String, typeName }, { "groupName", DbType.String, groupName }, { "conceptName", DbType.String, conceptName } };
         db.ExecuteCommand(nameof(BO_DelPolynomClassificationBindingRule), MSSQL, PGSQL, parameters);
      }
   }
}
