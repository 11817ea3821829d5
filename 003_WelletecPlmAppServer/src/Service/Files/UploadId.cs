using System;

namespace Welletec.Plm.AppServer.Service.Files
{
   /// <summary>
   /// The id of one upload; as text it is the Guid the route api/uploads/{uploadId} carries.
   /// </summary>
   public readonly record struct UploadId(Guid Value)
   {
      public override string ToString() => Value.ToString();
   }
}
