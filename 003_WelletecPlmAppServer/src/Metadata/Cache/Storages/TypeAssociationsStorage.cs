using System.Collections.Generic;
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
   }
}
