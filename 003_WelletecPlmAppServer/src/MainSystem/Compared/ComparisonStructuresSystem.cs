/*
 * Prepares the object and link data that a structure comparison works on. FillAllRelatedObjects
 * gives each object the links below it, found through GetParents, and then the link-id paths that
 * run from each object up to the root, built by AddLayer, AddPathLayer, GetTargetPaths and
 * GetParentNodes. FillLinkEntiesAndAttributes fills the links with entries, entry attributes, link
 * attributes and their images, read from DbLoodsmanSession. Within it the image passes must follow
 * the value passes, because they only update attributes that the value passes created.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using Welletec.Plm.AppServer.Contracts;
using Welletec.Plm.AppServer.EntityDataService;
using Welletec.Plm.AppServer.ContractObjectModel;
using Welletec.Plm.AppServer.Core;
using Welletec.Plm.AppServer.MainSystem.Compared.Model;
using Welletec.Plm.AppServer.MainSystem.Data;
using Welletec.Plm.AppServer.MainSystem.Data.Models;
using Welletec.Plm.AppServer.MainSystem.ServerLogic;
using Welletec.Plm.AppServer.MainSystem.ServerLogic.Exceptions;
using Welletec.Plm.AppServer.MainSystem.Shared;
using Welletec.Plm.AppServer.MainSystem.Shared.Exceptions;
using Welletec.Plm.AppServer.MainSystem.Shared.History;
using Welletec.Plm.AppServer.MainSystem.ZipFiles;
using Welletec.Plm.Common.Exceptions;
using Welletec.Plm.Common.Extensions;
using Welletec.Plm.DbAccess;
using Welletec.Plm.DbAccess.ParameterTypes;
using Welletec.Plm.DbAccess.StoredProcedure.DTO;
using FastReport;
using Microsoft.Extensions.Caching.Memory;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Welletec.Plm.Common.Protect;
using Welletec.Plm.AppServer.MainSystem.EDoc;
using Welletec.Plm.AppServer.Reports;
using Welletec.Plm.AppServer.MassImport;

#endregion

namespace Welletec.Plm.AppServer.MainSystem.Compared
{
    internal partial class ComparisonStructuresSystem : ServiceComponentBase, IComparisonStructuresContract
    {
        /// <summary>
        /// Each link becomes a RelatedObject. That object is registered on its parent and on all of
        /// the parent's ancestors. The root's list is then grouped by child, and the groups drive
        /// the path building into each object's LinkPaths.
        /// </summary>
        private static void FillAllRelatedObjects(CompareNodes nodes)
        {
            // This is a lazy query that is enumerated once, in the loop below. The child is
            // resolved by ChildId through nodes.GetObject.
            var relatedNodes = nodes.AllLinks.Links.Select(x => new RelatedObject(x.Parent, nodes.GetObject(x.ChildId), x));
            // The dictionary is keyed by object, so duplicate objects in nodes.Objects would throw
            // here. Each list will hold every ancestor of its key.
            var objectParents = nodes.Objects.ToDictionary(x => x, y => new List<PdmObject>());

            foreach (var pair in objectParents)
            {
                GetParents(pair.Key.Node, pair.Value);
            }

            foreach (var relatedObject in relatedNodes)
            {
                relatedObject.Parent.Node.AllRelatedObjects.Add(relatedObject);
                // A link is added to its direct parent and also to every ancestor of that parent.
                // The root therefore ends up holding every link beneath it.
                foreach (var parent in objectParents[relatedObject.Parent])
                {
                    parent.Node.AllRelatedObjects.Add(relatedObject);
                }
            }

            var objects = nodes.Objects.ToList();
            // Only links under the root are indexed. The map goes from child id to the links that
            // lead into that child, so it answers "who are this object's parents" during path
            // building.
            var groupsByChild = nodes.Root.Node.AllRelatedObjects.GroupBy(x => x.Child);
            var dicRelatedObj = groupsByChild.ToDictionary(x => x.Key.Id, x => x.ToList());

            foreach (var obj in objects)
            {
                if (dicRelatedObj.TryGetValue(obj.Id, out var relatedObjects))
                {
                    // Example: C is linked from B by link 5, and B is linked from root A by link 3
                    // and from D by link 7, and D is linked from A by link 9. The paths for C
                    // become [5,3] and [5,7,9].
                    AddLayer(obj.Node.LinkPaths,
                        relatedObjects.Select(x => new ParentNode { LinkId = x.Link.LinkId, ParentId = x.Parent.Id }),
                        0, dicRelatedObj);
                }
            }
        }

        private void FillLinkEntiesAndAttributes(CompareNodes nodes)
        {
            // Grouping by LinkId and taking the first of each group yields each link id once.
            var relatedObjIds = nodes.AllLinks.Links
                .GroupBy(x => x.LinkId)
                .Select(grp => grp.First().LinkId);

            // The queries below take only db and LockId, with no id list, and they run after this
            // load.
            ObjectInfoSystem.LoadLinkIds(db, relatedObjIds);

            // Only entry rows with _KIND greater than zero are used.
            var entryDtos = DbLoodsmanSession.DA_GetLinkEntriesToCompareObjects(db, LockId, Result.List<DtoDA_GetLinkEntriesToCompareObjects>)
                .Where(x => x._KIND > 0);

            foreach (var dbEntry in entryDtos)
            {
                var links = nodes.AllLinks.Links.Where(x => x.LinkId == dbEntry._ID_LINK);
                if (links.Any())
                {
                    // Several links can share one LinkId. Each of them gets its own PdmLinkEntry,
                    // which is also registered in AllLinks, and is marked as having entries.
                    foreach (var link in links)
                    {
                        var newEntry = new PdmLinkEntry(dbEntry._ID_LINKENTRY, link, dbEntry._GUID,
                            dbEntry._FAMILY_KEY,
                            dbEntry._CAD_KEY, dbEntry._CAD_PLACEMENT, dbEntry._MIN_QUANTITY,
                            dbEntry._MAX_QUANTITY
                        );
                        link.Entries.Add(newEntry);
                        nodes.AllLinks.AddEntry(newEntry);
                        link.IsPresenceEntries = true;
                    }
                }
            }

            // This runs after every entry is attached and before any entry attributes are read.
            CalcAbsPlacements(nodes);

            var dbEntryAttrValues =
                DbLoodsmanSession.DA_GetLinkEntryAttrValuesToCompareObjects(db, LockId, Result.List<DtoDA_GetLinkEntryAttrValuesToCompareObjects>);

            foreach (var dbEntryAttrValue in dbEntryAttrValues)
            {
                var links = nodes.AllLinks.Links.Where(x => x.LinkId == dbEntryAttrValue._ID_LINK);
                if (links.Any())
                {
                    foreach (var link in links)
                    {
                        var entry = link.Entries.FirstOrDefault(x => x.Id == dbEntryAttrValue._ID_LINKENTRY);
                        // Names are compared case-insensitively. When several rows share a name,
                        // only the first one becomes an attribute.
                        if (entry.Attributes.FirstOrDefault(x => x.Name.EqualsIgnoreCase(dbEntryAttrValue._NAME)) == null)
                        {
                            entry.Attributes.Add(
                                new PdmAttribute(dbEntryAttrValue._NAME,
                                    new AttrValue(dbEntryAttrValue._VALUE, dbEntryAttrValue._ID_UNIT, null),
                                    0));
                        }
                    }
                }
            }

            var dbEntryAttrImageValues =
                DbLoodsmanSession.DA_GetLinkEntryAttrImageValuesToCompareObjects(db, LockId, Result.List<DtoDA_GetLinkEntryAttrImageValuesToCompareObjects>);

            foreach (var dbEntryAttrImageValue in dbEntryAttrImageValues)
            {
                var links = nodes.AllLinks.Links.Where(x => x.LinkId == dbEntryAttrImageValue._ID_LINK);
                if (links.Any())
                {
                    foreach (var link in links)
                    {
                        var entry = link.Entries.FirstOrDefault(x => x.Id == dbEntryAttrImageValue._ID_LINKENTRY);
                        // This relies on the value pass above having created an attribute with
                        // this name on this entry.
                        var attr = entry.Attributes.FirstOrDefault(x => x.Name.EqualsIgnoreCase(dbEntryAttrImageValue._NAME));
                        attr.Value.Image = dbEntryAttrImageValue._IMAGE;
                    }
                }
            }
            
            var linkAttrValues =
                DbLoodsmanSession.DA_GetLinkAttrValuesToCompareObjects(db, LockId, Result.List<DtoDA_GetLinkAttrValuesToCompareObjects>);

            foreach (var dbVal in linkAttrValues)
            {
                var links = nodes.AllLinks.Links.Where(x => x.LinkId == dbVal._ID_LINK).ToList();
                foreach (var link in links)
                {
                    // The same first-row-wins rule applies to link attributes as to entry
                    // attributes.
                    if (!link.Attributes.Any(x => x.Name.EqualsIgnoreCase(dbVal._NAME)))
                    {
                        link.Attributes.Add(
                            new PdmAttribute(dbVal._NAME,
                                new AttrValue(dbVal._VALUE, dbVal._ID_UNIT, null),
                                0));
                    }
                }
            }

            var linkAttrImageValues =
                DbLoodsmanSession.DA_GetLinkAttrImageValuesToCompareObjects(db, LockId, Result.List<DtoDA_GetLinkAttrImageValuesToCompareObjects>);

            foreach (var dbVal in linkAttrImageValues)
            {
                var links = nodes.AllLinks.Links.Where(x => x.LinkId == dbVal._ID_LINK);
                foreach (var link in links)
                {
                    // This expects the attribute created by the link value pass above.
                    var attr = link.Attributes.FirstOrDefault(x => x.Name.EqualsIgnoreCase(dbVal._NAME));
                    attr.Value.Image = dbVal._IMAGE;
                }
            }
        }

        /// <summary>
        /// AddLayer is called recursively, one ancestor level at a time. Each call extends the
        /// paths that end with baseLinkId, then recurses for every node, passing that node's link
        /// as the new base. The recursion stops at objects with no incoming links. A baseLinkId of
        /// 0 marks the first layer.
        /// </summary>
        private static void AddLayer(List<List<int>> paths, IEnumerable<ParentNode> layer, int baseLinkId,
            Dictionary<int, List<RelatedObject>> dicRelatedObj)
        {
            if (layer == null)
            {
                return;
            }

            AddPathLayer(paths, layer, baseLinkId);

            foreach (var node in layer)
            {
                var linkId = node.LinkId;
                var parentNodes = GetParentNodes(node.ParentId, dicRelatedObj);
                if (parentNodes != null)
                {
                    AddLayer(paths, parentNodes, linkId, dicRelatedObj);
                }
            }
        }

        /// <summary>
        /// This lazily yields the paths whose last link id equals linkId. It yields nothing when
        /// linkId is zero or negative.
        /// </summary>
        private static IEnumerable<List<int>> GetTargetPaths(List<List<int>> paths, int linkId)
        {
            if (linkId > 0)
            {
                foreach (var path in paths)
                {
                    var lastLinkId = path.Last();
                    if (lastLinkId == linkId)
                    {
                        yield return path;
                    }
                }
            }
        }

        private static void AddPathLayer(List<List<int>> paths, IEnumerable<ParentNode> nodes, int baseLinkId)
        {
            // With no base link, the target paths stay null, and each node then starts a new
            // single-element path.
            var targetPaths = baseLinkId > 0 ? GetTargetPaths(paths, baseLinkId) : null;

            if (nodes != null && nodes.Any())
            {
                if (targetPaths == null)
                {
                    foreach (var node in nodes)
                    {
                        paths.Add(new List<int>());
                        paths.Last().Add(node.LinkId);
                    }
                }
                else if (nodes.Count() == 1)
                {
                    // With a single parent link, every path that ends with the base link is
                    // extended in place.
                    foreach (var path in targetPaths)
                    {
                        path.Add(nodes.FirstOrDefault().LinkId);
                    }
                }
                else
                {
                    // The ToList copy is needed because new paths are added to paths inside this
                    // loop. Iterating the lazy GetTargetPaths over paths while it changes would
                    // throw. The first node extends the existing path, and each further node gets
                    // a copy of the original path plus its own link id.
                    foreach (var path in targetPaths.ToList())
                    {
                        var basePath = path.ToList();
                        for (var i = 0; i < nodes.Count(); i++)
                        {
                            var node = nodes.ElementAt(i);
                            if (i > 0)
                            {
                                paths.Add(new List<int>(basePath) { node.LinkId });
                            }
                            else
                            {
                                path.Add(node.LinkId);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This returns null when the child has no incoming links, and that null ends the AddLayer
        /// recursion.
        /// </summary>
        private static IEnumerable<ParentNode> GetParentNodes(int childId, Dictionary<int, List<RelatedObject>> dicRelatedObjs)
        {
            if (dicRelatedObjs.TryGetValue(childId, out var relatedObjects))
            {
                return relatedObjects.Select(x => new ParentNode { LinkId = x.Link.LinkId, ParentId = x.Parent.Id });
            }

            return null;
        }

        /// <summary>
        /// GetParents walks up depth-first. It skips any parent already collected, matched by Id,
        /// so shared ancestors are listed once and the walk terminates.
        /// </summary>
        private static void GetParents(CompareNode node, List<PdmObject> parents)
        {
            var newParents = node.Parents.Where(x => !parents.Any(y => y.Id == x.Id)).ToList();
            parents.AddRange(newParents);
            foreach (var parent in newParents)
            {
                GetParents(parent.Node, parents);
            }
        }
    }
}
