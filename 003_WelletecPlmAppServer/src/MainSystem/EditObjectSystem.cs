/*
 * Writes attribute values onto object versions and onto links, and collects a failure report for
 * each item rather than stopping the batch. The array entry points parse each raw row first and
 * record parse failures together with the row's position. They then pass the parsed rows and that
 * failure list to a shared internal routine, which checks edit mode, validates each target and
 * writes its value. The list overloads run the same routine and map its reports to output DTOs.
 * Independent link attributes are resolved from the linked type's integration association and are
 * written one at a time. A static helper fills a temporary table with source and target path ids.
 */
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Contracts.DTO.EditObject;
using Welletec.Plm.AppServer.Contracts.Models;
using Welletec.Plm.AppServer.Core;
using Welletec.Plm.AppServer.Metadata;
using Welletec.Plm.AppServer.Polynom.Integration.Models;
using Welletec.Plm.Common;
using Welletec.Plm.Common.Extensions;
using Welletec.Plm.DbAccess;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Welletec.Plm.AppServer.MainSystem
{
    internal partial class EditObjectSystem : ServiceComponentBase, IEditObjectContract
    {
        #region api methods

        /// <summary>
        /// Проставить межобъектные (независимые) атрибуты связи согласно пакетам
        /// </summary>
        /// <param name="linkId">Id связи, для которой нужно проставить межобъектные (независимые) атрибуты связи</param>
        /// <param name="location">Расположение в иерархии структуры</param>
        /// <param name="attributeNames">Коллекция имен межобъектных (независимых) атрибутов связи</param>
        /// <returns>
        /// Отчет об ошибках установки атрибутов
        /// </returns>
        private IEnumerable<SetIndependentLinkAttributesReport> SetIndependentLinkAttributesInternal(int linkId, string location, IEnumerable<string> attributeNames)
        {
            // Non-positive ids are rejected before any database query is made.
            if (linkId <= 0)
                throw Error.ThrowLinkNotExists();

            // SingleOrDefault yields null when no row comes back and throws when there is more
            // than one row, so an id must match at most one link.
            var link = DbLoodsmanSession.DA_GetInfoAboutLink_2(db, linkId, LockId, Result.List<DtoDA_GetInfoAboutLink_2>).ToList()
                .SingleOrDefault();
            if (link == null)
                throw Error.ThrowLinkNotExists(linkId);

            // The link's child type chooses the type association, and through it the set of
            // independent attributes that can be written.
            var linkedTypeName = link._CHILD_TYPE;
            if (linkedTypeName == null)
                throw Error.ThrowCantFindChildTypeForLink(linkId);

            var typeAssociation = MetaCache.TypeAssociations!.GetTypeAssociation(linkedTypeName);
            // A type with no integration association ends the call through the error helper,
            // before any attribute is touched.
            if (typeAssociation == null)
                return Error.ThrowTypeHasNoPolynomIntegrationException(linkedTypeName);

            List<IndependentLinkAttrAssociation> attributeAssociations;
            // When names are given, only associations whose Name appears among them are kept, in
            // association order rather than name order. Names that match no association are
            // skipped silently and get no report. Example: names {"B","X"} with associations A, B
            // gives only B. A null or empty names collection selects every association of the
            // type.
            if (!attributeNames.IsNullOrEmpty())
            {
                attributeAssociations = new List<IndependentLinkAttrAssociation>();
                // If the type has no association collection, the filtered list stays empty and the
                // loop below does nothing.
                attributeAssociations.AddRange((typeAssociation.IndependentLinkAttrAssociations?.Where(assoc => attributeNames.Contains(assoc.Name))) ?? Enumerable.Empty<IndependentLinkAttrAssociation>());
            }
            else
            {
                attributeAssociations = typeAssociation.IndependentLinkAttrAssociations ?? new List<IndependentLinkAttrAssociation>();
            }

            // Only failures are added here, so an empty result means every selected attribute was
            // written.
            var errors = new List<SetIndependentLinkAttributesReport>();

            foreach (var attributeAssociation in attributeAssociations)
            {
                var attrName = attributeAssociation.Name;
                // The outer try reports failures while resolving the value as code 3. The inner
                // try reports failures while writing as code 2.
                try
                {
                    var indLinkAttrInfo = BoReference.GetIndependentLinkAttrInternal(linkedTypeName, attrName, location);
                    // A missing info object or an empty value is reported as code 1, and no write
                    // is attempted for that attribute.
                    if (indLinkAttrInfo == null || string.IsNullOrEmpty(indLinkAttrInfo.Value))
                    {
                        errors.Add(new SetIndependentLinkAttributesReport
                        {
                            Name = attrName,
                            Error = "Не удалось получить значение атрибута связи по правилам связывания.",
                            ErrorCode = 1
                        });
                        continue;
                    }

                    try
                    {
                        // The binary form of the value is written when one is produced; otherwise
                        // the string value is written. The binding rule id is passed only when the
                        // info marks it as specified, and 0 is passed otherwise.
                        var binaryValue = BoReference.GetBinaryValue(indLinkAttrInfo, indLinkAttrInfo.Value);
                        UpLinkAttrValueForBo(linkId, attrName, binaryValue != null ? (object)binaryValue : indLinkAttrInfo.Value, indLinkAttrInfo.UnitId, false, link._NAME,
                            indLinkAttrInfo.BindingRuleIdSpecified ? indLinkAttrInfo.BindingRuleId : 0, location);
                    }
                    catch (Exception ex)
                    {
                        // The exception message is placed inside square brackets in the report
                        // text.
                        errors.Add(new SetIndependentLinkAttributesReport
                        {
                            Name = attrName,
                            Error = "Во время установки значения атрибута связи произошла ошибка [" + ex.Message + "].",
                            ErrorCode = 2
                        });
                    }
                }
                catch (Exception ex)
                {
                    errors.Add(new SetIndependentLinkAttributesReport
                    {
                        Name = attrName,
                        Error = "Во время получения информации об атрибуте связи произошла ошибка [" + ex.Message + "].",
                        ErrorCode = 3
                    });
                }
            }

            return errors;
        }

        /// <summary>
        /// Copies the report's name, code and text one to one into the output DTO.
        /// </summary>
        private static SetIndependentLinkAttributesOutputDto ConvertSetIndependentLinkAttributesResult(SetIndependentLinkAttributesReport report) =>
            new SetIndependentLinkAttributesOutputDto
            {
                Name = report.Name,
                ErrorCode = report.ErrorCode,
                Error = report.Error
            };

        /// <summary>
        /// Обновить(записать) значения атрибутов
        /// </summary>
        /// <param name="attributesArray">Данные для обновления(записи) атрибутов</param>
        /// <returns>Результат обновления(записи) атрибутов</returns>
        public TableResult UpdateAttributeValuesForBo(object[] attributesArray)
        {
            // Rows that parse go to attributeDatum and rows that fail go to
            // invalidAttributesDatum. Both record the row's zero-based position i in
            // attributesArray, so each report can be matched to its input row.
            var attributeDatum = new List<UpdateBoAttributeValue>();
            var invalidAttributesDatum = new List<UpdateAttributeValuesForBoReport>();
            foreach (var (i, rowData) in attributesArray.Select((row, i) => (i, row)))
            {
                // These defaults are what a report holds when parsing throws before they are
                // reassigned: version 0 and an empty name.
                var versionId = 0;
                var attrName = string.Empty;
                try
                {
                    var (versionId1, attrName1, value, unitId, ruleId, location) = ParseAttributeValueRow(rowData);
                    versionId = versionId1;
                    // A null parsed name falls back to the empty string.
                    attrName = attrName1 ?? attrName;
                    var attrType = MetaCache.Attributes[attrName]?.Type ?? AttributeType.String;
                    attributeDatum.Add(new UpdateBoAttributeValue
                    {
                        Index = i,
                        VersionId = versionId,
                        Name = attrName,
                        Value = value,
                        UnitId = unitId,
                        BindingRuleId = ruleId,
                        Location = location
                    });
                }
                catch (PdmException de)
                {
                    // Only a PdmException is turned into a report; any other exception leaves the
                    // loop and aborts the whole call.
                    invalidAttributesDatum.Add(new UpdateAttributeValuesForBoReport
                    {
                        Index = i,
                        VersionId = versionId,
                        Name = attrName,
                        ErrorCode = de.ErrorCode,
                        Error = de.Message
                    });
                }
            }
            // The parse failures serve as the initial report list, so write failures are appended
            // to them before the combined list is serialized as a table.
            return MethodResultSerializer.SerializeList(UpdateAttributeValuesForBoInternal(attributeDatum, invalidAttributesDatum));
        }

        /// <summary>
        /// This overload starts with an empty failure list, so it reports only write failures, and
        /// Index is whatever the caller set on each item.
        /// </summary>
        public List<UpdateAttributeValuesForBoOutputDto> UpdateAttributeValuesForBo(List<UpdateBoAttributeValue> attributeValues)
        {
            var result = new List<UpdateAttributeValuesForBoOutputDto>();
            result.AddRange(UpdateAttributeValuesForBoInternal(attributeValues, new List<UpdateAttributeValuesForBoReport>()).Select(ConvertUpdateAttributeValuesForBoResult));
            return result;
        }
        private List<UpdateAttributeValuesForBoReport> UpdateAttributeValuesForBoInternal(List<UpdateBoAttributeValue> attributeValues, List<UpdateAttributeValuesForBoReport> invalidAttributes)
        {
            // Edit mode is checked once, before the loop. If the check throws, no item in the
            // batch is processed and no reports are returned.
            CheckEditMode(true);

            foreach (var attrValue in attributeValues)
            {
                try
                {
                    // An unknown version id becomes a per-item ObjNotExists report through the
                    // catch below.
                    var version = DbLoodsmanSession.DA_GetTypeProductVersion(db, attrValue.VersionId, Result.SingleOrDefault<DtoDA_GetTypeProductVersion>);
                    if (version == null)
                        throw Error.ThrowObjNotExists();

                    var type = version._TYPE;
                    // Only attributes that ObjectInfo marks as integrated for the version's type
                    // may be written through this path; any other attribute is reported.
                    if (!ObjectInfo.IsAttributeIntegrated(type, attrValue.Name))
                        throw Error.ThrowMethodNotSupportedForAttributeUpdating(nameof(UpdateAttributeValuesForBoInternal));

                    // A PdmException thrown by this write, or by the checks above, becomes a
                    // report for this item, and the loop continues with the next one.
                    UpAttrValueForBoInternal(string.Empty, string.Empty, string.Empty, attrValue.VersionId, attrValue.Name, attrValue.Value, attrValue.UnitId, false, attrValue.BindingRuleId, attrValue.Location, 1, LockId);
                }
                catch (PdmException de)
                {
                    invalidAttributes.Add(new UpdateAttributeValuesForBoReport
                    {
                        Index = attrValue.Index,
                        VersionId = attrValue.VersionId,
                        Name = attrValue.Name,
                        ErrorCode = de.ErrorCode,
                        Error = de.Message
                    });
                }
            }

            // Sorting by Index puts parse and write failures back in input order. Example: a write
            // failure for row 1 is added after a parse failure for row 3, and the sort gives 1, 3.
            // List.Sort is not stable, so the order of reports with equal Index values is not
            // fixed.
            if (invalidAttributes.Count != 0)
                invalidAttributes.Sort((a, b) => Comparer<int>.Default.Compare(a.Index, b.Index));
            return invalidAttributes;
        }
        /// <summary>
        /// Maps one report field for field to its output DTO.
        /// </summary>
        private static UpdateAttributeValuesForBoOutputDto ConvertUpdateAttributeValuesForBoResult(UpdateAttributeValuesForBoReport report) =>
            new UpdateAttributeValuesForBoOutputDto
            {
                Index = report.Index,
                VersionId = report.VersionId,
                Name = report.Name,
                ErrorCode = report.ErrorCode,
                Error = report.Error
            };

        /// <summary>
        /// Обновить(записать) значения атрибутов связей
        /// </summary>
        /// <param name="attributesArray">Данные для обновления(записи) атрибутов связи</param>
        /// <returns>Результат обновления(записи) атрибутов связи</returns>
        public TableResult UpdateLinkAttributeValuesForBo(object[] attributesArray)
        {
            // Link counterpart of the object-attribute array entry point: the same parse, collect
            // and report flow, keyed by link id instead of version id.
            var attributeDatum = new List<UpdateBoLinkAttributeValue>();
            var invalidAttributesDatum = new List<UpdateLinkAttributeValuesForBoReport>();
            foreach (var (i, rowData) in attributesArray.Select((row, i) => (i, row)))
            {
                // A report keeps link id 0 and an empty name when the row fails to parse.
                var linkId = 0;
                var attrName = string.Empty;
                try
                {
                    var (linkId1, attrName1, value, unitId, ruleId, location) = ParseLinkAttributeValueRow(rowData);
                    linkId = linkId1;
                    // A null parsed name falls back to the empty string.
                    attrName = attrName1 ?? attrName;
                    var attrType = MetaCache.Attributes[attrName]?.Type ?? AttributeType.String;
                    attributeDatum.Add(new UpdateBoLinkAttributeValue
                    {
                        Index = i,
                        LinkId = linkId,
                        Name = attrName,
                        Value = value,
                        UnitId = unitId,
                        BindingRuleId = ruleId,
                        Location = location
                    });
                }
                catch (PdmException de)
                {
                    // Only a PdmException is caught here; any other exception aborts the whole
                    // call.
                    invalidAttributesDatum.Add(new UpdateLinkAttributeValuesForBoReport
                    {
                        Index = i,
                        LinkId = linkId,
                        Name = attrName,
                        ErrorCode = de.ErrorCode,
                        Error = de.Message
                    });
                }
            }
            // Parse failures are passed in first so that write failures join them in the same
            // sorted table.
            return MethodResultSerializer.SerializeList(UpdateLinkAttributeValuesForBoInternal(attributeDatum, invalidAttributesDatum));
        }

        /// <summary>
        /// Only write failures are reported, and Index values come from the caller's items.
        /// </summary>
        public List<UpdateLinkAttributeValuesForBoOutputDto> UpdateLinkAttributeValuesForBo(List<UpdateBoLinkAttributeValue> attributeValues)
        {
            var result = new List<UpdateLinkAttributeValuesForBoOutputDto>();
            result.AddRange(UpdateLinkAttributeValuesForBoInternal(attributeValues, new List<UpdateLinkAttributeValuesForBoReport>()).Select(ConvertLinkUpdateAttributeValuesForBoResult));
            return result;
        }
        private List<UpdateLinkAttributeValuesForBoReport> UpdateLinkAttributeValuesForBoInternal(List<UpdateBoLinkAttributeValue> attributeValues, List<UpdateLinkAttributeValuesForBoReport> invalidAttributes)
        {
            // Edit mode is checked once, before any link attribute is written.
            CheckEditMode(true);

            foreach (var attrValue in attributeValues)
            {
                try
                {
                    var linkId = attrValue.LinkId;
                    // The link is read under the session's LockId. A missing link is turned into a
                    // report for this item.
                    var link = DbLoodsmanSession.DA_GetInfoAboutLink_2(db, linkId, LockId, Result.SingleOrDefault<DtoDA_GetInfoAboutLink_2>)
                    ?? throw Error.ThrowLinkNotExists(linkId);
                    // Integration is checked against the type of the link's child version, so the
                    // child object must also exist.
                    var version = DbLoodsmanSession.DA_GetTypeProductVersion(db, link._ID_CHILD, Result.SingleOrDefault<DtoDA_GetTypeProductVersion>)
                    ?? throw Error.ThrowObjNotExists(link._ID_CHILD);
                    var type = version._TYPE;
                    if (!ObjectInfo.IsLinkAttributeIntegrated(type, attrValue.Name))
                        throw Error.ThrowMethodNotSupportedForLinkAttributeUpdating(nameof(UpdateLinkAttributeValuesForBoInternal));

                    // The link's name is passed to the write along with the item's unit, binding
                    // rule and location.
                    UpLinkAttrValueForBoInternal(attrValue.LinkId, attrValue.Name, attrValue.Value, attrValue.UnitId, false, link._NAME, attrValue.BindingRuleId, attrValue.Location, 0, LockId);
                }
                catch (PdmException de)
                {
                    invalidAttributes.Add(new UpdateLinkAttributeValuesForBoReport
                    {
                        Index = attrValue.Index,
                        LinkId = attrValue.LinkId,
                        Name = attrValue.Name,
                        ErrorCode = de.ErrorCode,
                        Error = de.Message
                    });
                }
            }

            // Restores input order across parse and write failures; the order of entries with
            // equal Index values is not fixed.
            if (invalidAttributes.Count != 0)
                invalidAttributes.Sort((a, b) => Comparer<int>.Default.Compare(a.Index, b.Index));
            return invalidAttributes;
        }
        /// <summary>
        /// Maps one link report field for field to its output DTO.
        /// </summary>
        private static UpdateLinkAttributeValuesForBoOutputDto ConvertLinkUpdateAttributeValuesForBoResult(UpdateLinkAttributeValuesForBoReport report) =>
            new UpdateLinkAttributeValuesForBoOutputDto
            {
                Index = report.Index,
                LinkId = report.LinkId,
                Name = report.Name,
                ErrorCode = report.ErrorCode,
                Error = report.Error
            };
        #endregion
        #region internal methods

        /// <summary>
        /// Загрузка таблицы объектов для расчёта пути построения
        /// </summary>
        public static void LoadLinkEntriesPathOnCalcPlacementTable(DbSession db, int[] sourcePathIds, int[] targetPathIds)
        {
            // The temporary table is created by this procedure call first. Both loads below then
            // write into it, and the inPathType column tells source rows from target rows.
            DbLoodsmanSession.PROC_CreateLinkEntriesPathOnCalcPlacementTable(db);
            // Each id is paired with its zero-based position, which is stored as inOrder to keep
            // path order. Example: source {10,20} gives rows (0,0,10) and (0,1,20).
            var pathValues = sourcePathIds.Select((x, i) => new { x, i });
            db.LoadTable(pathValues, "#LinkEntriesPathOnCalcPlacement", "tmpLinkEntriesPathOnCalcPlacement", m => m
            .Map("inPathType", x => 0, DbType.Int32)
            .Map("inOrder", x => x.i, DbType.Int32)
            .Map("inIdLinkEntry", x => x.x, DbType.Int32)
            ); //PathType source = 0, target = 1
            // Target ids are loaded with path type 1, and their order numbering starts again at 0.
            // Example: target {30} gives row (1,0,30).
            pathValues = targetPathIds.Select((x, i) => new { x, i });
            db.LoadTable(pathValues, "#LinkEntriesPathOnCalcPlacement", "tmpLinkEntriesPathOnCalcPlacement", m => m
            .Map("inPathType", x => 1, DbType.Int32)
            .Map("inOrder", x => x.i, DbType.Int32)
            .Map("inIdLinkEntry", x => x.x, DbType.Int32)
            );
        }
        #endregion
    }
}
