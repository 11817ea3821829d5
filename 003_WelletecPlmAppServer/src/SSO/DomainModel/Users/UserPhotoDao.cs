using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.SSO.DomainModel.Users
{
   /// <summary> The user's photo as the org structure's GetUserAvatar returns it. </summary>
   public sealed class UserPhotoDao
   {
      [ColumnNullable("_PHOTO")]
      public byte[] Value { get; set; }
   }
}
