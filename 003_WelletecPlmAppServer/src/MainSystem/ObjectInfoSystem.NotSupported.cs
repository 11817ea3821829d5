using System.Collections.Generic;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;

namespace Welletec.Plm.AppServer.MainSystem
{
   /// <summary>
   /// The members of IObjectInfoContract that only the pass-through SOAP and REST controllers name: error 9000.
   /// </summary>
   internal partial class ObjectInfoSystem
   {
      public TableResult GetLinkedObjectsForObjectsFast( int[] ids ) => Error.ThrowMethodNotSupported();

      public TableResult GetFilesByNames( string[] arrNameFiles ) => Error.ThrowMethodNotSupported();
   }
}
