/*
 * Handles edit-mode operations on this service. It bulk-adds abs entries and their family-key
 * paths through session temp tables and a stored procedure. It creates a structural link with
 * borrow entries built from comma- and hash-separated link-entry paths inside a transaction, and
 * audits both success and failure. It also fills a version's or a link's independent attributes
 * from BoReference values and returns a per-attribute report. Each temp table is created and
 * loaded on the shared db session before the procedure call that follows it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Security.Cryptography;
using Welletec.Plm.Common.Mapping;
using Welletec.Polynom.Api;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.DTO.EditObject;
using Welletec.Plm.AppServer.Core;
using Welletec.Plm.AppServer.WebApi;
using Welletec.Plm.DbAccess;
using Welletec.Plm.Common;
using Welletec.Plm.Common.Extensions;
using Welletec.Plm.Common.Protect;
using Welletec.Plm.AppServer.Polynom.Integration.Models;
using Welletec.Plm.AppServer.Audit;
using Welletec.Plm.AppServer.Audit.Model.Common;

namespace Welletec.Plm.AppServer.MainSystem
{
    internal partial class EditObjectSystem : ServiceComponentBase, IEditObjectContract
    {
        /// <summary>
        /// Creates the #AddAbsEntriesPath temp table through its procedure first, because LoadTable
        /// writes into that table. Each row maps Index, Order and FamilyKey to the inIndex, inOrder
        /// and uidFamilyKey columns.
        /// </summary>
        public static void LoadAddAbsEntriesPathTable(DbSession db, IEnumerable<AddAbsEntriesPathTable> absEntriesPath)
        {
            DbLoodsmanSession.PROC_CreateAddAbsEntriesPathTable(db);
            db.LoadTable(absEntriesPath, "#AddAbsEntriesPath", "tmpAddAbsEntriesPath", 
                m => m.Map("inIndex", x => x.Index, DbType.Int32)
                .Map("inOrder", x => x.Order, DbType.Int32)
                .Map("uidFamilyKey", x => x.FamilyKey, DbType.Guid), 
                true);
        }

        /// <summary>
        /// Each element of absEntriesArray must be an object[] with seven slots. Slot 0 is the
        /// version id, slots 1 to 3 are GUID strings (guid, abs family key, borrow key), slot 4 is
        /// an optional source GUID, slot 5 is an optional borrow mark and slot 6 is a sequence of
        /// family-key GUID strings. An entry's zero-based position becomes its Index, which joins
        /// it to its path rows.
        /// </summary>
        public TableResult AddAbsEntries(object[] absEntriesArray)
        {
            CheckEditMode();
            var absEntries = new List<AddAbsEntriesTable>();
            var absEntriesPath = new List<AddAbsEntriesPathTable>();
            try
            {
                // A non-object[] element, or a slot of the wrong type cast to string, raises
                // InvalidCastException, which the catch below turns into an invalid-argument
                // error.
                foreach ((int index, object[] absEntryInput) in absEntriesArray.Cast<object[]>().Select((x, i) => (i, x)))
                {
                    absEntries.Add(new()
                    {
                        Index = index,
                        VersionId = Convert.ToInt32(absEntryInput[0]),
                        Guid = Guid.Parse((string)absEntryInput[1]),
                        AbsFamilyKey = Guid.Parse((string)absEntryInput[2]),
                        BorrowKey = Guid.Parse((string)absEntryInput[3]),
                        Source = absEntryInput[4] == null ? (Guid?)null : Guid.Parse((string)absEntryInput[4]),
                        BorrowMark = absEntryInput[5] == null ? (short?)null : Convert.ToInt16(absEntryInput[5]),
                    });
                    // Order is the zero-based position inside the entry's path; an entry at index
                    // 0 with path [a, b] yields path rows (0,0,a) and (0,1,b).
                    foreach ((int order, object path) in ((IEnumerable)absEntryInput[6]).Cast<object>().Select((x, i) => (i, x)))
                    {
                        absEntriesPath.Add(new()
                        {
                            Index = index,
                            Order = order,
                            FamilyKey = Guid.Parse((string)path)
                        });
                    }
                }
                // Both temp tables are filled on the same session before PROC_AddAbsEntries runs
                // with the current LockId.
                LoadAddAbsEntriesTable(db, absEntries);
                LoadAddAbsEntriesPathTable(db, absEntriesPath);
            }
            catch (InvalidCastException)
            {
                Error.ThrowInvalidArgument();
            }
            return DbLoodsmanSession.PROC_AddAbsEntries(db, LockId, MethodResult);
        }

        /// <summary>
        /// Works out the version ids that the failure audit in CreateAbsEntriesBorrows uses. For
        /// the parent, an explicit positive id wins, then the parent found from the last target
        /// link entry, then the root; with parent 0 and last target entry 57, the result comes from
        /// PROC_GetParentByLinkEntryForBorrowed(db, 57).
        /// </summary>
        private (int parentTargetVersionId, int borrowedVersionId) SpecifyVersionIdsForBorrowed(int rootTargetVersionId,
            int parentTargetVersionId, int borrowedVersionId, int[] lastLinkEntrySourceIds, int lastLinkEntryTargetId)
        {
            int versionIdForBorrowed = 0;
            int versionIdParent = 0;
            versionIdParent =
                parentTargetVersionId > 0 ? parentTargetVersionId :
                lastLinkEntryTargetId > 0 ? DbLoodsmanSession.PROC_GetParentByLinkEntryForBorrowed(db, lastLinkEntryTargetId) :
                rootTargetVersionId;

            if (borrowedVersionId > 0)
            {
                versionIdForBorrowed = borrowedVersionId;
            }
            else
            {
                // When no borrowed version id is given, #ids is rebuilt and filled with the
                // distinct last source link-entry ids, and a procedure then picks the borrowed
                // version from them.
                DbLoodsmanSession.PROC_ReCreateTableIds(db);
                db.LoadTable(lastLinkEntrySourceIds.Distinct(), "#ids", "tmpids", m => 
                m.Map("id", x => x, DbType.Int32), true);
                versionIdForBorrowed = DbLoodsmanSession.PROC_GetVersionByLinkEntriesForBorrowed(db);
            }

            return (versionIdParent, versionIdForBorrowed);
        }

        /// <summary>
        /// Same create-then-load order as the other temp tables; rows carry a path number and the
        /// last source link entry of that path.
        /// </summary>
        public static void LoadLastLinkEntriesTable(DbSession db, IEnumerable<LastLinkEntriesTable> lastLinkEntries)
        {
            DbLoodsmanSession.PROC_CreateLastLinkEntriesTable(db);
            db.LoadTable(lastLinkEntries, "#LastLinkEntries", "tmpLastLinkEntries", 
                m => m.Map("inPathNumber", x => x.PathNumber, DbType.Int32)
                .Map("inIdLinkEntrySource", x => x.LinkEntrySourceId, DbType.Int32), 
                true);
        }

        /// <summary>
        /// sourceLinkEntriesPaths holds '#'-separated paths, each a comma-separated list of ints;
        /// "10,11#20,21,22" becomes {0:[10,11], 1:[20,21,22]}. The target path is one comma list
        /// whose last id, or 0 when it is empty, goes to the link procedure. Returns the target
        /// link id from the first result record.
        /// </summary>
        public int CreateAbsEntriesBorrows(int rootSourceVersionId, string sourceLinkEntriesPaths, int rootTargetVersionId,
            string targetLinkEntriesPath, string linkName, int mode, int versionId, int parentTargetVersionId)
        {
            CheckEditMode();
            // These are declared before the try so that the failure audit can still read them when
            // parsing stops partway; an empty dictionary then yields an empty source-id array.
            int targetLinkId = 0;
            bool isNewLink = false;
            Dictionary<int, int[]> listSourcePaths = new Dictionary<int, int[]>();
            List<int> arrayTargetPath = new List<int>();
            try
            {
                if (String.IsNullOrWhiteSpace(sourceLinkEntriesPaths))
                {
                    throw Error.ThrowInvalidAbsEntryPath();
                }
                if (!String.IsNullOrWhiteSpace(targetLinkEntriesPath))
                {
                    arrayTargetPath = targetLinkEntriesPath.Split(',').Select(x =>
                    {
                        if (!Int32.TryParse(x.Trim(), out var i32X))
                            throw Error.ThrowInvalidArgument();
                        return i32X;
                    }).ToList();
                }

                listSourcePaths = sourceLinkEntriesPaths.Split('#').Select((stringPath, number) =>
                {
                    // An empty segment, as in "1,2##3" or a trailing '#', is rejected as an
                    // invalid path.
                    if (stringPath.Length == 0)
                    {
                        throw Error.ThrowInvalidAbsEntryPath();
                    }

                    // Each number is trimmed, so "1, 2" parses; any non-integer raises an
                    // invalid-argument error.
                    int[] path = stringPath.Split(',').Select(x =>
                    {
                        if (!Int32.TryParse(x.Trim(), out var i32X))
                            throw Error.ThrowInvalidArgument();
                        return i32X;
                    }).ToArray();
                    
                    return new { Number = number, Path = path };
                }).ToDictionary(x => x.Number, y => y.Path);

                // Only the last id of each source path is loaded, keyed by its path number;
                // records later find their full source path through _PATH_NUMBER.
                LoadLastLinkEntriesTable(db, listSourcePaths.Select(x =>
                {
                    return new LastLinkEntriesTable()
                    {
                        PathNumber = x.Key,
                        LinkEntrySourceId = x.Value.Last()
                    };
                }));

                // targetLinkId and isNewLink are assigned from the records, not accumulated, so
                // each run of this delegate sets them afresh.
                db.BeginTransactionAndRepeatDeadLock(() =>
                {
                    // If the procedure returns no records, FirstOrDefault gives (0, false), so the
                    // method returns 0 and audits a Write.
                    var dtoPROC_CreateStructuralLinkWithLinkEntries = DbLoodsmanSession.PROC_CreateStructuralLinkWithLinkEntries(db, rootTargetVersionId, 
                        arrayTargetPath.LastOrDefault(), linkName, versionId, parentTargetVersionId, LockId, Result.List);
                    (targetLinkId, isNewLink) = dtoPROC_CreateStructuralLinkWithLinkEntries.Select((x => (x._ID_LINK_TARGET, x._IS_NEW_LINK)))
                        .FirstOrDefault();
                    foreach (var record in dtoPROC_CreateStructuralLinkWithLinkEntries)
                    {
                        // A path number that is absent from the dictionary leaves sourcePath null.
                        listSourcePaths.TryGetValue(record._PATH_NUMBER, out var sourcePath);
                        // The target path is the given target path plus the record's new target
                        // link entry; "5,6" with entry 9 gives [5,6,9].
                        var targetPath = arrayTargetPath.Select(x => x).Append(record._ID_LINKENTRY_TARGET).ToArray();
                   
                        CreateAbsEntryBorrowInternal(rootSourceVersionId, sourcePath, rootTargetVersionId,
                                targetPath, isNewLink: false);
                    }
                });

                // A single link-level audit after the transaction records Create for a new link
                // and Write for an existing one.
                AuditLink(db, auditingObjectVersionId: 0, parentId: null, auditLinkTypeAttribute: null, sourceTargetProperties: null
                    , sourceVersionId: 0, sourceVersionInfo: null, sourceLinkInfo: null,
                     targetVersionInfo: null, linkName: null, LockId, isNewLink ? EntityAccessType.Create
                    : EntityAccessType.Write, message: null, targetLinkId);
            }
            catch (Exception ex)
            {
                // The failure audit runs only when object access auditing is on. It recomputes the
                // parent and borrowed version ids, always records Create with the link name and
                // the exception message, and then rethrows the original exception.
                if (Auditor.IsObjectAccessAuditEnabled)
                {
                    var versionIds = SpecifyVersionIdsForBorrowed(rootTargetVersionId, parentTargetVersionId,
                        versionId, listSourcePaths.Select(x => x.Value.Last()).ToArray(), arrayTargetPath.LastOrDefault());
                    AuditLink(db, auditingObjectVersionId: versionIds.parentTargetVersionId, parentId: null, auditLinkTypeAttribute: null, sourceTargetProperties: null
                   , sourceVersionId: versionIds.borrowedVersionId, sourceVersionInfo: null, sourceLinkInfo: null,
                    targetVersionInfo: null, linkName: linkName, LockId, EntityAccessType.Create, message: ex.Message);
                }
                throw;
            }
            return targetLinkId;
        }

        /// <summary>
        /// Array form used by the table-based contract; the report rows are serialized as a
        /// TableResult.
        /// </summary>
        public TableResult SetIndependentAttributes(int versionId, string location, string[] attributeNames)
        {
            return MethodResultSerializer.SerializeList(SetIndependentAttributesInternal(versionId, location, attributeNames));
        }

        /// <summary>
        /// List form of the same operation; each report row is copied into an output DTO.
        /// </summary>
        public List<SetIndependentAttributesOutputDto> SetIndependentAttributes(int versionId, string location, List<string> attributeNames)
        {
            List<SetIndependentAttributesOutputDto> result = new List<SetIndependentAttributesOutputDto>();
            result.AddRange(SetIndependentAttributesInternal(versionId, location, attributeNames).Select(ConvertSetIndependentAttributesResult));
            return result;
        }

        /// <summary>
        /// A non-positive version id, an unknown version or a type without an integration
        /// association stops the whole call. Otherwise each attribute is processed on its own. The
        /// report holds only the attributes that failed: code 1 for a missing or empty value, code
        /// 2 for a failure while converting or setting it, code 3 for a failure while looking it
        /// up. An empty report means every selected attribute was set.
        /// </summary>
        private IEnumerable<SetIndependentAttributesReport> SetIndependentAttributesInternal(int versionId, string location, IEnumerable<string> attributeNames)
        {
            if (versionId <= 0)
            {
                throw Error.ThrowObjNotExists();
            }
            var dtoDA_GetTypeProductVersion = DbLoodsmanSession.DA_GetTypeProductVersion(db, versionId, Result.SingleOrDefault);
            if (dtoDA_GetTypeProductVersion == null)
            {
                Error.ThrowObjNotExists(versionId);
            }
            var version = dtoDA_GetTypeProductVersion._VERSION;
            var product = dtoDA_GetTypeProductVersion._PRODUCT;
            var type = dtoDA_GetTypeProductVersion._TYPE;
            var typeAssociation = MetaCache.TypeAssociations.GetTypeAssociation(type);
            if (typeAssociation == null)
            {
                return Error.ThrowTypeHasNoPolynomIntegrationException(type);
            }

            List<IndependentAttrAssociation> independentAttrAssociations;
            // With names given, only associations whose Name matches exactly are kept and unknown
            // names are skipped without a report row; with null or no names, every association of
            // the type is used.
            if (!attributeNames.IsNullOrEmpty())
            {
                independentAttrAssociations = new List<IndependentAttrAssociation>();
                independentAttrAssociations.AddRange(typeAssociation.IndependentAttrAssociations.Where(assoc => attributeNames.Contains(assoc.Name)));
            }
            else
            {
                independentAttrAssociations = typeAssociation.IndependentAttrAssociations;
            }
            var report = new List<SetIndependentAttributesReport>();
            foreach (var attrAssociation in independentAttrAssociations)
            {
                var name = attrAssociation.Name;
                try
                {
                    var result = this.BoReference.GetIndependentAttrInternal(type, name, location);
                    if (result == null || String.IsNullOrEmpty(result.Value))
                    {
                        report.Add(new SetIndependentAttributesReport() { Name = name, Error = "Не удалось получить значение атрибута по правилам связывания.", ErrorCode = 1 });
                        continue;
                    }

                    try
                    {
                        var binaryValue = this.BoReference.GetBinaryValue(result, result.Value);
                        // The binary form is stored when GetBinaryValue returns one, otherwise the
                        // raw string value; the binding rule id is sent only when it is specified,
                        // otherwise 0.
                        UpAttrValueForBoById(versionId, name, (object)binaryValue ?? result.Value, result.UnitId, false, result.BindingRuleIdSpecified ? result.BindingRuleId : 0, location);
                    }
                    catch (Exception ex)
                    {
                        report.Add(new SetIndependentAttributesReport() { Name = name, Error = $"Во время установки значения атрибута произошла ошибка [{ex.Message}].", ErrorCode = 2 });
                        continue;
                    }
                }
                catch (Exception ex)
                {
                    report.Add(new SetIndependentAttributesReport() { Name = name, Error = $"Во время получения информации об атрибуте произошла ошибка [{ex.Message}].", ErrorCode = 3 });
                    continue;
                }
            }

            return report;
        }

        /// <summary>
        /// Plain field-by-field copy of a report row into the contract DTO.
        /// </summary>
        private static SetIndependentAttributesOutputDto ConvertSetIndependentAttributesResult(SetIndependentAttributesReport report)
        {
            return new SetIndependentAttributesOutputDto()
            {
                Name = report.Name,
                Error = report.Error,
                ErrorCode = report.ErrorCode,
            };
        }

        /// <summary>
        /// Link counterpart of SetIndependentAttributes; a link id takes the place of a version id,
        /// with the same serialized report.
        /// </summary>
        public TableResult SetIndependentLinkAttributes(int linkId, string location, string[] attributeNames)
        {
            return MethodResultSerializer.SerializeList(SetIndependentLinkAttributesInternal(linkId, location, attributeNames));
        }

        /// <summary>
        /// List form for links, mapped to output DTOs like the version overload.
        /// </summary>
        public List<SetIndependentLinkAttributesOutputDto> SetIndependentLinkAttributes(int linkId, string location, List<string> attributeNames)
        {
            var result = new List<SetIndependentLinkAttributesOutputDto>();
            result.AddRange(SetIndependentLinkAttributesInternal(linkId, location, attributeNames).Select(ConvertSetIndependentLinkAttributesResult));
            return result;
        }
    }
}
