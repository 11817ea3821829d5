using System.Collections.Generic;
using System.Linq;

namespace Welletec.Plm.AppServer.Metadata.Cache.Storages
{
   /// <summary>
   /// Attributes by id.
   /// </summary>
   public class AttributesStorage : MetadataStorage<MetaAttribute>
   {
      public AttributesStorage(IEnumerable<MetaAttribute> items)
         : base(items, x => x.Id)
      {
      }

      /// <summary> The attribute of this name; null when there is none. </summary>
      public MetaAttribute this[string name] => Values.FirstOrDefault(x => x.Name == name);
   }
}
