using System.Collections.Generic;
using System.Linq;

namespace Welletec.Plm.AppServer.Metadata.Cache.Storages
{
   /// <summary>
   /// Object types by id, the server object-model classes bound to each type (by type name) and the
   /// links of each class (by class id).
   /// </summary>
   public class TypesStorage : MetadataStorage<MetaType>
   {
      private readonly ILookup<string, TypeClass> _typeClasses;
      private readonly ILookup<int, ClassLink> _classLinks;

      public TypesStorage(IEnumerable<MetaType> types, IEnumerable<(string TypeName, TypeClass TypeClass)> typeClasses,
         IEnumerable<(int TypeClassId, ClassLink ClassLink)> classLinks)
         : base(types, x => x.Id)
      {
         _typeClasses = typeClasses.ToLookup(x => x.TypeName, x => x.TypeClass);
         _classLinks = classLinks.ToLookup(x => x.TypeClassId, x => x.ClassLink);
      }

      /// <summary>
      /// The classes bound to the type of that name (exact match); empty when there are none.
      /// </summary>
      public IEnumerable<TypeClass> GetTypeClasses(string typeName) => _typeClasses[typeName];

      public IEnumerable<ClassLink> GetClassLinks(int typeClassId) => _classLinks[typeClassId];
   }
}
