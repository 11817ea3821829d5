/*
 * Holds one lazily built storage for each kind of metadata of a database: users, attributes,
 * states, types with their classes and class links, link types, special-character substitutes,
 * event handlers and type associations. Each property wraps a loader that turns the rows of
 * stored-procedure calls into metadata objects. The storage is built through the session that
 * first asks for it and is then reused. GetActualVersion reads the database's metadata version on
 * every call and does not cache it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welletec.Plm.AppServer.Metadata.Cache.Storages;
using Welletec.Plm.DbAccess;

namespace Welletec.Plm.AppServer.Metadata.Cache
{
   /// <summary>
   /// The metadata of one database: each storage is read from the database on first use.
   /// </summary>
   public class DbMetadataCache : IMetadataCache
   {
      /// <summary> _LINKKIND of a horizontal link type (LinkTypeKinds.Horizontal). </summary>
      private const int HORIZONTAL_LINK_KIND = 1;

      /// <summary>
      /// Only users are loaded, so every subject here has type User. IdSSO stays null when
      /// _SSO_GUID is empty or does not parse as a Guid.
      /// </summary>
      public StorageInitializer<SubjectsStorage> Subjects { get; } = new(db => new SubjectsStorage(
         DbLoodsmanSession.MD_GetUserList(db, Result.List).Select(x => new MetaSubject
         {
            Id = x._ID,
            Type = SubjectType.User,
            Name = x._NAME,
            FullName = x._FULLNAME,
            Path = x._PATH,
            Guid = x._GUID,
            Status = (UserStatus)x._STATUS,
            IdSSO = Guid.TryParse(x._SSO_GUID, out var idSso) ? idSso : null
         })));

      /// <summary>
      /// OnlyListItems is true for any nonzero _ONLYLISTITEMS.
      /// </summary>
      public StorageInitializer<AttributesStorage> Attributes { get; } = new(db => new AttributesStorage(
         DbLoodsmanSession.MD_GetAttributeList(db, Result.List).Select(x => new MetaAttribute
         {
            Id = x._ID,
            Name = x._NAME,
            Type = (AttributeType)x._ATTRTYPE,
            DefaultValue = x._DEFAULT,
            ListValue = x._LIST,
            OnlyListItems = x._ONLYLISTITEMS != 0,
            IsSystem = x._SYSTEM,
            IdMeasure = x._ID_NATURE
         })));

      /// <summary>
      /// The procedure returns a row for each type and state pair, so a state used by several types
      /// appears several times. Grouping by state id leaves one entry per state, named from its
      /// first row, and keeps the storage's id-keyed dictionary from meeting a duplicate key.
      /// </summary>
      public StorageInitializer<StatesStorage> States { get; } = new(db => new StatesStorage(
         DbLoodsmanSession.COMM_GetTypesAndStates(db, Result.List)
            .GroupBy(x => x._ID_STATE)
            .Select(x => new MetaState { StateId = x.Key, Name = x.First()._STATE })));

      public StorageInitializer<TypesStorage> Types { get; } = new(LoadTypes);

      /// <summary>
      /// Several rows can share a link type id. Grouping yields one link type each, with its name,
      /// inverse name and kind taken from the first row. IsHorizontal holds only when _LINKKIND is
      /// 1.
      /// </summary>
      public StorageInitializer<LinksStorage> Links { get; } = new(db => new LinksStorage(
         DbLoodsmanSession.MD_GetAllTypeLinkAttrs(db, Result.List)
            .GroupBy(x => x._LINKTYPE_ID)
            .Select(x => new MetaLinkType
            {
               Id = x.Key,
               Name = x.First()._LINKTYPE_NAME,
               InverseName = x.First()._INVERSENAME,
               IsHorizontal = x.First()._LINKKIND == HORIZONTAL_LINK_KIND
            })));

      public StorageInitializer<SpecCharactersStorage> SpecCharacters { get; } = new(db => new SpecCharactersStorage(
         DbLoodsmanSession.DbAdmin_GetSpecCharSubstitutes(db, Result.List).Select(x => (x._CHAR_CODE, x._SUB_STRING))));

      public StorageInitializer<EventHandlersStorage> EventHandlers { get; } = new(db => new EventHandlersStorage(
         DbLoodsmanSession.CVI_GetEventHandlersList(db, Result.List).Select(x => new EventHandler
         {
            HandlerId = x._ID_EVENT_HANDLER,
            EventName = x._EVENT_NAME,
            EventDesc = x._EVENT_DESC,
            Filename = x._FILENAME,
            Clsid = x._CLSID,
            Modified = x._MODIFIED,
            Timeout = x._TIMEOUT,
            Status = x._STATUS,
            EventOrder = x._EVENT_ORDER
         })));

      /// <summary>
      /// Built by TypeAssociationsLoader, which issues further queries for each type.
      /// </summary>
      public StorageInitializer<TypeAssociationsStorage> TypeAssociations { get; } = new(TypeAssociationsLoader.Load);

      public long GetActualVersion(DbSession db) => DbLoodsmanSession.MD_GetMetadataVersion(db);

      /// <summary>
      /// Builds the types storage from three sources: the types, the type-class bindings keyed by
      /// type name, and the class links keyed by binding id. That binding id is the Id of the
      /// TypeClass the links belong to.
      /// </summary>
      private static TypesStorage LoadTypes(DbSession db)
      {
         // ParentId is 0 for a type with no parent.
         var types = DbLoodsmanSession.CVI_GetTypes(db, Result.List).Select(x => new MetaType
         {
            Id = x._ID,
            Name = x._NAME,
            IsDocument = x._IS_DOCUMENT != 0,
            IsAbstract = x._ABSTRACT != 0,
            ParentId = x._ID_PARENT ?? 0
         });
         var bindings = DbLoodsmanSession.CVI_GetTypesBO(db, Result.List);
         var typeClasses = bindings.Select(x => (x._TYPE, new TypeClass
         {
            Id = x._ID,
            Class = x._CLASS,
            ProductSource = x._ATTR,
            StateSource = x._STATE
         })).ToList();
         var classLinks = new List<(int, ClassLink)>();
         foreach (var binding in bindings)
         {
            // Runs one query per binding, using its type, class node and class. Each link is keyed
            // by binding._ID, so GetClassLinks(typeClass.Id) finds it. BoQuantity holds the
            // binding rule only for quantity links and is null otherwise.
            classLinks.AddRange(DbLoodsmanSession.BO_GetBOLinkBindingRules(db, binding._TYPE, binding._CLASS_NODE, binding._CLASS, Result.List)
               .Select(x => (binding._ID, new ClassLink
               {
                  LinkTypeName = x._LINK_NAME,
                  ChildTypeName = x._CHILD_NAME,
                  LinkBoId = x._LINK_ID,
                  BoCode = x._LINK_CODE,
                  BoQuantity = x._IS_QUANTITY ? x._BINDING_RULE : null
               })));
         }
         return new TypesStorage(types, typeClasses, classLinks);
      }
   }
}
