/*
 * Takes an XML package from a client and starts its import on a thread-pool task. For each import
 * id it keeps a controller that callers use to pause, resume, cancel and poll that import. The
 * Version elements are read twice: once inside their products, to create the objects, and once as
 * link lists. This way every version has a database id before any link between versions is made.
 * Progress is counted in operations, one for each version and one for each linked version.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using Microsoft.Extensions.Logging;
using Welletec.Plm.AppServer;
using Welletec.Plm.AppServer.Audit;
using Welletec.Plm.AppServer.Audit.Model;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Import;
using Welletec.Plm.AppServer.Metadata;
using Welletec.Plm.AppServer.Metadata.Cache;
using Welletec.Plm.AppServer.Service;
using Welletec.Plm.DbAccess;

namespace AppServer.Import
{
   /// <summary>
   /// Runs each import in the background, in a database session of its own (to the database of the client that started
   /// it, as the client's user) and in one transaction: all of the package is written, or nothing. The package's
   /// ObjectList holds Product and Document elements; each of their versions becomes an object version with its
   /// attributes, files and rights, then the links of each version are made to the versions of the package they name.
   /// </summary>
   internal sealed class ImportService : IImportService
   {
      /// <summary>
      /// Built once and shared by all imports. LinksSerializer reads the same Version elements a
      /// second time, this time for their links.
      /// </summary>
      private static readonly XmlSerializer ProductSerializer = new XmlSerializer(typeof(Product));
      private static readonly XmlSerializer DocumentSerializer = new XmlSerializer(typeof(Document));
      private static readonly XmlSerializer LinksSerializer = new XmlSerializer(typeof(VersionWithLinks));

      /// <summary>
      /// Holds the controllers by import id. This class never removes an entry, so the final state
      /// and messages of an import can still be fetched after it ends.
      /// </summary>
      private readonly ConcurrentDictionary<Guid, ImportController> _imports = new();
      private readonly DbSessionProvider _dbSessionProvider;
      private readonly MetadataCacheService _metadataCacheService;
      private readonly ILogger<ImportService> _logger;

      public ImportService(DbSessionProvider dbSessionProvider, MetadataCacheService metadataCacheService, ILogger<ImportService> logger)
      {
         _dbSessionProvider = dbSessionProvider;
         _metadataCacheService = metadataCacheService;
         _logger = logger;
      }

      public ImportStatus StartImport(ServiceOperationContext context, string fileName, string xmlData)
      {
         // Null or empty data is refused before any session, controller or task exists.
         if (string.IsNullOrEmpty(xmlData))
            Error.ThrowImportFileDataNotExists();

         var sessionId = Guid.NewGuid();
         var client = context.Session;
         // A separate session is named after the import id and carries the client's database,
         // credentials, user name and lock id, so the background work does not use the client's
         // own session.
         var session = new ClientSession("import-" + sessionId)
         {
            Database = client.Database,
            UserCredential = client.UserCredential,
            Username = client.Username,
            LockId = client.LockId
         };
         var db = _dbSessionProvider.GetAuthDbSession(session);
         var controller = new ImportController();
         // The controller is registered before the task starts, so pause, cancel and status calls
         // made right after this method returns can find it.
         _imports[sessionId] = controller;
         // The task is not awaited. Run catches every exception itself and reports it through the
         // controller.
         Task.Run(() => Run(session, db, sessionId, fileName, xmlData, controller));
         // Returns the state the controller holds at this moment; the task may already have begun.
         return new ImportStatus(sessionId, controller.State);
      }

      public bool TryPauseImport(Guid sessionId) => _imports.TryGetValue(sessionId, out var import) && import.Pause();

      public bool TryResumeImport(Guid sessionId) => _imports.TryGetValue(sessionId, out var import) && import.Resume();

      public bool TryCancelImport(Guid sessionId) => _imports.TryGetValue(sessionId, out var import) && import.Cancel();

      /// <summary>
      /// Paused counts as running. Every other state, and an unknown id, does not.
      /// </summary>
      public bool IsRunningImport(Guid sessionId) =>
         _imports.TryGetValue(sessionId, out var import) && import.State is ImportState.Running or ImportState.Paused;

      /// <summary>
      /// The import's state, messages and progress; null for an unknown session.
      /// </summary>
      public ImportController GetImport(Guid sessionId) => _imports.GetValueOrDefault(sessionId);

      private void Run(ClientSession session, DbSession db, Guid sessionId, string fileName, string xmlData, ImportController controller)
      {
         _logger.LogInformation("Import of {FileName} into {Database} started", fileName, session.Database.DatabaseName);
         if (Auditor.IsTagEnabled(Auditor.DataExchangeTag))
            Auditor.DataExchange(new DataExchangeExportImportPacket(db.DatabaseName, db.UserCredential.Username)
               { Type = DataExchangeImportExportPacketType.Import, PackageName = fileName, Guid = sessionId.ToString() });
         try
         {
            // The commit happens only when Import returns normally, that is, after all operations
            // and the final lifecycle call. Any exception leaving Import skips it.
            using var transaction = db.BeginTransaction();
            Import(db, session.LockId, xmlData, controller);
            transaction.Commit();
            controller.Finish(ImportState.Complete);
         }
         catch (OperationCanceledException)
         {
            // A cancellation ends the import in the Error state without adding a message.
            controller.Finish(ImportState.Error);
         }
         catch (Exception ex)
         {
            // Any other failure adds one message, carrying the PdmException error code or 0, and
            // ends the import in the Error state.
            controller.AddMessage(ex is PdmException pdm ? pdm.ErrorCode : 0, ex.Message);
            controller.Finish(ImportState.Error);
         }
         finally
         {
            // The end audit record is written on every outcome, as long as the tag is enabled at
            // that moment.
            if (Auditor.IsTagEnabled(Auditor.DataExchangeTag))
               Auditor.DataExchangeEnd(db.DatabaseName, db.UserCredential.Username, fileName, sessionId.ToString());
            session.Reset();
         }
         _logger.LogInformation("Import of {FileName} ended: {State}", fileName, controller.State);
      }

      private void Import(DbSession db, int lockId, string xmlData, IImportController controller)
      {
         XDocument package;
         // Line info is kept so that both a parse error and a failing element in Read can report a
         // line number.
         try
         {
            package = XDocument.Parse(xmlData, LoadOptions.SetLineInfo);
         }
         catch (XmlException ex)
         {
            Error.ThrowErrorLoadXml(ex.Message, ex.LineNumber, ex.HResult);
            return;
         }

         // Only Product and Document children of ObjectList are read; any other element there is
         // ignored.
         var objects = package.Root.Elements("ObjectList").Elements().Where(x => x.Name == "Product" || x.Name == "Document").ToList();
         // Document elements use DocumentSerializer, but the result is cast to Product.
         var products = objects.Select(x => Read<Product>(x.Name == "Product" ? ProductSerializer : DocumentSerializer, x)).ToList();
         var versionsLinks = objects.SelectMany(x => x.Elements("Version")).Select(x => Read<VersionWithLinks>(LinksSerializer, x)).ToList();
         // The total is one operation per version plus one per linked version. For example, two
         // products with 3 and 1 versions, where one version links 2 versions under each of two
         // link names, give 4 + 4 = 8.
         controller.SetTotalOperations(products.Sum(x => x.Versions?.Length ?? 0)
            + versionsLinks.Sum(x => x.Links?.Sum(l => l.Versions?.Length ?? 0) ?? 0));

         // Metadata is fetched once per import and shared by every version.
         var metadata = _metadataCacheService.GetMetadata(db);
         // Maps package version ids to database ids. A version without an Id is still imported but
         // has no entry here, and a repeated Id keeps the version imported later.
         var versionIds = new Dictionary<string, int>();
         foreach (var product in products)
            foreach (var version in product.Versions ?? [])
               Operation(controller, () =>
               {
                  var id = ImportVersion(db, metadata, product, version);
                  if (version.Id != null)
                     versionIds[version.Id] = id;
               });

         // Links run only after every version has been tried, so a link may name a version that
         // appears later in the package. A version that failed to import has no id here, so its
         // links fail.
         foreach (var version in versionsLinks)
            foreach (var links in version.Links ?? [])
               foreach (var link in links.Versions ?? [])
                  Operation(controller, () => ImportLink(db, lockId, versionIds, version.Id, links.LinkName, link));
         // A last lifecycle call before Run commits.
         controller.HandleLifecycle();
      }

      /// <summary>
      /// One operation of the import, once the import may go on; its error goes to the import's messages.
      /// </summary>
      private static void Operation(IImportController controller, Action operation)
      {
         // Called before each operation, so the controller acts between operations, never in the
         // middle of one.
         controller.HandleLifecycle();
         try
         {
            operation();
         }
         catch (PdmException ex)
         {
            controller.AddMessage(ex.ErrorCode, ex.Message);
         }
         // The counter goes up after a success and after a PdmException, but not when another
         // exception propagates.
         controller.IncrementOperationCounter();
      }

      private static int ImportVersion(DbSession db, IMetadataCache metadata, Product product, Welletec.Plm.AppServer.Import.Version version)
      {
         // The product's type must match a metadata type exactly by name.
         if (metadata.Types.EnsureInitialized(db).Values.All(x => x.Name != product.Type))
            Error.ThrowTypeNotFound(product.Type);
         var id = db.PROC_ImportVersion(product.Type, product.Name, version.Number, version.State);
         // An id of 0 from the procedure is reported with ObjExistsInContext for the type, name
         // and version number.
         if (id == 0)
            Error.ThrowObjExistsInContext(product.Type, product.Name, version.Number);

         var attributes = metadata.Attributes.EnsureInitialized(db).Values;
         foreach (var value in version.Attributes ?? [])
         {
            // Attributes are matched by exact name, and the first match is used.
            var attribute = attributes.FirstOrDefault(x => x.Name == value.Name);
            if (attribute == null)
               Error.AttributeNotFound(value.Name);
            db.PROC_ImportAttrValue(id, attribute.Id, value.Value, value.Content);
         }
         // The Crc is passed only when CrcSpecified is set; otherwise null is passed.
         foreach (var file in version.Files ?? [])
            db.PROC_ImportFile(id, file.Name, file.FileName, file.Path, file.CrcSpecified ? file.Crc : null);
         foreach (var rights in version.Rights ?? [])
            GrantRights(db, metadata, id, rights);
         return id;
      }

      /// <summary>
      /// The rights of a user (by name), a role (a user group) or a department (a unit of the organisation structure).
      /// </summary>
      private static void GrantRights(DbSession db, IMetadataCache metadata, int versionId, VersionRights rights)
      {
         // The case is chosen by the runtime type of rights. Any other subclass grants nothing.
         switch (rights)
         {
            case UserRights:
               // Users come from the metadata subjects, keeping only SubjectType.User entries with
               // that name.
               var user = metadata.Subjects.EnsureInitialized(db).Values.FirstOrDefault(x => x.Type == SubjectType.User && x.Name == rights.Name);
               if (user == null)
                  Error.ThrowUserNotFound(rights.Name);
               db.PROC_GrantRightsForObject(versionId, user.Id, (int)rights.Rights);
               break;
            case RoleRights:
               // The group list is read again from the database for each role grant and matched on
               // _NAME.
               var role = db.CVI_GetGroups(Result.List).FirstOrDefault(x => x._NAME == rights.Name);
               if (role == null)
                  Error.ThrowRoleNotFound(rights.Name);
               db.PROC_GrantRoleRightsForObject(versionId, role._ID, (int)rights.Rights);
               break;
            case DepartmentRights:
               // A department is any role-tree entry that is not a Position, matched on _NAME.
               var department = db.WFV_GetRoleTree(2, Result.List).FirstOrDefault(x => x._TYPE != (int)SubjectType.Position && x._NAME == rights.Name);
               if (department == null)
                  Error.ThrowDepNotFound(rights.Name);
               db.PROC_GrantDepRightsForObject(versionId, department._ID, (int)rights.Rights);
               break;
         }
      }

      /// <summary>
      /// A link from the version to a version of the package, with its attributes; the versions are named by their ids in
      /// the package. The database refuses a link type or an attribute it does not have.
      /// </summary>
      private static void ImportLink(DbSession db, int lockId, Dictionary<string, int> versionIds,
         string parentId, string linkName, LinkVersion link)
      {
         // Both the parent and the child must be package ids of versions imported in this run;
         // otherwise ObjNotExists is raised.
         if (parentId == null || link.Id == null || !versionIds.TryGetValue(parentId, out var parent) || !versionIds.TryGetValue(link.Id, out var child))
         {
            Error.ThrowObjNotExists();
            return;
         }
         if (link.MinQuantity > link.MaxQuantity)
            Error.WrongLinkQuantity();
         // Creates the link under the import's lock id, with the quantities, unit and measure
         // taken from the package. Its attribute values are then added by name to the new link id.
         var id = db.PROC_NewLink(parent, null, null, null, child, null, null, null, linkName, link.MinQuantity, link.MaxQuantity, link.MUnit, link.Measure, 0, lockId);
         foreach (var value in link.Attributes ?? [])
            db.PROC_AddLinkAttrValue(id, value.Name, value.Value, value.Content, false, value.MUnit, value.Guid, 0, lockId);
      }

      private static T Read<T>(XmlSerializer serializer, XElement element)
      {
         try
         {
            using var reader = element.CreateReader();
            return (T)serializer.Deserialize(reader);
         }
         catch (InvalidOperationException ex)
         {
            // The inner exception's message is preferred when there is one. The line reported is
            // the element's own, taken from the line info kept at parse time.
            return Error.ThrowErrorLoadXml(ex.InnerException?.Message ?? ex.Message, ((IXmlLineInfo)element).LineNumber, ex.HResult);
         }
      }
   }
}
