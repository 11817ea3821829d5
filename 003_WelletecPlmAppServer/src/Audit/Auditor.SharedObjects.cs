/*
 * Opens audit scopes under the data-exchange tag for status updates of shared objects, named
 * either by version family keys or by version ids. Each overload copies its input into a set when
 * it is called, so duplicates collapse and later changes to the source are not seen.
 */
namespace Welletec.Plm.AppServer.Audit
{
   using System.Collections.Generic;
   using System.Linq;
   using Welletec.Plm.AppServer.Audit.Model.Common;
   using Welletec.Plm.AppServer.Audit.Model.SharedObjects;
   using Welletec.Plm.AppServer.Service;
   using Welletec.Plm.DbAccess;

   public static partial class Auditor
   {
      internal static class SharedObjects {
         public static PropertiesUpdatePacket.Scope UpdateStatus(DbSession db, ClientSession session,
            IEnumerable<VersionFamilyKey> objects) {

            // The scope records the session along with the objects it applies to.
            return EventScope.Create<PropertiesUpdatePacket.Scope>(db, DataExchangeTag, scope => {
               scope.Session = session;
               scope.InputObjects = objects.ToHashSet();
            });
         }

         public static PropertiesUpdatePacket.Scope UpdateStatus(DbSession db, ClientSession session,
            IEnumerable<int> versions) {

            return EventScope.Create<PropertiesUpdatePacket.Scope>(db, DataExchangeTag, scope => {
               scope.Session = session;
               scope.InputVersions = versions.ToHashSet();
            });
         }
      }
   }
}
