/*
 * Groups file information by document id, and for each file being copied into a new object, lists
 * the existing versions of its source path. Each listed version is paired with a status record
 * from the file manager that is marked to force a unique name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using CSharpFunctionalExtensions;
using Welletec.Plm.AppServer.Audit.Model.Common;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.DTO.EditObject;
using Welletec.Plm.AppServer.Contracts.Models;
using Welletec.Plm.AppServer.Core;
using Welletec.Plm.Common.Extensions;
using Welletec.Plm.AppServer.Resources;
using Welletec.Plm.DbAccess;

namespace Welletec.Plm.AppServer.MainSystem
{
    internal partial class EditObjectSystem : ServiceComponentBase, IEditObjectContract
    {
        #region GetInfoAboutFilesForObjects
        public ILookup<int, DtoPROC_GetInfoAboutFilesForObjects> GetInfoAboutDocumentsForObjects(IEnumerable<int> documents)
        {
            // An empty id list skips the database call entirely, and a null result is treated as
            // empty, so the lookup simply yields empty sequences for missing ids.
            var infoAboutFiles = documents.Any() ? ObjectInfoSystem.GetInfoAboutFilesForObjects5(documents, db, LockId, TableLoadInfoProperty.FileCreationDate) : null;
            return (infoAboutFiles ?? Enumerable.Empty<DtoPROC_GetInfoAboutFilesForObjects>()).ToLookup(file => file._ID_DOCUMENT, file => file);
        }
        #endregion

        /// <summary>
        /// This is an iterator: the copy operations are fetched only when the caller starts
        /// enumerating, and each tuple is built lazily per operation.
        /// </summary>
        private IEnumerable<Tuple<IPdmFile, FilePath, List<Tuple<PdmProjectFile, PdmProjectFile>>>> CopyFiles2(NewObjectParameters properties)
        {
            var operations = FileManager.GetCopyFilesInfo(properties.NewFilesIds).Eager();
            foreach (var operation in operations)
            {
                var operationFile = operation.ToFile;
                var path = operation.FromFile.Path;
                // Keeps versions of the source path that belong to the locked project and to the
                // source document.
                var conflictsList = GetFileVersions(path)
                    .Where(file => file.ProjectId == LockId)
                    .Where(file => file.DocumentId == properties.SourceId)
                    .Select(conflict => (conflict, ResolveConflict(conflict)))
                    .Select(pair => Tuple.Create(pair.Item1, pair.Item2))
                    .ToList();
                yield return Tuple.Create(operationFile, path, conflictsList);
            }

            IEnumerable<PdmProjectFile> GetFileVersions(FilePath filePath)
            {
                // Versions already flagged to force a unique name are excluded.
                return FileManager.GetFileVersions(filePath).Where(file => !file.ForceUniqueName);
            }

            PdmProjectFile ResolveConflict(PdmProjectFile conflict)
            {
                // The returned status object is flagged, not the conflict version passed in.
                var status = FileManager.GetStatus(conflict.ProjectId, conflict.Id);
                status.ForceUniqueName = true;
                return status;
            }
        }
    }
}
