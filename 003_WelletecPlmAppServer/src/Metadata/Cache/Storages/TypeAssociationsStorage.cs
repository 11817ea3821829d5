using System.Collections.Generic;
using System.Linq;
using Welletec.Plm.AppServer.Polynom.Integration.Models;

namespace Welletec.Plm.AppServer.Metadata.Cache.Storages
{
   /// <summary>
   /// The associations of types with the external catalogue, by type id.
   /// </summary>
   public class TypeAssociationsStorage : MetadataStorage<TypeAssociation>
   {
      public TypeAssociationsStorage(IEnumerable<TypeAssociation> items)
         : base(items, x => x.Id)
      {
      }

      public IEnumerable<TypeAssociation> GetTypeAssociations() => Values;

      /// <summary> The association of the type of this name; null when the type is not related to the catalogue. </summary>
      public TypeAssociation GetTypeAssociation(string typeName) => Values.FirstOrDefault(x => x.Name == typeName);

      public bool IsTypeIntegrated(string typeName) => GetTypeAssociation(typeName)?.IsIntegrated == true;
   }
}
