/*
 * Turns the comparison state already held in `_compareNodes`, `_etalonNodes` and `_comparedErrors`
 * into one XML report string. Each compared object becomes a result entry. Objects that could be
 * compared also get their links, their distinct analogs and the attributes that were never
 * examined. For every analog, attribute outcomes are sorted into identical, difference, cleared
 * and filled groups, composition results are copied, and specification entries are classified as
 * new, missing, identical or family. Excluded etalon objects and collected errors are appended,
 * and the whole `ComparisonResult` is serialized with `XmlSerializer`, so the comparison must have
 * filled those fields before this runs.
 */
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.Core;
using Welletec.Plm.AppServer.DataEntities.Contracts.DbEntities;
using Welletec.Plm.AppServer.DataEntities.Dto.Compare;
using Welletec.Plm.AppServer.DataEntities.Param.Compare;
using Welletec.Plm.AppServer.MainSystem.Compared.CompareResult;
using Welletec.Plm.AppServer.MainSystem.Compared.Model;
using Welletec.Plm.DbAccess;
using System.Runtime.ConstrainedExecution;
using System.ServiceModel.Channels;
using System.Xml.Serialization;
using Welletec.Polynom.Api;
using Welletec.Plm.AppServer.DataEntities.Common.Compared;
using Welletec.Plm.AppServer.DataEntities.Common.Nsi;

namespace Welletec.Plm.AppServer.MainSystem.Compared
{
    internal partial class ComparisonStructuresSystem : ServiceComponentBase, IComparisonStructuresContract
    {
        /// <summary>
        /// Takes no input and computes nothing new: it only reads the shared comparison fields and
        /// returns the serialized report as a string.
        /// </summary>
        private string FormationResult()
        {

            var result = new ComparisonResult();

            // One result entry is made per compared object, including objects with status
            // `ocCannotCompared`, so the report lists them even though the loop below skips their
            // details.
            result.Objects = _compareNodes.Objects.Select(x =>
            new CompareObjectResult
            {
                Source = x,
                Id = x.Id,
                Type = x.Type,
                Product = x.Product,
                Version = x.Version,
                Status = GetObjectStatus(x.Status)
            }).ToArray();

            // This query is deferred, so it is evaluated again each time the excluded-object
            // filter near the end tests an etalon object against it.
            var notComparedObjs = _compareNodes.Objects.Where(x => x.Status == ObjectStatus.ocCannotCompared).Select(x => x.Id);

            // Collects every entry of every link in the compared structure at the top level of the
            // report, independent of any object.
            result.Entries = _compareNodes.AllLinks.Entries.Select(x => new CompareResult.EntryComparisonResult(x)).ToArray();

            foreach (var compObject in result.Objects)
            {
                // Objects that cannot be compared keep only the header fields set above; their
                // links, analogs, attributes and parents stay at the defaults of
                // `CompareObjectResult`.
                if (compObject.Source.Status == ObjectStatus.ocCannotCompared)
                    continue;

                var analogs = new List<PdmObject>();

                // Analogs are grouped by category in `ComparisonRuleAnalogs`, and the same object
                // may appear in several categories; the flattened list is deduplicated with
                // `Distinct` below using the default equality of `PdmObject`.
                foreach (var cat in compObject.Source.Node.ComparisonRuleAnalogs)
                {
                    analogs.AddRange(cat.Value);
                }

                // For the compared object's own links, the unit comes from the quantity returned
                // by `GetQuantity()`, and the quantity text is that object's `ToString()`.
                compObject.LinkList.AddRange(compObject.Source.Node.Links
                    .Select(x => new LinkComparisonResult
                    {
                        LinkId = x.LinkId,
                        EntryStatus = GetEntryStatus(x),
                        Quantity = x.GetQuantity().ToString(),
                        IdUnit = x.GetQuantity().UnitId,
                        ListEntry = x.Entries.Select(x => new CompareResult.EntryComparisonResult(x)).ToList()
                    }));

                // Each analog starts with status `osNone`; its real outcome is stored later in
                // `CompareStatus` once its attribute comparisons have been sorted.
                compObject.Analogs = analogs.Distinct().Select(x =>
                new CompareAnalogResult
                {
                    Source = x,
                    Id = x.Id,
                    Type = x.Type,
                    Product = x.Product,
                    Version = x.Version,
                    Status = AnalogStatus.osNone,
                    LinkList = x.Node.Links.Select(y => new LinkComparisonResult
                    {
                        LinkId = y.LinkId,
                        Quantity = y.GetQuantity().ToString(),
                        IdUnit = y.UnitId,
                        EntryStatus = GetEntryStatus(y),
                        ListEntry = y.Entries.Select(x => new CompareResult.EntryComparisonResult(x)).ToList()

                    }).ToList()
                }).ToArray();


                //Добавление нерассмотренных атрибутов итерации со значением null
                compObject.NotComparedAttributeList.AddRange(compObject.Source.Attributes.Where(x => x.Status == AttributeStatus.None).Select(x => new ResultAttribute { Name = x.Name, Type = (int)ComparedAttrType.atObject }));

                // Attributes of the object itself, of its links and of their entries that were
                // never examined (`AttributeStatus.None`) are all reported as not compared; link
                // and entry attributes are both tagged `atLink`.
                foreach (var link in compObject.Source.Node.Links)
                {
                    compObject.NotComparedAttributeList.AddRange(link.Attributes.Where(x => x.Status == AttributeStatus.None).Select(x => new ResultAttribute { Name = x.Name, Type = (int)ComparedAttrType.atLink }));
                }

                foreach (var entry in compObject.Source.Node.Links.SelectMany(x => x.Entries))
                {
                    compObject.NotComparedAttributeList.AddRange(entry.Attributes.Where(x => x.Status == AttributeStatus.None).Select(x => new ResultAttribute { Name = x.Name, Type = (int)ComparedAttrType.atLink }));
                }

                // Everything from here to the end of the loop is computed separately for each
                // analog, using the analog's `Source` object as the key into the per-etalon
                // dictionaries.
                foreach (var analog in compObject.Analogs)
                {
                    var identicalEntities = new List<CompareEntityResult>();
                    var differenceEntities = new List<CompareEntityResult>();
                    var clearEntities = new List<CompareEntityResult>();
                    var filledEntities = new List<CompareEntityResult>();
                    List<CompositionComparedInstance> difComposition;


                    // Each comparison record holds results keyed by etalon object; only the entry
                    // for the current analog is used.
                    foreach (var comparison in compObject.Source.ComparisonResults)
                    {
                        // Если не удалось найти такой атрибут/параметр, то этот отмечен как нерассмотренный, по этому идет пропуск
                        if (!comparison.EtalonValues.TryGetValue(analog.Source, out var etalonValue))
                            continue;

                        // A whole-entity outcome of `crEqual` or `crFilled` yields one record and
                        // skips the per-value list; any other outcome is resolved value by value
                        // in `etalonValue.Values`, which also carries the etalon-side link and
                        // entry ids.
                        if (etalonValue.ResultStatus == ComparisonResultType.crEqual)
                        {
                            identicalEntities.Add(new CompareEntityResult
                            {
                                Name = comparison.NameEntityCompared,
                                Type = comparison.EntityType.Type,
                                LinkId = comparison.PdmLink?.LinkId ?? 0,
                                EtalonName = comparison.NameEntityEtalon,
                                EtalonType = comparison.EntityTypeEtalon.Type
                            });
                        }
                        else if (etalonValue.ResultStatus == ComparisonResultType.crFilled)
                        {
                            filledEntities.Add(new CompareEntityResult
                            {
                                Name = comparison.NameEntityCompared,
                                Type = comparison.EntityType.Type,
                                Value = GetAttrValue(comparison.ValueCompared),
                                LinkId = comparison.PdmLink?.LinkId ?? 0,
                                EtalonName = comparison.NameEntityEtalon,
                                EtalonType = comparison.EntityTypeEtalon.Type,
                                ErrorMessage = comparison.ErrMsg
                            });
                        }
                        else
                        {
                            // Each non-null value yields at most one record. For example, values
                            // with outcomes `crEqual`, `crDifference` and null give one identical
                            // record and one difference record; the null is skipped, and any
                            // outcome other than the four tested adds nothing.
                            foreach (var compareAttribute in etalonValue.Values)
                            {
                                if (compareAttribute == null)
                                    continue;

                                if (compareAttribute.CompareResult == ComparisonResultType.crEqual)
                                {
                                    identicalEntities.Add(new CompareEntityResult
                                    {
                                        Name = comparison.NameEntityCompared,
                                        Type = comparison.EntityType.Type,
                                        LinkId = comparison.PdmLink?.LinkId ?? 0,
                                        EntryId = comparison.PdmEntry?.Id ?? 0,

                                        EtalonName = comparison.NameEntityEtalon,
                                        EtalonType = comparison.EntityTypeEtalon.Type,
                                        EtalonLinkId = compareAttribute.Link?.LinkId ?? 0,
                                        EtalonEntryId = compareAttribute.Entry?.Id ?? 0
                                    });
                                }
                                else if (compareAttribute.CompareResult == ComparisonResultType.crDifference
                                        || compareAttribute.CompareResult == ComparisonResultType.crError)
                                {
                                    // `crDifference` and `crError` share this record. It carries
                                    // the values from both sides, plus the comparison's error
                                    // message, so the reader can see both.
                                    var entity = new CompareEntityResult
                                    {
                                        Name = comparison.NameEntityCompared,
                                        Type = comparison.EntityType.Type,
                                        Value = GetAttrValue(comparison.ValueCompared),
                                        LinkId = comparison.PdmLink?.LinkId ?? 0,
                                        EntryId = comparison.PdmEntry?.Id ?? 0,

                                        EtalonName = comparison.NameEntityEtalon,
                                        EtalonType = comparison.EntityTypeEtalon.Type,
                                        EtalonValue = GetAttrValue(compareAttribute.Value),
                                        EtalonLinkId = compareAttribute.Link?.LinkId ?? 0,
                                        EtalonEntryId = compareAttribute.Entry?.Id ?? 0,
                                        ErrorMessage = comparison.ErrMsg
                                    };

                                    differenceEntities.Add(entity);
                                }
                                else if (compareAttribute.CompareResult == ComparisonResultType.crCleared)
                                {
                                    // A cleared record carries only the etalon value; the compared
                                    // side's `Value` and `LinkId` are left unset.
                                    clearEntities.Add(new CompareEntityResult
                                    {
                                        Name = comparison.NameEntityCompared,
                                        Type = comparison.EntityType.Type,
                                        EntryId = comparison.PdmEntry?.Id ?? 0,

                                        EtalonName = comparison.NameEntityEtalon,
                                        EtalonType = comparison.EntityTypeEtalon.Type,
                                        EtalonValue = GetAttrValue(compareAttribute.Value),
                                        EtalonLinkId = compareAttribute.Link?.LinkId ?? 0,
                                        EtalonEntryId = compareAttribute.Entry?.Id ?? 0,
                                        ErrorMessage = comparison.ErrMsg
                                    });
                                }
                                else if (compareAttribute.CompareResult == ComparisonResultType.crFilled)
                                {
                                    // A filled record carries only the compared value; no etalon
                                    // value or etalon link id is set.
                                    filledEntities.Add(new CompareEntityResult
                                    {
                                        Name = comparison.NameEntityCompared,
                                        Type = comparison.EntityType.Type,
                                        Value = GetAttrValue(comparison.ValueCompared),
                                        LinkId = comparison.PdmLink?.LinkId ?? 0,
                                        EntryId = comparison.PdmEntry?.Id ?? 0,

                                        EtalonName = comparison.NameEntityEtalon,
                                        EtalonType = comparison.EntityTypeEtalon.Type,
                                        EtalonEntryId = compareAttribute.Entry?.Id ?? 0,
                                        ErrorMessage = comparison.ErrMsg
                                    });
                                }
                            }
                        }
                    }

                    // The identical list is always assigned, even when empty.
                    analog.IdenticalEntities = identicalEntities.ToArray();

                    // Any difference, cleared or filled record marks the analog as modified. For
                    // example, five identical records and one filled record give `osModified`.
                    // Only an analog with no such records is identical, and in that case the three
                    // other arrays are not assigned.
                    if (differenceEntities.Any() || clearEntities.Any() || filledEntities.Any())
                    {
                        analog.CompareStatus = GetObjectStatus(ObjectStatus.osModified);
                        analog.DifferenceEntities = differenceEntities.ToArray();
                        analog.ClearEntities = clearEntities.ToArray();
                        analog.FilledEntities = filledEntities.ToArray();
                    }
                    else
                        analog.CompareStatus = GetObjectStatus(ObjectStatus.osIdentical);


                    // Запись результатов компоновки
                    difComposition = new List<CompositionComparedInstance>();

                    // When there are no composition results for this analog,
                    // `DifferenceComposition` becomes an empty array rather than staying unset.
                    if (compObject.Source.CompositionCompareResults.TryGetValue(analog.Source, out var compositionResults))
                    {
                        difComposition.AddRange(
                            compositionResults
                            .Select(
                                x =>
                                new CompositionComparedInstance
                                {
                                    Id = x.PdmObject?.Id ?? 0,
                                    AnalogId = x.Analog?.Id ?? 0,
                                    Status = GetCompositionCompareStatus(x.Status)
                                }
                            )
                        );
                    }

                    analog.DifferenceComposition = difComposition.ToArray();

                    // These four lists describe how the compared object's specification entries
                    // match the current analog. Missing entries are only candidates until the
                    // clean-up pass after the loop.
                    var newEntries = new List<CompareResult.EntryResult>();
                    var missingEntries = new List<CompareResult.EntryResult>();
                    var identityEntries = new List<CompareResult.EntryResult>();
                    var inheritedEntries = new List<CompareResult.InheritedEntryResult>();

                    //Расчит сравнения спецификации
                    var entries = compObject.Source.Node.Links.SelectMany(x => x.Entries);
                    foreach (var compareEntry in entries)
                    {
                        // This filter is deferred and is re-run at each later use. It keeps only
                        // the matches against the current analog, so an entry may have none.
                        var compareEntries = compareEntry.CompareEntries.Where(x => x.Analog.Id == analog.Id);
                        var compareEntryIds = compareEntries.Select(x => x.Entry.Id);

                        var missingEntry = compareEntry.IdenticalEntry == null;

                        // An entry with no identical counterpart and no inherited entries is
                        // reported as new.
                        if (missingEntry && compareEntry.InheritedEntries.Count == 0)
                        {
                            newEntries.Add(new CompareResult.EntryResult(compareEntry.Id));
                        }

                        // Each analog-side match whose id differs from the compared entry's id is
                        // either a family match or a missing candidate. For example, compared
                        // entry 10 matched to analog entries 10 and 12: entry 10 is ignored here,
                        // and entry 12 becomes a family record if it has the same `FamilyKey`,
                        // otherwise a missing candidate.
                        foreach (var missingEntryId in
                            compareEntryIds.Where(x => x != compareEntry.Id))
                        {
                            var candidate = compareEntries.FirstOrDefault(x => x.Entry.Id == missingEntryId)?.Entry;

                            if (candidate is not null && candidate.FamilyKey.Equals(compareEntry.FamilyKey))
                            {
                                // Family matches record both ids and a status derived from the
                                // placement difference between the two entries.
                                inheritedEntries.Add(
                                    new CompareResult.InheritedEntryResult
                                    {
                                        CompareEntryId = compareEntry.Id,
                                        AnalogEntryId = candidate.Id,
                                        Status = GetEntryPlacementCompareStatus(GetPlacementDifference(compareEntry, candidate))
                                    }
                                );

                                // A family match is never also added as missing.
                                continue;
                            }

                            // A candidate is added only once, even if several compared entries
                            // point to it.
                            if (candidate is not null && !missingEntries.Any(x => x.Id == candidate.Id))
                            {
                                missingEntries.Add(new CompareResult.EntryResult(candidate.Id));
                            }
                        }

                        // `All` on an empty sequence is true, so an entry with no match for this
                        // analog is also new. The `Any` check stops an entry already added as new
                        // above from appearing twice.
                        if (compareEntries.All(x => x.Status == EntryCompareStatus.csUnknown)
                            && !newEntries.Any(x => x.Id == compareEntry.Id))
                        {
                            newEntries.Add(new CompareResult.EntryResult(compareEntry.Id));
                        }

                        // Identity matches are stored by the analog-side entry id, not the
                        // compared entry id.
                        identityEntries.AddRange(
                            compareEntries
                                .Where(x => x.Status == EntryCompareStatus.csIdentity)
                                .Select(x => new CompareResult.EntryResult(x.Entry.Id))
                        );
                    }

                    // The loop iterates a copy so that `Remove` can run during the loop. A
                    // candidate is dropped if any compared entry, including one processed after it
                    // was added, matched it as family or identity.
                    foreach (var entry in missingEntries.ToArray())
                    {
                        if (inheritedEntries.Any(x => x.AnalogEntryId == entry.Id)
                            || identityEntries.Any(x => x.Id == entry.Id))
                        {
                            missingEntries.Remove(entry);
                        }
                    }

                    // The four lists are copied into the analog's `CompareEntries`, replacing
                    // whatever arrays it held.
                    analog.CompareEntries.NewEntries = newEntries.ToArray();
                    analog.CompareEntries.MissingEntries = missingEntries.ToArray();
                    analog.CompareEntries.IdentityEntries = identityEntries.ToArray();
                    analog.CompareEntries.FamilyEntries = inheritedEntries.ToArray();
                }


                // Each parent relation is reported with its link data. When there is no matching
                // analog link, the analog parent and link ids become 0 and the link type becomes
                // null, while `Equal` decides between the literal strings "Equal" and "Modified".
                var compareParents = compObject.Source.Node.CompareParents
                    .Select(x => new CompareParentResult()
                    {
                        ParentId = x.Parent.Id,
                        AnalogId = x.Analog.Id,
                        ParentLinkId = x.LinkObject.LinkId,
                        LinkType = x.LinkObject.LinkType.Name,
                        AnalogParentId = x.LinkAnalog?.Parent.Id ?? 0,
                        AnalogLinkId = x.LinkAnalog?.LinkId ?? 0,
                        AnalogLinkType = x.LinkAnalog?.LinkType.Name,
                        Status = x.Equal ? "Equal" : "Modified"
                    });

                compObject.CompareParents = compareParents.ToArray();

            }


            // Excluded etalon objects are listed unless their id belongs to a compared object that
            // could not be compared, so such an object does not appear both ways.
            result.ExcludedObjects = _etalonNodes.Objects.Where(x => x.Status == ObjectStatus.osExcluded).Where(l1 => !notComparedObjs.Any(l2 => l1.Id == l2)).Select(x =>
            new ExcludedObject
            {
                Source = x,
                Id = x.Id,
                Type = x.Type,
                Product = x.Product,
                Version = x.Version,
            }
            ).ToArray();

            // `Errors` is assigned only when errors were collected; otherwise it keeps the default
            // of `ComparisonResult`.
            if (_comparedErrors.Any())
            {
                result.Errors = _comparedErrors.Select(x => new CompareErrorResult { Message = x.Message }).ToArray();
            }

            // `using var` disposes the writer when the method returns, after its text has been
            // read.
            using var stringWriter = new StringWriter();

            var xmlSerializer = new XmlSerializer(typeof(ComparisonResult));

            // Passing namespaces that hold only an empty qualified name stops `XmlSerializer` from
            // writing the default xsi and xsd namespace declarations on the root element.
            xmlSerializer.Serialize(
                stringWriter,
                result,
                new XmlSerializerNamespaces(new[] { System.Xml.XmlQualifiedName.Empty })
            );

            return stringWriter.ToString();

        }

    }
}
