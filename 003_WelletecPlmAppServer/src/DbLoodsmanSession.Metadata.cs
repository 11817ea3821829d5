/*
 * Issues the bulk metadata reads as typed queries. Each method pairs a SQL Server and a PostgreSQL
 * call of one procedure and gives the caller's executor an IDbQuery bound to a Dto row type,
 * returning whatever the executor returns. All but one of the readers take no arguments and load a
 * list whole; BO_GetBOLinkBindingRules narrows its list by three names. MD_GetMetadataVersion
 * instead runs its command directly and returns one long through an output parameter. No state is
 * held between calls.
 */
namespace Welletec.Plm.AppServer
{
    using System;
    using System.Data;
    using Welletec.Plm.DbAccess;

    /// <summary>
    /// Wrappers that read the metadata the metadata cache is built from: types, their object-model
    /// bindings, states, attributes, link types, users, special characters and event handlers.
    /// </summary>
    internal static partial class DbLoodsmanSession
    {
        /// <summary>
        /// The Dto type appears both in the executor's signature and in the CreateQuery type
        /// argument, so changing the row type means changing both.
        /// </summary>
        public static T CVI_GetTypes<T>(this DbSession db, Func<IDbQuery<DtoCVI_GetTypes>, T> executor)
        {
            const string MSSQL = "exec dbo.prGetTypes";
            const string PGSQL = "exec md_types.prGetTypes(cr => :pCr:);";
            return executor(db.CreateQuery<DtoCVI_GetTypes>(nameof(CVI_GetTypes), MSSQL, PGSQL, new QueryParameters()));
        }

        /// <summary>
        /// Read by its own procedure and mapped to its own Dto, separate from CVI_GetTypes.
        /// </summary>
        public static T CVI_GetTypesBO<T>(this DbSession db, Func<IDbQuery<DtoCVI_GetTypesBO>, T> executor)
        {
            const string MSSQL = "exec dbo.prGetTypesBO";
            const string PGSQL = "exec md_types.prGetTypesBO(cr => :pCr:);";
            return executor(db.CreateQuery<DtoCVI_GetTypesBO>(nameof(CVI_GetTypesBO), MSSQL, PGSQL, new QueryParameters()));
        }

        /// <summary>
        /// The only reader in this set with arguments: type, group and concept names, each bound as
        /// a string. Every other reader here loads its list whole.
        /// </summary>
        public static T BO_GetBOLinkBindingRules<T>(this DbSession db, string typeName, string groupName, string conceptName,
            Func<IDbQuery<DtoBO_GetBOLinkBindingRules>, T> executor)
        {
            const string MSSQL = "exec dbo.prGetBOLinkBindingRules @p_stTypeName = :pTypeName:, @p_stGroupName = :pGroupName:, @p_stConceptName = :pConceptName:";
            const string PGSQL = "exec md_types.prGetBOLinkBindingRules(p_stTypeName => :pTypeName:, p_stGroupName => :pGroupName:, p_stConceptName => :pConceptName:, cr => :pCr:);";
            var parameters = new QueryParameters
            {
                { "pTypeName", DbType.String, typeName },
                { "pGroupName", DbType.String, groupName },
                { "pConceptName", DbType.String, conceptName }
            };
            return executor(db.CreateQuery<DtoBO_GetBOLinkBindingRules>(nameof(BO_GetBOLinkBindingRules), MSSQL, PGSQL, parameters));
        }

        public static T COMM_GetTypesAndStates<T>(this DbSession db, Func<IDbQuery<DtoCOMM_GetTypesAndStates>, T> executor)
        {
            const string MSSQL = "exec dbo.prGetTypesAndStates";
            const string PGSQL = "exec md_types.prGetTypesAndStates(cr => :pCr:);";
            return executor(db.CreateQuery<DtoCOMM_GetTypesAndStates>(nameof(COMM_GetTypesAndStates), MSSQL, PGSQL, new QueryParameters()));
        }

        /// <summary>
        /// Unlike MD_GetAttributeList2, this takes no mode and maps its rows to
        /// DtoMD_GetAttributeList.
        /// </summary>
        public static T MD_GetAttributeList<T>(this DbSession db, Func<IDbQuery<DtoMD_GetAttributeList>, T> executor)
        {
            const string MSSQL = "exec dbo.prGetAttributeList";
            const string PGSQL = "exec md_types.prGetAttributeList(cr => :pCr:);";
            return executor(db.CreateQuery<DtoMD_GetAttributeList>(nameof(MD_GetAttributeList), MSSQL, PGSQL, new QueryParameters()));
        }

        public static T MD_GetAllTypeLinkAttrs<T>(this DbSession db, Func<IDbQuery<DtoMD_GetAllTypeLinkAttrs>, T> executor)
        {
            const string MSSQL = "exec dbo.prGetAllTypeLinkAttrs";
            const string PGSQL = "exec md_types.prGetAllTypeLinkAttrs(cr => :pCr:);";
            return executor(db.CreateQuery<DtoMD_GetAllTypeLinkAttrs>(nameof(MD_GetAllTypeLinkAttrs), MSSQL, PGSQL, new QueryParameters()));
        }

        public static T MD_GetUserList<T>(this DbSession db, Func<IDbQuery<DtoMD_GetUserList>, T> executor)
        {
            const string MSSQL = "exec dbo.prGetUserList";
            const string PGSQL = "exec md_types.prGetUserList(cr => :pCr:);";
            return executor(db.CreateQuery<DtoMD_GetUserList>(nameof(MD_GetUserList), MSSQL, PGSQL, new QueryParameters()));
        }

        public static T DbAdmin_GetSpecCharSubstitutes<T>(this DbSession db, Func<IDbQuery<DtoDbAdmin_GetSpecCharSubstitutes>, T> executor)
        {
            const string MSSQL = "exec dbo.prGetSpecCharSubstitutes";
            const string PGSQL = "exec md_types.prGetSpecCharSubstitutes(cr => :pCr:);";
            return executor(db.CreateQuery<DtoDbAdmin_GetSpecCharSubstitutes>(nameof(DbAdmin_GetSpecCharSubstitutes), MSSQL, PGSQL, new QueryParameters()));
        }

        public static T CVI_GetEventHandlersList<T>(this DbSession db, Func<IDbQuery<DtoCVI_GetEventHandlersList>, T> executor)
        {
            const string MSSQL = "exec dbo.prGetEventHandlersList";
            const string PGSQL = "exec md_types.prGetEventHandlersList(cr => :pCr:);";
            return executor(db.CreateQuery<DtoCVI_GetEventHandlersList>(nameof(CVI_GetEventHandlersList), MSSQL, PGSQL, new QueryParameters()));
        }

        /// <summary>
        /// The metadata version: it grows with every change of the metadata.
        /// </summary>
        public static long MD_GetMetadataVersion(this DbSession db)
        {
            // The version is an output parameter declared as Int64, and the PostgreSQL text has no
            // cr argument, so no executor is involved.
            const string MSSQL = "exec dbo.prGetMetadataVersion @p_biVersion = :pVersion: out";
            const string PGSQL = "exec md_types.prGetMetadataVersion(p_biVersion => :pVersion:);";
            var parameters = new QueryParameters
            {
                { "pVersion", ParameterDirection.Output, DbType.Int64 }
            };
            // ExecuteCommand runs the call, and the value is read under the same name, pVersion,
            // as declared above. It is read as long to match Int64; reading it as int would not
            // fit the declared type.
            var output = db.ExecuteCommand(nameof(MD_GetMetadataVersion), MSSQL, PGSQL, parameters);
            return output.GetOutputParameter<long>("pVersion");
        }
    }
}
