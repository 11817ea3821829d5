using System.Collections.Generic;

namespace Welletec.Plm.AppServer.Metadata.Cache.Storages
{
   /// <summary>
   /// Subjects (users, positions, departments, roles) by id.
   /// </summary>
   public class SubjectsStorage : MetadataStorage<MetaSubject>
   {
      public SubjectsStorage(IEnumerable<MetaSubject> items)
         : base(items, x => x.Id)
      {
      }
   }
}
