/*
 * Wraps each stored procedure of the effectivity schema in a DbSession extension method, so
 * callers reach versions, links, effectivity rules and fixed contexts without writing SQL. Each
 * method holds two texts of the same call: one for SQL Server in dbo and one for PostgreSQL in
 * dt_effectivity. Both texts use :name: placeholders bound from a single QueryParameters set, and
 * the method passes them to the session together with its own name. Writers go through
 * ExecuteCommand, and those that declare an Output pResult return its int. Readers build a query
 * with CreateQuery and return whatever the caller's executor makes of it. The methods keep no
 * state of their own beyond the session passed in.
 */
namespace Welletec.Plm.AppServer
{
   using System;
   using System.Data;
   using Welletec.Plm.DbAccess;

   /// <summary>
   /// Wrappers of the effectivities of versions and links, their attribute values, the effectivity rules and the fixed
   /// contexts (Database/versions_effectivity.sql).
   /// </summary>
   internal static partial class DbLoodsmanSession
   {
      public static int PROC_AddVersionEff(this DbSession db, int versionId, int effTypeId)
      {
         // The SQL Server text marks the result with out, while the PostgreSQL text passes the
         // same placeholder as a plain named argument, so there the direction is declared only in
         // the parameter set below.
         const string MSSQL = "exec dbo.prAddVersionEff @p_inIdVersion = :versionId:, @p_inIdEffType = :effTypeId:, @p_result = :pResult: out";
         const string PGSQL = "exec dt_effectivity.prAddVersionEff(p_inIdVersion => :versionId:, p_inIdEffType => :effTypeId:, p_result => :pResult:);";
         // One set serves both texts because they use the same placeholder names; pResult carries
         // no input value, only its type and the Output direction.
         var parameters = new QueryParameters { { "versionId", DbType.Int32, versionId }, { "effTypeId", DbType.Int32, effTypeId }, { "pResult", ParameterDirection.Output, DbType.Int32 } };
         return db.ExecuteCommand(nameof(PROC_AddVersionEff), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
      }

      /// <summary>
      /// Same shape as PROC_AddVersionEff, but it takes an effId where that method takes an
      /// effTypeId, and it also returns the procedure's pResult int.
      /// </summary>
      public static int PROC_AddVersionToEff(this DbSession db, int versionId, int effId)
      {
         const string MSSQL = "exec dbo.prAddVersionToEff @p_inIdVersion = :versionId:, @p_inIdEff = :effId:, @p_result = :pResult: out";
         const string PGSQL = "exec dt_effectivity.prAddVersionToEff(p_inIdVersion => :versionId:, p_inIdEff => :effId:, p_result => :pResult:);";
         var parameters = new QueryParameters { { "versionId", DbType.Int32, versionId }, { "effId", DbType.Int32, effId }, { "pResult", ParameterDirection.Output, DbType.Int32 } };
         return db.ExecuteCommand(nameof(PROC_AddVersionToEff), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
      }

      /// <summary>
      /// Declares no output, so nothing here tells the caller whether a row matched. Both versionId
      /// and effId are bound, unlike PROC_DelLinkEff, which passes the effId alone.
      /// </summary>
      public static void PROC_DelVersionEff(this DbSession db, int versionId, int effId)
      {
         const string MSSQL = "exec dbo.prDelVersionEff @p_inIdVersion = :versionId:, @p_inIdEff = :effId:";
         const string PGSQL = "exec dt_effectivity.prDelVersionEff(p_inIdVersion => :versionId:, p_inIdEff => :effId:);";
         var parameters = new QueryParameters { { "versionId", DbType.Int32, versionId }, { "effId", DbType.Int32, effId } };
         db.ExecuteCommand(nameof(PROC_DelVersionEff), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// Nothing runs here: the query is built unexecuted and handed to executor, which decides how
      /// to read the rows and what T to return. The PostgreSQL text ends with a cursor argument cr
      /// =&gt; :pCr: that has no counterpart in the SQL Server text and is not declared in the
      /// parameter set.
      /// </summary>
      public static T PROC_GetVersionEff<T>(this DbSession db, int versionId, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetVersionEff @p_inIdVersion = :versionId:";
         const string PGSQL = "exec dt_effectivity.prGetVersionEff(p_inIdVersion => :versionId:, cr => :pCr:);";
         var parameters = new QueryParameters { { "versionId", DbType.Int32, versionId } };
         return executor(db.CreateQuery(nameof(PROC_GetVersionEff), MSSQL, PGSQL, parameters));
      }

      /// <summary>
      /// Reads from the other side of PROC_GetVersionEff: it is keyed by an effectivity id instead
      /// of a version id, and the caller's executor again reads the rows.
      /// </summary>
      public static T PROC_GetEffVersions<T>(this DbSession db, int effId, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetEffVersions @p_inIdEff = :effId:";
         const string PGSQL = "exec dt_effectivity.prGetEffVersions(p_inIdEff => :effId:, cr => :pCr:);";
         var parameters = new QueryParameters { { "effId", DbType.Int32, effId } };
         return executor(db.CreateQuery(nameof(PROC_GetEffVersions), MSSQL, PGSQL, parameters));
      }

      /// <summary>
      /// Binds effId before versionId, the reverse of the order in PROC_AddVersionToEff; because
      /// the placeholders are named, each value is tied to its slot by name, not by position.
      /// </summary>
      public static void PROC_SetEffFinalProduct(this DbSession db, int effId, int versionId)
      {
         const string MSSQL = "exec dbo.prSetEffFinalProduct @p_inIdEff = :effId:, @p_inIdVersion = :versionId:";
         const string PGSQL = "exec dt_effectivity.prSetEffFinalProduct(p_inIdEff => :effId:, p_inIdVersion => :versionId:);";
         var parameters = new QueryParameters { { "effId", DbType.Int32, effId }, { "versionId", DbType.Int32, versionId } };
         db.ExecuteCommand(nameof(PROC_SetEffFinalProduct), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// Both the attribute name and the value go as DbType.String, so a numeric or date value
      /// reaches the procedure as text in whatever form the caller formatted it.
      /// </summary>
      public static void PROC_SetEffAttrValue(this DbSession db, int effId, string attrName, string value)
      {
         const string MSSQL = "exec dbo.prSetEffAttrValue @p_inIdEff = :effId:, @p_stAttrName = :attrName:, @p_stValue = :value:";
         const string PGSQL = "exec dt_effectivity.prSetEffAttrValue(p_inIdEff => :effId:, p_stAttrName => :attrName:, p_stValue => :value:);";
         var parameters = new QueryParameters { { "effId", DbType.Int32, effId }, { "attrName", DbType.String, attrName }, { "value", DbType.String, value } };
         db.ExecuteCommand(nameof(PROC_SetEffAttrValue), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// Takes the same effId and attrName pair that PROC_SetEffAttrValue writes under, without a
      /// value.
      /// </summary>
      public static void PROC_DelEffAttrValue(this DbSession db, int effId, string attrName)
      {
         const string MSSQL = "exec dbo.prDelEffAttrValue @p_inIdEff = :effId:, @p_stAttrName = :attrName:";
         const string PGSQL = "exec dt_effectivity.prDelEffAttrValue(p_inIdEff => :effId:, p_stAttrName => :attrName:);";
         var parameters = new QueryParameters { { "effId", DbType.Int32, effId }, { "attrName", DbType.String, attrName } };
         db.ExecuteCommand(nameof(PROC_DelEffAttrValue), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// The effectivity writers above take an effId, but this reader is keyed by versionId and
      /// linkId together. Both are non-nullable Int32s, so an int has to be passed for each.
      /// </summary>
      public static T PROC_GetEffAttrValues<T>(this DbSession db, int versionId, int linkId, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetEffAttrValues @p_inIdVersion = :versionId:, @p_inIdLink = :linkId:";
         const string PGSQL = "exec dt_effectivity.prGetEffAttrValues(p_inIdVersion => :versionId:, p_inIdLink => :linkId:, cr => :pCr:);";
         var parameters = new QueryParameters { { "versionId", DbType.Int32, versionId }, { "linkId", DbType.Int32, linkId } };
         return executor(db.CreateQuery(nameof(PROC_GetEffAttrValues), MSSQL, PGSQL, parameters));
      }

      /// <summary>
      /// Reads by effectivity type rather than by effectivity, using the same kind of effTypeId
      /// argument that PROC_AddVersionEff and PROC_AddLinkEff take.
      /// </summary>
      public static T PROC_GetEffTypeAttributes<T>(this DbSession db, int effTypeId, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetEffTypeAttributes @p_inIdEffType = :effTypeId:";
         const string PGSQL = "exec dt_effectivity.prGetEffTypeAttributes(p_inIdEffType => :effTypeId:, cr => :pCr:);";
         var parameters = new QueryParameters { { "effTypeId", DbType.Int32, effTypeId } };
         return executor(db.CreateQuery(nameof(PROC_GetEffTypeAttributes), MSSQL, PGSQL, parameters));
      }

      /// <summary>
      /// Keyed by a pair of type id and state id, both required Int32s; what the rows mean and how
      /// they are read is left to the executor.
      /// </summary>
      public static T PROC_GetTypeStateEffAccess<T>(this DbSession db, int typeId, int stateId, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetTypeStateEffAccess @p_inIdType = :typeId:, @p_inIdState = :stateId:";
         const string PGSQL = "exec dt_effectivity.prGetTypeStateEffAccess(p_inIdType => :typeId:, p_inIdState => :stateId:, cr => :pCr:);";
         var parameters = new QueryParameters { { "typeId", DbType.Int32, typeId }, { "stateId", DbType.Int32, stateId } };
         return executor(db.CreateQuery(nameof(PROC_GetTypeStateEffAccess), MSSQL, PGSQL, parameters));
      }

      /// <summary>
      /// Binds three required inputs (the link, the effectivity type and a version) and returns the
      /// pResult int read from the executed command.
      /// </summary>
      public static int PROC_AddLinkEff(this DbSession db, int linkId, int effTypeId, int versionId)
      {
         const string MSSQL = "exec dbo.prAddLinkEff @p_inIdLink = :linkId:, @p_inIdEffType = :effTypeId:, @p_inIdVersion = :versionId:, @p_result = :pResult: out";
         const string PGSQL = "exec dt_effectivity.prAddLinkEff(p_inIdLink => :linkId:, p_inIdEffType => :effTypeId:, p_inIdVersion => :versionId:, p_result => :pResult:);";
         var parameters = new QueryParameters { { "linkId", DbType.Int32, linkId }, { "effTypeId", DbType.Int32, effTypeId }, { "versionId", DbType.Int32, versionId }, { "pResult", ParameterDirection.Output, DbType.Int32 } };
         return db.ExecuteCommand(nameof(PROC_AddLinkEff), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
      }

      /// <summary>
      /// Only the effId is passed, so neither the link nor a version is named in this call; compare
      /// PROC_DelVersionEff, which needs the version as well.
      /// </summary>
      public static void PROC_DelLinkEff(this DbSession db, int effId)
      {
         const string MSSQL = "exec dbo.prDelLinkEff @p_inIdEff = :effId:";
         const string PGSQL = "exec dt_effectivity.prDelLinkEff(p_inIdEff => :effId:);";
         var parameters = new QueryParameters { { "effId", DbType.Int32, effId } };
         db.ExecuteCommand(nameof(PROC_DelLinkEff), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// Reads by link and version together, the same pair PROC_AddLinkEff takes besides the type.
      /// </summary>
      public static T PROC_GetLinkEffs<T>(this DbSession db, int linkId, int versionId, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetLinkEffs @p_inIdLink = :linkId:, @p_inIdVersion = :versionId:";
         const string PGSQL = "exec dt_effectivity.prGetLinkEffs(p_inIdLink => :linkId:, p_inIdVersion => :versionId:, cr => :pCr:);";
         var parameters = new QueryParameters { { "linkId", DbType.Int32, linkId }, { "versionId", DbType.Int32, versionId } };
         return executor(db.CreateQuery(nameof(PROC_GetLinkEffs), MSSQL, PGSQL, parameters));
      }

      /// <summary>
      /// singleVersion is an int rather than a bool and goes as DbType.Int32; the procedure's
      /// pResult int comes back from the output parameter.
      /// </summary>
      public static int PROC_NewEffRule(this DbSession db, string name, int singleVersion)
      {
         const string MSSQL = "exec dbo.prNewEffRule @p_stName = :name:, @p_inSingleVersion = :singleVersion:, @p_result = :pResult: out";
         const string PGSQL = "exec dt_effectivity.prNewEffRule(p_stName => :name:, p_inSingleVersion => :singleVersion:, p_result => :pResult:);";
         var parameters = new QueryParameters { { "name", DbType.String, name }, { "singleVersion", DbType.Int32, singleVersion }, { "pResult", ParameterDirection.Output, DbType.Int32 } };
         return db.ExecuteCommand(nameof(PROC_NewEffRule), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
      }

      /// <summary>
      /// singleVersion is nullable here although PROC_NewEffRule requires it; a null goes into the
      /// parameter set unchanged with the Int32 type, and name can likewise be null.
      /// </summary>
      public static void PROC_UpdEffRule(this DbSession db, int ruleId, string name, int? singleVersion)
      {
         const string MSSQL = "exec dbo.prUpdEffRule @p_inIdRule = :ruleId:, @p_stName = :name:, @p_inSingleVersion = :singleVersion:";
         const string PGSQL = "exec dt_effectivity.prUpdEffRule(p_inIdRule => :ruleId:, p_stName => :name:, p_inSingleVersion => :singleVersion:);";
         var parameters = new QueryParameters { { "ruleId", DbType.Int32, ruleId }, { "name", DbType.String, name }, { "singleVersion", DbType.Int32, singleVersion } };
         db.ExecuteCommand(nameof(PROC_UpdEffRule), MSSQL, PGSQL, parameters);
      }

      public static void PROC_SetEffRuleOwner(this DbSession db, int ruleId, bool own)
      {
         const string MSSQL = "exec dbo.prSetEffRuleOwner @p_inIdRule = :ruleId:, @p_biOwn = :own:";
         const string PGSQL = "exec dt_effectivity.prSetEffRuleOwner(p_inIdRule => :ruleId:, p_biOwn => :own:);";
         var parameters = new QueryParameters { { "ruleId", DbType.Int32, ruleId }, { "own", DbType.Boolean, own } };
         db.ExecuteCommand(nameof(PROC_SetEffRuleOwner), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// Takes only the rule id and returns nothing; whatever happens to the rule's components or
      /// contexts is up to the procedure.
      /// </summary>
      public static void PROC_DelEffRule(this DbSession db, int ruleId)
      {
         const string MSSQL = "exec dbo.prDelEffRule @p_inIdRule = :ruleId:";
         const string PGSQL = "exec dt_effectivity.prDelEffRule(p_inIdRule => :ruleId:);";
         var parameters = new QueryParameters { { "ruleId", DbType.Int32, ruleId } };
         db.ExecuteCommand(nameof(PROC_DelEffRule), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// Has no inputs, so the parameter set is empty but still passed; the SQL Server text then
      /// contains no placeholders, and the PostgreSQL text contains only the cursor argument.
      /// </summary>
      public static T PROC_GetEffRules<T>(this DbSession db, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetEffRules";
         const string PGSQL = "exec dt_effectivity.prGetEffRules(cr => :pCr:);";
         var parameters = new QueryParameters();
         return executor(db.CreateQuery(nameof(PROC_GetEffRules), MSSQL, PGSQL, parameters));
      }

      /// <summary>
      /// Returns pResult from the procedure. The position, structure, scope and param methods below
      /// are keyed by a componentId rather than a ruleId.
      /// </summary>
      public static int PROC_AddRuleComponent(this DbSession db, int ruleId)
      {
         const string MSSQL = "exec dbo.prAddRuleComponent @p_inIdRule = :ruleId:, @p_result = :pResult: out";
         const string PGSQL = "exec dt_effectivity.prAddRuleComponent(p_inIdRule => :ruleId:, p_result => :pResult:);";
         var parameters = new QueryParameters { { "ruleId", DbType.Int32, ruleId }, { "pResult", ParameterDirection.Output, DbType.Int32 } };
         return db.ExecuteCommand(nameof(PROC_AddRuleComponent), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
      }

      /// <summary>
      /// Unlike the other component writers, this one returns an int, read from pResult after the
      /// call; the procedure decides what that number holds.
      /// </summary>
      public static int PROC_SetRuleComponentPosition(this DbSession db, int componentId, int position)
      {
         const string MSSQL = "exec dbo.prSetRuleComponentPosition @p_inIdComponent = :componentId:, @p_inPosition = :position:, @p_result = :pResult: out";
         const string PGSQL = "exec dt_effectivity.prSetRuleComponentPosition(p_inIdComponent => :componentId:, p_inPosition => :position:, p_result => :pResult:);";
         var parameters = new QueryParameters { { "componentId", DbType.Int32, componentId }, { "position", DbType.Int32, position }, { "pResult", ParameterDirection.Output, DbType.Int32 } };
         return db.ExecuteCommand(nameof(PROC_SetRuleComponentPosition), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
      }

      /// <summary>
      /// Both settings are nullable, and each null is passed on unchanged under its own type:
      /// Boolean for exactStructure and Int32 for typeDocScope.
      /// </summary>
      public static void PROC_UpdRuleComponent(this DbSession db, int componentId, bool? exactStructure, int? typeDocScope)
      {
         const string MSSQL = "exec dbo.prUpdRuleComponent @p_inIdComponent = :componentId:, @p_biExactStructure = :exactStructure:, @p_inTypeDocScope = :typeDocScope:";
         const string PGSQL = "exec dt_effectivity.prUpdRuleComponent(p_inIdComponent => :componentId:, p_biExactStructure => :exactStructure:, p_inTypeDocScope => :typeDocScope:);";
         var parameters = new QueryParameters { { "componentId", DbType.Int32, componentId }, { "exactStructure", DbType.Boolean, exactStructure }, { "typeDocScope", DbType.Int32, typeDocScope } };
         db.ExecuteCommand(nameof(PROC_UpdRuleComponent), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// Takes only the component id; the rule it belongs to is not passed.
      /// </summary>
      public static void PROC_DelRuleComponent(this DbSession db, int componentId)
      {
         const string MSSQL = "exec dbo.prDelRuleComponent @p_inIdComponent = :componentId:";
         const string PGSQL = "exec dt_effectivity.prDelRuleComponent(p_inIdComponent => :componentId:);";
         var parameters = new QueryParameters { { "componentId", DbType.Int32, componentId } };
         db.ExecuteCommand(nameof(PROC_DelRuleComponent), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// Lists the components of one rule through the caller's executor; the rows are not read
      /// here.
      /// </summary>
      public static T PROC_GetRuleComponents<T>(this DbSession db, int ruleId, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetRuleComponents @p_inIdRule = :ruleId:";
         const string PGSQL = "exec dt_effectivity.prGetRuleComponents(p_inIdRule => :ruleId:, cr => :pCr:);";
         var parameters = new QueryParameters { { "ruleId", DbType.Int32, ruleId } };
         return executor(db.CreateQuery(nameof(PROC_GetRuleComponents), MSSQL, PGSQL, parameters));
      }

      /// <summary>
      /// The types array is passed as DbType.Binary without being read or changed here, so its
      /// layout is whatever the procedure expects.
      /// </summary>
      public static void PROC_SetRuleComponentScope(this DbSession db, int componentId, byte[] types)
      {
         const string MSSQL = "exec dbo.prSetRuleComponentScope @p_inIdComponent = :componentId:, @p_binTypes = :types:";
         const string PGSQL = "exec dt_effectivity.prSetRuleComponentScope(p_inIdComponent => :componentId:, p_binTypes => :types:);";
         var parameters = new QueryParameters { { "componentId", DbType.Int32, componentId }, { "types", DbType.Binary, types } };
         db.ExecuteCommand(nameof(PROC_SetRuleComponentScope), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// Read counterpart of PROC_SetRuleComponentScope, keyed by the same kind of componentId
      /// argument.
      /// </summary>
      public static T PROC_GetRuleComponentScope<T>(this DbSession db, int componentId, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetRuleComponentScope @p_inIdComponent = :componentId:";
         const string PGSQL = "exec dt_effectivity.prGetRuleComponentScope(p_inIdComponent => :componentId:, cr => :pCr:);";
         var parameters = new QueryParameters { { "componentId", DbType.Int32, componentId } };
         return executor(db.CreateQuery(nameof(PROC_GetRuleComponentScope), MSSQL, PGSQL, parameters));
      }

      /// <summary>
      /// Binds seven values: the key triple componentId, paramType and paramName; the text value;
      /// two required flags; and the nullable quickChange, which is passed on unchanged when null.
      /// </summary>
      public static void PROC_SetRuleComponentParam(this DbSession db, int componentId, int paramType, string paramName, string paramValue, bool anyValue, bool noValue, bool? quickChange)
      {
         const string MSSQL = "exec dbo.prSetRuleComponentParam @p_inIdComponent = :componentId:, @p_inParamType = :paramType:, @p_stParamName = :paramName:, @p_stParamValue = :paramValue:, @p_biAnyValue = :anyValue:, @p_biNoValue = :noValue:, @p_biQuickChange = :quickChange:";
         const string PGSQL = "exec dt_effectivity.prSetRuleComponentParam(p_inIdComponent => :componentId:, p_inParamType => :paramType:, p_stParamName => :paramName:, p_stParamValue => :paramValue:, p_biAnyValue => :anyValue:, p_biNoValue => :noValue:, p_biQuickChange => :quickChange:);";
         var parameters = new QueryParameters { { "componentId", DbType.Int32, componentId }, { "paramType", DbType.Int32, paramType }, { "paramName", DbType.String, paramName }, { "paramValue", DbType.String, paramValue }, { "anyValue", DbType.Boolean, anyValue }, { "noValue", DbType.Boolean, noValue }, { "quickChange", DbType.Boolean, quickChange } };
         db.ExecuteCommand(nameof(PROC_SetRuleComponentParam), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// Takes the same three key values as PROC_SetRuleComponentParam, without the value or the
      /// flags.
      /// </summary>
      public static void PROC_DelRuleComponentParam(this DbSession db, int componentId, int paramType, string paramName)
      {
         const string MSSQL = "exec dbo.prDelRuleComponentParam @p_inIdComponent = :componentId:, @p_inParamType = :paramType:, @p_stParamName = :paramName:";
         const string PGSQL = "exec dt_effectivity.prDelRuleComponentParam(p_inIdComponent => :componentId:, p_inParamType => :paramType:, p_stParamName => :paramName:);";
         var parameters = new QueryParameters { { "componentId", DbType.Int32, componentId }, { "paramType", DbType.Int32, paramType }, { "paramName", DbType.String, paramName } };
         db.ExecuteCommand(nameof(PROC_DelRuleComponentParam), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// Reads the params of one component; PROC_GetRuleParams reads them for a whole rule instead.
      /// </summary>
      public static T PROC_GetRuleComponentParams<T>(this DbSession db, int componentId, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetRuleComponentParams @p_inIdComponent = :componentId:";
         const string PGSQL = "exec dt_effectivity.prGetRuleComponentParams(p_inIdComponent => :componentId:, cr => :pCr:);";
         var parameters = new QueryParameters { { "componentId", DbType.Int32, componentId } };
         return executor(db.CreateQuery(nameof(PROC_GetRuleComponentParams), MSSQL, PGSQL, parameters));
      }

      /// <summary>
      /// Keyed by the rule id, one level above PROC_GetRuleComponentParams.
      /// </summary>
      public static T PROC_GetRuleParams<T>(this DbSession db, int ruleId, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetRuleParams @p_inIdRule = :ruleId:";
         const string PGSQL = "exec dt_effectivity.prGetRuleParams(p_inIdRule => :ruleId:, cr => :pCr:);";
         var parameters = new QueryParameters { { "ruleId", DbType.Int32, ruleId } };
         return executor(db.CreateQuery(nameof(PROC_GetRuleParams), MSSQL, PGSQL, parameters));
      }

      /// <summary>
      /// Rule-level counterpart of the component param setter, with the same paramType and
      /// paramName key. Here quickChange is required, and the default value is given as an int type
      /// plus a string.
      /// </summary>
      public static void PROC_UpdateRuleParam(this DbSession db, int ruleId, int paramType, string paramName, bool quickChange, int defaultValueType, string defaultValue)
      {
         const string MSSQL = "exec dbo.prUpdateRuleParam @p_inIdRule = :ruleId:, @p_inParamType = :paramType:, @p_stParamName = :paramName:, @p_biQuickChange = :quickChange:, @p_inDefaultValueType = :defaultValueType:, @p_stDefaultValue = :defaultValue:";
         const string PGSQL = "exec dt_effectivity.prUpdateRuleParam(p_inIdRule => :ruleId:, p_inParamType => :paramType:, p_stParamName => :paramName:, p_biQuickChange => :quickChange:, p_inDefaultValueType => :defaultValueType:, p_stDefaultValue => :defaultValue:);";
         var parameters = new QueryParameters { { "ruleId", DbType.Int32, ruleId }, { "paramType", DbType.Int32, paramType }, { "paramName", DbType.String, paramName }, { "quickChange", DbType.Boolean, quickChange }, { "defaultValueType", DbType.Int32, defaultValueType }, { "defaultValue", DbType.String, defaultValue } };
         db.ExecuteCommand(nameof(PROC_UpdateRuleParam), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// Binds a start version, a rule and an end version, all required Int32s, and returns the
      /// pResult int; the publish, clear, delete, copy, quick-param and link-fixing methods below
      /// take a contextId.
      /// </summary>
      public static int PROC_NewFixedContext(this DbSession db, int versionId, int ruleId, int endVersionId)
      {
         const string MSSQL = "exec dbo.prNewFixedContext @p_inIdVersion = :versionId:, @p_inIdRule = :ruleId:, @p_inIdEndVersion = :endVersionId:, @p_result = :pResult: out";
         const string PGSQL = "exec dt_effectivity.prNewFixedContext(p_inIdVersion => :versionId:, p_inIdRule => :ruleId:, p_inIdEndVersion => :endVersionId:, p_result => :pResult:);";
         var parameters = new QueryParameters { { "versionId", DbType.Int32, versionId }, { "ruleId", DbType.Int32, ruleId }, { "endVersionId", DbType.Int32, endVersionId }, { "pResult", ParameterDirection.Output, DbType.Int32 } };
         return db.ExecuteCommand(nameof(PROC_NewFixedContext), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pResult");
      }

      /// <summary>
      /// Passes the name as a string together with the context id, and returns nothing.
      /// </summary>
      public static void PROC_PublishFixedContext(this DbSession db, int contextId, string name)
      {
         const string MSSQL = "exec dbo.prPublishFixedContext @p_inIdContext = :contextId:, @p_stName = :name:";
         const string PGSQL = "exec dt_effectivity.prPublishFixedContext(p_inIdContext => :contextId:, p_stName => :name:);";
         var parameters = new QueryParameters { { "contextId", DbType.Int32, contextId }, { "name", DbType.String, name } };
         db.ExecuteCommand(nameof(PROC_PublishFixedContext), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// Clear, delete and copy each take only the context id and declare no output.
      /// </summary>
      public static void PROC_ClearFixedContext(this DbSession db, int contextId)
      {
         const string MSSQL = "exec dbo.prClearFixedContext @p_inIdContext = :contextId:";
         const string PGSQL = "exec dt_effectivity.prClearFixedContext(p_inIdContext => :contextId:);";
         var parameters = new QueryParameters { { "contextId", DbType.Int32, contextId } };
         db.ExecuteCommand(nameof(PROC_ClearFixedContext), MSSQL, PGSQL, parameters);
      }

      public static void PROC_DelFixedContext(this DbSession db, int contextId)
      {
         const string MSSQL = "exec dbo.prDelFixedContext @p_inIdContext = :contextId:";
         const string PGSQL = "exec dt_effectivity.prDelFixedContext(p_inIdContext => :contextId:);";
         var parameters = new QueryParameters { { "contextId", DbType.Int32, contextId } };
         db.ExecuteCommand(nameof(PROC_DelFixedContext), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// Like the clear and delete calls, this one returns nothing and reads no output, so no id
      /// comes back from it.
      /// </summary>
      public static void PROC_CopyFixedContext(this DbSession db, int contextId)
      {
         const string MSSQL = "exec dbo.prCopyFixedContext @p_inIdContext = :contextId:";
         const string PGSQL = "exec dt_effectivity.prCopyFixedContext(p_inIdContext => :contextId:);";
         var parameters = new QueryParameters { { "contextId", DbType.Int32, contextId } };
         db.ExecuteCommand(nameof(PROC_CopyFixedContext), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// Lists the fixed contexts of one version through the caller's executor.
      /// </summary>
      public static T PROC_GetVersionFixedContexts<T>(this DbSession db, int versionId, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetVersionFixedContexts @p_inIdVersion = :versionId:";
         const string PGSQL = "exec dt_effectivity.prGetVersionFixedContexts(p_inIdVersion => :versionId:, cr => :pCr:);";
         var parameters = new QueryParameters { { "versionId", DbType.Int32, versionId } };
         return executor(db.CreateQuery(nameof(PROC_GetVersionFixedContexts), MSSQL, PGSQL, parameters));
      }

      /// <summary>
      /// Context-level form of the param setter: it takes the same paramType, paramName, paramValue
      /// and anyValue as PROC_SetRuleComponentParam, keyed by a contextId instead of a componentId,
      /// with no noValue or quickChange.
      /// </summary>
      public static void PROC_SetFixedContextQuickParam(this DbSession db, int contextId, int paramType, string paramName, string paramValue, bool anyValue)
      {
         const string MSSQL = "exec dbo.prSetFixedContextQuickParam @p_inIdContext = :contextId:, @p_inParamType = :paramType:, @p_stParamName = :paramName:, @p_stParamValue = :paramValue:, @p_biAnyValue = :anyValue:";
         const string PGSQL = "exec dt_effectivity.prSetFixedContextQuickParam(p_inIdContext => :contextId:, p_inParamType => :paramType:, p_stParamName => :paramName:, p_stParamValue => :paramValue:, p_biAnyValue => :anyValue:);";
         var parameters = new QueryParameters { { "contextId", DbType.Int32, contextId }, { "paramType", DbType.Int32, paramType }, { "paramName", DbType.String, paramName }, { "paramValue", DbType.String, paramValue }, { "anyValue", DbType.Boolean, anyValue } };
         db.ExecuteCommand(nameof(PROC_SetFixedContextQuickParam), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// Reads the params that PROC_SetFixedContextQuickParam writes, keyed by the same kind of
      /// contextId.
      /// </summary>
      public static T PROC_GetFixedContextQuickParams<T>(this DbSession db, int contextId, Func<IDbQuery, T> executor)
      {
         const string MSSQL = "exec dbo.prGetFixedContextQuickParams @p_inIdContext = :contextId:";
         const string PGSQL = "exec dt_effectivity.prGetFixedContextQuickParams(p_inIdContext => :contextId:, cr => :pCr:);";
         var parameters = new QueryParameters { { "contextId", DbType.Int32, contextId } };
         return executor(db.CreateQuery(nameof(PROC_GetFixedContextQuickParams), MSSQL, PGSQL, parameters));
      }

      /// <summary>
      /// Binds contextId, linkId and versionId as required Int32s, the same triple PROC_UnfixLink
      /// takes.
      /// </summary>
      public static void PROC_FixLink(this DbSession db, int contextId, int linkId, int versionId)
      {
         const string MSSQL = "exec dbo.prFixLink @p_inIdContext = :contextId:, @p_inIdLink = :linkId:, @p_inIdVersion = :versionId:";
         const string PGSQL = "exec dt_effectivity.prFixLink(p_inIdContext => :contextId:, p_inIdLink => :linkId:, p_inIdVersion => :versionId:);";
         var parameters = new QueryParameters { { "contextId", DbType.Int32, contextId }, { "linkId", DbType.Int32, linkId }, { "versionId", DbType.Int32, versionId } };
         db.ExecuteCommand(nameof(PROC_FixLink), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// Mirror of PROC_FixLink, with the same three inputs and no output.
      /// </summary>
      public static void PROC_UnfixLink(this DbSession db, int contextId, int linkId, int versionId)
      {
         const string MSSQL = "exec dbo.prUnfixLink @p_inIdContext = :contextId:, @p_inIdLink = :linkId:, @p_inIdVersion = :versionId:";
         const string PGSQL = "exec dt_effectivity.prUnfixLink(p_inIdContext => :contextId:, p_inIdLink => :linkId:, p_inIdVersion => :versionId:);";
         var parameters = new QueryParameters { { "contextId", DbType.Int32, contextId }, { "linkId", DbType.Int32, linkId }, { "versionId", DbType.Int32, versionId } };
         db.ExecuteCommand(nameof(PROC_UnfixLink), MSSQL, PGSQL, parameters);
      }
   }
}
