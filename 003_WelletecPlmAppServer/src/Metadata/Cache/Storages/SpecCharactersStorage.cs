using System.Collections.Generic;

namespace Welletec.Plm.AppServer.Metadata.Cache.Storages
{
   /// <summary>
   /// The substitutes of special characters: the string that stands for each character code.
   /// </summary>
   public class SpecCharactersStorage : MetadataStorage<(int CharCode, string Substitute)>
   {
      public SpecCharactersStorage(IEnumerable<(int CharCode, string Substitute)> items)
         : base(items, x => x.CharCode)
      {
      }
   }
}
