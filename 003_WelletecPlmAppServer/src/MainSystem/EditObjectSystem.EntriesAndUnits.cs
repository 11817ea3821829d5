/*
 * Handles link-entry placement and borrowed absolute entries for the edit-object service, plus
 * helpers for BO object replacement, temp-table loading and unit conversion. Placement work
 * follows one pattern: path ids are loaded into session temp tables, stored procedures return the
 * CAD placement matrices along the path, and the code multiplies them, inverts the target product
 * and writes the result back. ChangeAbsEntriesBorrows validates its parameter rows before any
 * database change, does the structural work inside a deadlock-retrying transaction and records an
 * audit entry both on success and, when enabled, on failure. Both temp-table loaders create their
 * table before bulk-loading it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using Welletec.Plm.AppServer.Audit;
using Welletec.Plm.AppServer.Audit.Model.Common;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.Models;
using Welletec.Plm.AppServer.Core;
using Welletec.Plm.AppServer.Extensions;
using Welletec.Plm.AppServer.Measurements;
using Welletec.Plm.DbAccess;
using Welletec.Plm.Common;
using Welletec.Plm.Common.Log;
using Welletec.Polynom.Api;
using CSharpFunctionalExtensions;

namespace Welletec.Plm.AppServer.MainSystem
{
    internal partial class EditObjectSystem : ServiceComponentBase, IEditObjectContract
    {
        public void CalculateLinkEntryPlacement(int[] sourcePathIds, int[] targetPathIds)
        {
            // The path ids must be in the session temp table before the check procedure runs,
            // because that procedure returns the placements for the path rows.
            LoadLinkEntriesPathOnCalcPlacementTable(db, sourcePathIds, targetPathIds);
            var cadPlacements = DbLoodsmanSession.PROC_CheckLinkEntriesPathOnCalcPlacement(db, LockId);
            // Rows with path type 0 belong to the source path; they are multiplied in descending
            // _ORDER to give one combined source placement.
            var sourceLinkPath = cadPlacements.Where(x => x._PATH_TYPE == 0).OrderByDescending(x => x._ORDER).Select(x => x._CAD_PLACEMENT);
            var sourcePlacement = PdmMatrix4x4.MultiPly(sourceLinkPath);

            // The last target path id is the link entry whose placement is rewritten; an empty
            // array yields 0.
            var entryTargetId = targetPathIds.LastOrDefault();
            // Skip(1) drops the row with the highest _ORDER, so it is left out of the target
            // product.
            var targetLinkPath = cadPlacements.Where(x => x._PATH_TYPE == 1).OrderByDescending(x => x._ORDER).Select(x => x._CAD_PLACEMENT).Skip(1);
            var newEntryPlacement = sourcePlacement;
            // With no remaining target rows, the entry simply gets the source placement. Otherwise
            // it gets source times the inverse of the target product, so that multiplying it back
            // by the target product gives the source placement.
            if (targetLinkPath.Any())
            {
                var targetPlacement = PdmMatrix4x4.MultiPly(targetLinkPath);
                var invertTargetMatrix = targetPlacement.InverseMatrix();
                newEntryPlacement = sourcePlacement.MultiPly(invertTargetMatrix);
            }
            DbLoodsmanSession.PROC_UpdateLinkEntryPlacement(db, entryTargetId, newEntryPlacement.ToString(), true, LockId);
        }

        public void ReplaceBoObject(int oldVersionId, int newVersionId)
        {
            // Both versions are looked up before anything else, so a missing id fails with a
            // not-found error before the type or BO checks run.
            var oldVersionInfo = DbLoodsmanSession.DA_GetInfoAboutVersion_15(db, oldVersionId: oldVersionId, dt: DateTime.Now, lockId: LockId)
                .SingleOrDefault() ?? throw Error.ThrowVersionNotFound(oldVersionId);

            var newVersionInfo = DbLoodsmanSession.DA_GetInfoAboutVersion_15(db, oldVersionId: newVersionId, dt: DateTime.Now, lockId: LockId)
                .SingleOrDefault() ?? throw Error.ThrowVersionNotFound(newVersionId);

            // Replacement is only allowed between versions of the same type.
            if (oldVersionInfo._TYPE != newVersionInfo._TYPE) throw Error.ThrowCantReplaceBoObject();
            // A version counts as a BO object only if it has a location row, a binding rule id
            // that is neither null nor 0, and a location that is not blank. The same three checks
            // are repeated for the new version.
            DtoPROC_GetVersionBOLocation oldLocation = DbLoodsmanSession.PROC_GetVersionBOLocation(db, oldVersionId: oldVersionId) .SingleOrDefault();
            if (oldLocation == null) throw Error.ThrowIsNotABoObject(oldVersionId);
            if (!oldLocation._BINDING_RULE_ID.HasValue || oldLocation._BINDING_RULE_ID.Value == 0) throw Error.ThrowIsNotABoObject(oldVersionId);
            if (string.IsNullOrWhiteSpace(oldLocation._OBJECT_LOCATION)) throw Error.ThrowIsNotABoObject(oldVersionId);

            DtoPROC_GetVersionBOLocation newLocation = DbLoodsmanSession.PROC_GetVersionBOLocation(db, oldVersionId: newVersionId).SingleOrDefault();
            if (newLocation == null) throw Error.ThrowIsNotABoObject(newVersionId);
            if (!newLocation._BINDING_RULE_ID.HasValue || newLocation._BINDING_RULE_ID.Value == 0) throw Error.ThrowIsNotABoObject(newVersionId);
            if (string.IsNullOrWhiteSpace(newLocation._OBJECT_LOCATION)) throw Error.ThrowIsNotABoObject(newVersionId);

            // Only after every check has passed for both versions does the replacement procedure
            // run.
            DbLoodsmanSession.PROC_ReplaceBoObject(db, oldVersionId, newVersionId, LockId, null);
        }

        /// <summary>
        /// Проверка матрицы положения и длины идентификатора представления стандартного изделия
        /// </summary>
        private (int ErrorCode, string ErrorText) CheckValidBoRepresentationKeyAndPlacement(string placement, string boRepresentationKey)
        {
            // The placement is checked first, so an invalid matrix is reported even if the key is
            // too long as well.
            if (!PdmMatrix4x4.Check(placement))
            {
                return (601, $"Значение [{placement}] является некорректным для матрицы положения.");
            }

            // A null or empty key passes. A key of 256 characters returns code 602, while one of
            // exactly 255 passes.
            if (!string.IsNullOrEmpty(boRepresentationKey) && boRepresentationKey.Length > 255)
            {
                return (602, $"Идентификатор представления стандартного изделия превышает допустимую длину в 255 символов.");
            }

            return (0, string.Empty);
        }

        /// <summary>
        /// Выбросить ошибку валидации полей таблицы LinkEntries или LinkEntryAttValues
        /// </summary>
        private void ThrowIfValidationPlacementOrBoRepresentationKeyError(string placement, string boRepresentationKey)
        {
            var (ErrorCode, ErrorMessage) = CheckValidBoRepresentationKeyAndPlacement(placement, boRepresentationKey);
            // Any code without a case, including 0 for success, returns silently. Only 601 and 602
            // become exceptions.
            switch (ErrorCode)
            {
                default:
                    return;
                case 601:
                    throw Error.ThrowPlacementValidationError(placement);
                case 602:
                    throw Error.ThrowBoRepresentationKeyLengthValidationError();
            }
        }

        public static void LoadLastLinkEntriesWithParamsTable(DbSession db, IEnumerable<LastLinkEntriesWithParamsTable> lastLinkEntriesWithParams)
        {
            // The temp table is created before LoadTable so the bulk load has a target. Each
            // mapping pairs a column with one property of the row.
            DbLoodsmanSession.PROC_CreateLastLinkEntriesWithParamsTable(db);
            db.LoadTable(lastLinkEntriesWithParams, "#LastLinkEntriesWithParams", "tmpLastLinkEntriesWithParams", m => m
                .Map("inPathNumber", x => x.PathNumber, System.Data.DbType.Int32)
                .Map("inIdAbsEntrySource", x => x.AbsEntrySourceId, System.Data.DbType.Int32)
                .Map("stCADKey", x => x.CadKey, System.Data.DbType.String)
                .Map("stBORepresentationKey", x => x.BORepresentationKey, System.Data.DbType.String)
                .Map("reMinQuantity", x => x.MinQuantity, System.Data.DbType.Double)
                .Map("reMaxQuantity", x => x.MaxQuantity, System.Data.DbType.Double), true);
        }

        public int ChangeAbsEntriesBorrows(int rootTargetVersionId, int[] targetLinkEntriesPath, int borrowedVersionId, int parentTargetVersionId, string linkName, object[] sourceParams, int mode)
        {
            // The edit-mode check runs outside the try block, so its failure is not audited.
            CheckEditMode();
            var targetLinkId = 0;
            var isNewLink = false;
            try
            {
                // A null or empty parameter set is rejected before any temp table or transaction
                // is touched.
                if (sourceParams == null || sourceParams.Length == 0)
                {
                    throw Error.ThrowNotAbsEntries();
                }

                var lastLinkEntriesWithParams = new List<LastLinkEntriesWithParamsTable>();
                var listSourceMatrix = new Dictionary<int, PdmMatrix4x4>();
                // Each element must itself be an object[]. Otherwise Cast throws
                // InvalidCastException. The six slots are source entry id, placement, CAD key, BO
                // key, minimum and maximum quantity.
                foreach (var param in sourceParams.Cast<object[]>())
                {
                    if (param.Length != 6)
                    {
                        throw Error.ThrowInvalidArgument("sourceParams");
                    }
                    // The path number is the row's 0-based position: the third row gets 2. It
                    // links the temp-table row to its matrix in listSourceMatrix.
                    var pathNumber = lastLinkEntriesWithParams.Count;

                    var cadPlacement = ConvertEx.CheckStringParameter(param[1], "AbsCadPlacement");
                    var boRepresentationKey = ConvertEx.CheckStringParameter(param[3], "BoRepresentationKey");
                    // Placement and key are validated before the other slots are converted, so a
                    // bad matrix fails with the placement error even if later slots are also
                    // wrong.
                    ThrowIfValidationPlacementOrBoRepresentationKeyError(cadPlacement, boRepresentationKey);

                    var absEntrySourceId = ConvertEx.CheckIntParameter(param[0], "AbsEntrySourceId");
                    var cadKey = ConvertEx.CheckStringParameter(param[2], "CadKey");
                    var minQuantity = ConvertEx.CheckDoubleParameter(param[4], "MinQuantity");
                    var maxQuantity = ConvertEx.CheckDoubleParameter(param[5], "MaxQuantity");

                    lastLinkEntriesWithParams.Add(new LastLinkEntriesWithParamsTable
                    {
                        PathNumber = pathNumber,
                        AbsEntrySourceId = absEntrySourceId,
                        CadKey = cadKey,
                        BORepresentationKey = boRepresentationKey,
                        MinQuantity = minQuantity,
                        MaxQuantity = maxQuantity,
                    });
                    listSourceMatrix[pathNumber] = new PdmMatrix4x4(cadPlacement);
                }

                // All parameter rows are loaded once, outside the transaction, so a deadlock retry
                // reuses the same temp table.
                LoadLastLinkEntriesWithParamsTable(db, lastLinkEntriesWithParams);
                // The lambda may run more than once. The assignments to targetLinkId and isNewLink
                // are overwritten on each attempt, so the values kept are from the last attempt.
                db.BeginTransactionAndRepeatDeadLock(() =>
                {
                    var linkEntries = DbLoodsmanSession.PROC_ReCreateStructuralLinkWithLinkEntries(db,
                        rootTargetVersionId: rootTargetVersionId,
                        targetLinkId: targetLinkEntriesPath.LastOrDefault(),
                        linkName: linkName,
                        borrowedVersionId: borrowedVersionId,
                        parentTargetVersionId: parentTargetVersionId,
                        lockId: LockId);

                    // Target link id and new-link flag come from the first returned row. With no
                    // rows, the default tuple gives 0 and false.
                    var targetIdAndIsNewLink = linkEntries.Select(x => (x._ID_LINK_TARGET, x._IS_NEW_LINK)).FirstOrDefault();
                    targetLinkId = targetIdAndIsNewLink.Item1;
                    isNewLink = targetIdAndIsNewLink.Item2;

                    foreach (var linkEntry in linkEntries)
                    {
                        var entrySourceId = linkEntry._ID_ABSENTRY_SOURCE;
                        // Each returned entry finds its source matrix by the path number assigned
                        // while the rows were read.
                        listSourceMatrix.TryGetValue(linkEntry._PATH_NUMBER, out var sourcePlacement);
                        var entryTargetId = linkEntry._ID_LINKENTRY_TARGET;
                        // The target path is the given path extended with the new entry, and it is
                        // loaded into the path table before the borrow and placement procedures
                        // run.
                        var targetPath = targetLinkEntriesPath.Append(entryTargetId).ToArray();
                        LoadAbsEntryPathTable(db, targetPath);
                        DbLoodsmanSession.PROC_CreateAbsEntryBorrowed(db, rootTargetVersionId, entrySourceId, LockId);
                        var cadPlacements = DbLoodsmanSession.PROC_GetLinkEntriesPlacement(db, LockId);
                        // As in CalculateLinkEntryPlacement, the highest-ordered placement is
                        // skipped and the rest are multiplied and inverted to turn the source
                        // placement into one relative to the target path.
                        var targetLinkPath = cadPlacements.OrderByDescending(x => x._ORDER).Select(x => x._CAD_PLACEMENT).Skip(1);
                        var newEntryPlacement = sourcePlacement;
                        if (targetLinkPath.Any())
                        {
                            var targetPlacement = PdmMatrix4x4.MultiPly(targetLinkPath);
                            var invertTargetMatrix = targetPlacement.InverseMatrix();
                            newEntryPlacement = sourcePlacement.MultiPly(invertTargetMatrix);
                        }
                        DbLoodsmanSession.PROC_UpdateLinkEntryPlacement(db, entryTargetId, newEntryPlacement.ToString(), false, LockId);
                    }
                });
                // The success audit passes only the resulting target link id.
                AuditLink(db, linkId: 0, version: null, source: null, parent: null, parentLinkId: 0,
                    link: null, target: null, effectivity: null, name: null, LockId, typeAccess: EntityAccessType.Create, null, targetLinkId);
            }
            catch (Exception ex)
            {
                // On failure, an audit entry is written only when object access auditing is
                // enabled. It carries the version ids worked out for the borrow, the link name and
                // the error message. The bare throw then rethrows the original exception with its
                // stack trace.
                if (Auditor.IsObjectAccessAuditEnabled)
                {
                    var (parentVersionId, targetVersionId) = SpecifyVersionIdsForBorrowed(rootTargetVersionId, parentTargetVersionId, borrowedVersionId, new int[] { }, targetLinkEntriesPath.LastOrDefault());
                    AuditLink(db, linkId: parentVersionId, version: null, source: null, parent: null, parentLinkId: targetVersionId,
                        link: null, target: null, effectivity: null, name: linkName, LockId, typeAccess: EntityAccessType.Create, ex.Message, targetLinkId: 0);
                }
                throw;
            }
            return targetLinkId;
        }

        /// <summary>
        /// Извлечение файла из entry и DocumentFileStoreItemKey
        /// </summary>
        /// <param name="entry">Входная запись</param>
        /// <returns>Файл и ключ для сервиса хранения файлов</returns>
        private (IPdmFile, DocumentFileStoreItemKey) GetBaseType(DtoPROC_ChangeType entry)
        {
            // The file and its storage key are both extracted from the same entry using the
            // current session.
            var baseType = entry.ExtractFile(db);
            var key = entry.ExtractStorageKey(db);

            return (baseType, key);
        }

        /// <summary>
        /// Example: "part.dwg" becomes "part", then the suffix, then ".dwg". A name without an
        /// extension gets the suffix at the end, and any directory part is dropped by
        /// GetFileNameWithoutExtension.
        /// </summary>
        internal static string AddVersionSuffixToFileName(string name, DateTime timestamp) =>
            Path.GetFileNameWithoutExtension(name)
            + GetSuffix(timestamp, 0)
            + Path.GetExtension(name);

        private void CreateNewVersion(VersionCopyingOptions action, IEnumerable<(int newVersionId, int index)> newObjects)
        {
            // The ids table is created before LoadTable fills it with the pairs of new version id
            // and index. The procedure then runs with the copying option as its integer value.
            DbLoodsmanSession.suCreateIdsTable2(db);
            db.LoadTable(newObjects, "#suIds2", "TMPSUIDS2", m => m
                .Map("inId", x => x.newVersionId, System.Data.DbType.Int32)
                .Map("inIndex", x => x.index, System.Data.DbType.Int32), true);

            DbLoodsmanSession.PROC_SetNewVersionsIds(db, (int)action);
        }

        internal static double? ConvertToUnit(double? value, Unit unit)
        {
            // A missing value stays missing. A null or basic unit returns the value unchanged,
            // since it is already in base units.
            if (!value.HasValue)
                return null;
            if (unit == null || unit.IsBasic)
                return value;
            try
            {
                // The value is converted from the base unit to the given unit.
                return unit.Convert(value.Value, ConvertDirection.FromBase);
            }
            catch (Exception e) when (Logger.LogException(e))
            {
                // The catch only takes the exception if Logger.LogException returns true. In that
                // case the unconverted base value is returned after logging.
                return value;
            }
        }

        /// <summary>
        /// Для ChangeEffectLinkEntryAttributeValues на клиенте инициализируется значение атрибута "Эффективность = ID_BASE_PDCUNIT = 591 и ID_DIMENSION = 80".
        /// Если изменилась единица измерения по статус-модели, то на сервере замапится _BASE_VALUE_ в это ID_BASE_PDCUNIT, а сам атрибут может быть определен на 
        /// не базовой единице измерения, тогда его значение будет неправильным: например, для "Эффективность" единица измерения "Год" = 0.00316968747226841976 .
        /// Необходимо пересчитать _BASE_VALUE_ на небазовой единице.
        /// </summary>
        internal static IEnumerable<AttributeKey> GetConvertedValueToUnits(IEnumerable<AddAttrValuesTable> valid, IEnumerable<DtoPROC_SetLinkEntryAttributeValues2> invalid)
        {
            // The method is a lazy iterator: nothing runs until it is enumerated, and a null valid
            // sequence yields nothing.
            if (valid != null)
                foreach (var val in valid)
                {
                    Unit unit;
                    // The attribute's own unit is used when it is set and is not the basic unit
                    // system. Otherwise the PDC unit is used, so an attribute with UnitId 0 is
                    // converted to its PDC unit.
                    if (val.UnitId != 0 && val.UnitId != BASIC_UNIT_SYSTEM_ID)
                        unit = UnitCache.GetUnit(val.UnitId);
                    else
                        unit = UnitCache.GetUnit(val.PdcUnitId);
                    var values = ConvertToUnit(val.BaseValue, unit);

                    yield return new AttributeKey(val.AttributeId, val.AttributeTypeId, values, val.BaseStringValue, val.BaseLogicValue, val.UnitId);

                    // The invalid rows are filtered again for each valid value, matching on both
                    // link entry id and attribute name.
                    var invalidValues = invalid
                        .Where(y => y._ID_LINKENTRY == val.LinkEntryId && y._ATTR_NAME == val.Name);
                    foreach (var invalidValue in invalidValues)
                    {
                        // Each matching invalid row adds a key with the same attribute ids but no
                        // values and unit 0, placed right after the converted key.
                        yield return new AttributeKey(val.AttributeId, val.AttributeTypeId, null, null, null, 0);
                    }
                }
        }
    }
}
