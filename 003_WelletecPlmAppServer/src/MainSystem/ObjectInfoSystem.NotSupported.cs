using System.Collections.Generic;
using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts;

namespace Welletec.Plm.AppServer.MainSystem
{
   /// <summary>
   /// The members of IObjectInfoContract whose data the database does not keep (BO objects, ABS entries) or that only the
   /// pass-through SOAP and REST controllers name: error 9000.
   /// </summary>
   internal partial class ObjectInfoSystem
   {
      public TableResult GetInfoAboutVersionsBO( string ids ) => Error.ThrowMethodNotSupported();

      public TableResult GetLinkedObjectsForObjectsFast( int[] ids ) => Error.ThrowMethodNotSupported();

      public TableResult GetFilesByNames( string[] arrNameFiles ) => Error.ThrowMethodNotSupported();

      public TableResult GetAbsEntriesBorrows( int[] absEntryIds ) => Error.ThrowMethodNotSupported();

      public string GetAbsEntryPlacement( int[] linkEntryIds ) => Error.ThrowMethodNotSupported();

      public TableResult GetLinkEntriesAttributes( int[] linkEntryIds ) => Error.ThrowMethodNotSupported();

      public TableResult GetLinksEntries( int[] linkIds ) => Error.ThrowMethodNotSupported();

      public Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo.GetClassificationPropertiesOutputDto GetClassificationProperties_WebApi( string location ) => Error.ThrowMethodNotSupported();

      public IEnumerable<Welletec.Plm.AppServer.WebApi.DTO.ObjectInfo.GetAllPolynomPropertiesOutputDto> GetAllPolynomProperties_WebApi(  ) => Error.ThrowMethodNotSupported();
   }
}
