using System.Collections.Generic;
using System.Data;
using Welletec.Plm.DbAccess;

namespace Welletec.Plm.AppServer.MainSystem
{
   /// <summary>
   /// The object information of the main system: the helpers other systems call to hand a list of ids to
   /// the procedures that follow.
   /// </summary>
   internal partial class ObjectInfoSystem
   {
      /// <summary> What the loaded ids name. </summary>
      internal enum LoadIdsMode
      {
         /// <summary> Object versions. </summary>
         Objects = 1,

         /// <summary> Links. </summary>
         Links = 2,
      }

      /// <summary>
      /// Loads the ids into the session's id table (#ids), which the object procedures called next read.
      /// </summary>
      internal static void LoadIds(DbSession db, IEnumerable<int> ids, LoadIdsMode mode)
      {
         DbLoodsmanSession.PROC_ReCreateTableIds(db);
         db.LoadTable(ids, "#ids", "tmpids", m => m.Map("id", x => x, DbType.Int32, allowNulls: false));
      }
   }
}
