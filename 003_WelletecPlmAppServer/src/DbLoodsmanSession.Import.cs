namespace Welletec.Plm.AppServer
{
   using System.Data;
   using Welletec.Plm.DbAccess;

   /// <summary>
   /// Wrappers of the import of a package (AppServer.Import.ImportService): a new object version, the values of its
   /// attributes and its files. Its links are made by PROC_NewLink.
   /// </summary>
   internal static partial class DbLoodsmanSession
   {
      /// <summary>
      /// The id of the new version; 0 when the database already holds this type, product and version.
      /// </summary>
      public static int PROC_ImportVersion(this DbSession db, string type, string product, string version, string state)
      {
         const string MSSQL = "exec dbo.prImportVersion @p_stType = :pType:, @p_stProduct = :pProduct:, @p_stVersion = :pVersion:, @p_stState = :pState:, @p_inIdVersion = :pIdVersion: out";
         const string PGSQL = "exec dt_objects.prImportVersion(p_stType => :pType:, p_stProduct => :pProduct:, p_stVersion => :pVersion:, p_stState => :pState:, p_inIdVersion => :pIdVersion:);";
         var parameters = new QueryParameters
         {
            { "pType", DbType.String, type },
            { "pProduct", DbType.String, product },
            { "pVersion", DbType.String, version },
            { "pState", DbType.String, state.DbNull() },
            { "pIdVersion", ParameterDirection.Output, DbType.Int32 }
         };
         return db.ExecuteCommand(nameof(PROC_ImportVersion), MSSQL, PGSQL, parameters).GetOutputParameter<int>("pIdVersion");
      }

      public static void PROC_ImportAttrValue(this DbSession db, int versionId, int attributeId, string value, byte[] content)
      {
         const string MSSQL = "exec dbo.prImportAttrValue @p_inIdVersion = :pIdVersion:, @p_inIdAttr = :pIdAttr:, @p_stValue = :pValue:, @p_binContent = :pContent:";
         const string PGSQL = "exec dt_objects.prImportAttrValue(p_inIdVersion => :pIdVersion:, p_inIdAttr => :pIdAttr:, p_stValue => :pValue:, p_binContent => :pContent:);";
         var parameters = new QueryParameters
         {
            { "pIdVersion", DbType.Int32, versionId },
            { "pIdAttr", DbType.Int32, attributeId },
            { "pValue", DbType.String, value },
            { "pContent", DbType.Binary, content }
         };
         db.ExecuteCommand(nameof(PROC_ImportAttrValue), MSSQL, PGSQL, parameters);
      }

      /// <summary>
      /// A file of the version: its name, the name and folder it has in the package, and its checksum if the package gives one.
      /// </summary>
      public static void PROC_ImportFile(this DbSession db, int versionId, string name, string fileName, string path, long? crc)
      {
         const string MSSQL = "exec dbo.prImportFile @p_inIdVersion = :pIdVersion:, @p_stName = :pName:, @p_stFileName = :pFileName:, @p_stPath = :pPath:, @p_inCrc = :pCrc:";
         const string PGSQL = "exec dt_objects.prImportFile(p_inIdVersion => :pIdVersion:, p_stName => :pName:, p_stFileName => :pFileName:, p_stPath => :pPath:, p_inCrc => :pCrc:);";
         var parameters = new QueryParameters
         {
            { "pIdVersion", DbType.Int32, versionId },
            { "pName", DbType.String, name },
            { "pFileName", DbType.String, fileName },
            { "pPath", DbType.String, path },
            { "pCrc", DbType.Int64, crc.DbNull() }
         };
         db.ExecuteCommand(nameof(PROC_ImportFile), MSSQL, PGSQL, parameters);
      }
   }
}
