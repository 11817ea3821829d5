/*
 * Exposes display-option settings (sort cases, their table, tree and type sort entries, profiles
 * and per-profile metafiles) as a service contract. Each method forwards its arguments, together
 * with the shared db session, to exactly one database call. Writes that produce no result of their
 * own return the constant 1. Creations, copies and reads return whatever the database call yields.
 * Reads pass MethodResult, or a variant of it, to the database call, which returns the rows as a
 * TableResult. No state is kept between calls, so the methods do not depend on being called in any
 * order.
 */
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.ConfigServer;
using Welletec.Plm.AppServer.Core;
using Welletec.Plm.AppServer.Service;
using Welletec.Plm.DbAccess;

namespace Welletec.Plm.AppServer.ConfigServer
{
    internal class DisplayOptionSystem : ServiceComponentBase, IDisplayOptionsContract
    {
        public DisplayOptionSystem(DbSessionProvider dbSessionProvider)
            : base(dbSessionProvider) { }

        /// <summary>
        /// The order and sort arguments arrive as loosely typed objects. Each is converted by
        /// ConvertEx.CheckNullableIntParameter, which is given the parameter name, before the
        /// database call runs.
        /// </summary>
        public object AddAttrSortTable(int inIdCase, string stAttr, object inOrder, object inSort)
        {
            DbLoodsmanSession.CED_AddAttrSortTable(db, inIdCase, stAttr, ConvertEx.CheckNullableIntParameter(inOrder, nameof(inOrder)), ConvertEx.CheckNullableIntParameter(inSort, nameof(inSort)));

            // The 1 is a constant. Nothing the database call might produce is inspected; the same
            // holds for every other write here that returns 1.
            return 1;
        }

        /// <summary>
        /// The tree variant of AddAttrSortTable carries only an order, with no sort argument.
        /// </summary>
        public object AddAttrSortTree(int inIdCase, string stAttr, object inOrder)
        {
            DbLoodsmanSession.CED_AddAttrSortTree(db, inIdCase, stAttr, ConvertEx.CheckNullableIntParameter(inOrder, nameof(inOrder)));

            return 1;
        }

        public object AddSortCase(string stProfile, string stType, string stLink, int inIndex, int inFromId)
        {
            DbLoodsmanSession.CED_AddSortCase(db, stProfile, stType, stLink, inIndex, inFromId);

            return 1;
        }

        /// <summary>
        /// Uses the same profile, type, link and index key as AddSortCase, but takes no inFromId.
        /// </summary>
        public object DelSortCase(string stProfile, string stType, string stLink, int inIndex)
        {
            DbLoodsmanSession.CED_DelSortCase(db, stProfile, stType, stLink, inIndex);

            return 1;
        }

        /// <summary>
        /// Unfiltered read. GetIndexSortCase narrows the result by index, and GetSortCase narrows
        /// it by the full profile, type, link and index key.
        /// </summary>
        public TableResult GetAllSortCase()
        {
            return DbLoodsmanSession.CVI_GetAllSortCase(db, MethodResult);
        }

        public TableResult GetIndexSortCase(int inIndex)
        {
            return DbLoodsmanSession.CVI_GetIndexSortCase(db, inIndex, MethodResult);
        }

        public TableResult GetSortCase(string stProfile, string stType, string stLink, int inIndex)
        {
            return DbLoodsmanSession.CVI_GetSortCase(db, stProfile, stType, stLink, inIndex, MethodResult);
        }

        public TableResult GetSortTable(int inIdCase)
        {
            return DbLoodsmanSession.CVI_GetSortTable(db, inIdCase, MethodResult);
        }

        public TableResult GetSortTree(int inIdCase)
        {
            return DbLoodsmanSession.CVI_GetSortTree(db, inIdCase, MethodResult);
        }

        public TableResult GetSortTypes(int inIdCase)
        {
            return DbLoodsmanSession.CVI_GetSortTypes(db, inIdCase, MethodResult);
        }

        /// <summary>
        /// Converts inOrder to a nullable int in the same way as the attribute sort methods.
        /// </summary>
        public object AddTypeSort(int inIdCase, string stType, object inOrder)
        {
            DbLoodsmanSession.CED_AddTypeSort(db, inIdCase, stType, ConvertEx.CheckNullableIntParameter(inOrder, nameof(inOrder)));

            return 1;
        }

        public object DelAttrSortTable(int inIdCase, string stAttr)
        {
            DbLoodsmanSession.CED_DelAttrSortTable(db, inIdCase, stAttr);

            return 1;
        }

        public object DelAttrSortTree(int inIdCase, string stAttr)
        {
            DbLoodsmanSession.CED_DelAttrSortTree(db, inIdCase, stAttr);

            return 1;
        }

        public object DelTypeSort(int inIdCase, string stType)
        {
            DbLoodsmanSession.CED_DelTypeSort(db, inIdCase, stType);

            return 1;
        }

        public object DelProfile(string stName)
        {
            DbLoodsmanSession.CED_DelProfile(db, stName);

            return 1;
        }

        public TableResult GetProfiles()
        {
            return DbLoodsmanSession.CVI_GetProfiles(db, MethodResult);
        }

        /// <summary>
        /// Unlike the delete and rename, this returns the database call's result rather than a
        /// fixed 1.
        /// </summary>
        public object NewProfile(string stName)
        {
            return DbLoodsmanSession.CED_NewProfile(db, stName);
        }

        /// <summary>
        /// The base profile name comes first and the name of the copy second. The int returned is
        /// the database call's result.
        /// </summary>
        public int CopyProfile(string baseProfileName, string newProfileName)
        {
            return DbLoodsmanSession.CED_CopyProfile(db, baseProfileName, newProfileName);
        }

        /// <summary>
        /// Renames the profile stName to stNewName.
        /// </summary>
        public object UpdateProfile(string stName, string stNewName)
        {
            DbLoodsmanSession.CED_UpdateProfile(db, stName, stNewName);

            return 1;
        }

        #region Метафайлы настроек

        /// <summary>
        /// Resets every metafile of the profile at once. ResetProfileMetaFile below targets a
        /// single metafileId within it.
        /// </summary>
        public void ResetProfileMetaFiles(int profileId)
        {
            DbLoodsmanSession.CED_ResetProfileMetaFiles(db, profileId);
        }
        public void ResetProfileMetaFile(int profileId, int metafileId)
        {
            DbLoodsmanSession.CED_ResetProfileMetaFile(db, profileId, metafileId);
        }
        /// <summary>
        /// This is the only metafile getter that names a column. It passes _TARGET_FILE_NAME to
        /// MethodResultLongColumns instead of using plain MethodResult.
        /// </summary>
        public TableResult GetProfileMetaFiles(int profileId)
        {
            return DbLoodsmanSession.CED_GetProfileMetaFiles(db, profileId, MethodResultLongColumns("_TARGET_FILE_NAME"));
        }
        /// <summary>
        /// content must not be null, because its Length is read here and sent as the size. For
        /// example, a 10-byte array sends 10.
        /// </summary>
        public int AddProfileMetaFile(int profileId, string key, string source, string target, byte[] content)
        {
            return DbLoodsmanSession.CED_AddProfileMetaFile(db, profileId, key, source, content, target, content.Length);
        }

        /// <summary>
        /// Unlike AddProfileMetaFile, a null content does not throw here: content?.Length sends a
        /// null size.
        /// </summary>
        public void UpdateProfileMetaFile(int metafileId, string source, string target, byte[] content)
        {
            DbLoodsmanSession.CED_UpdateProfileMetaFile(db, metafileId, source, target, content, content?.Length);
        }

        public void DeleteProfileMetaFile(int metafileId)
        {
            DbLoodsmanSession.CED_DeleteProfileMetaFile(db, metafileId);
        }
        public TableResult GetProfileUsers(int profileId)
        {
            return DbLoodsmanSession.CED_GetProfileUsers(db, profileId, MethodResult);
        }

        /// <summary>
        /// Result.SingleOrDefault asks for at most one row. The ?. makes the method return null
        /// instead of throwing when no row comes back.
        /// </summary>
        public byte[] GetProfileMetaFileContent(int metafileId)
        {
            return DbLoodsmanSession.CED_GetProfileMetaFileContent(db, metafileId, Result.SingleOrDefault)?._CONTENT;
        }

        #endregion
    }
}
