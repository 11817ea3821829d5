using Welletec.Plm.AppServer.Common;
using Welletec.Plm.AppServer.Contracts.Models;
using Welletec.Plm.Common;

namespace Welletec.Plm.AppServer.Service.Files
{
   /// <summary> A file service's storage (its service and storage guids). </summary>
   public sealed class ServiceStoreKey : DocumentFileStoreKey
   {
      public FileArchiveId Id { get; init; }

      public override string Format() => $"service {Id}";
   }

   /// <summary> A file or secondary view in a file service: the object's guid there. </summary>
   public sealed class ServiceStoreFileKey( ServiceStoreKey key ) : DocumentFileStoreItemKey<ServiceStoreKey>( key )
   {
      public System.Guid Object { get; init; }

      public bool IsFile { get; init; }

      public override string Format( IPdmFile file ) => $"{Store.Format()}, {( IsFile ? "file" : "view" )} {Object}";
   }

   /// <summary> A disk archive: its id and root folder. </summary>
   public sealed class DiskStoreKey : DocumentFileStoreKey
   {
      public int ArchiveId { get; init; }

      public string Root { get; init; }

      public override string Format() => $"archive {ArchiveId} ({Root})";
   }

   /// <summary> A file in a disk archive: its section and subsection folders; a shadowed one is kept negated. </summary>
   public sealed class DiskStoreFileKey( DiskStoreKey key ) : DocumentFileStoreItemKey<DiskStoreKey>( key )
   {
      public int Section { get; init; }

      public int Subsection { get; init; }

      public bool IsShadowed { get; init; }

      public override string Format( IPdmFile file ) => $"{Store.Format()}, {Section}/{Subsection}/{file?.Path}{( IsShadowed ? " (shadowed)" : "" )}";
   }

   /// <summary> The database itself. </summary>
   public sealed class DatabaseStoreKey : DocumentFileStoreKey
   {
      public DbConnectionInfo Description { get; init; }

      public override string Format() => $"database {Description}";
   }

   /// <summary> A content kept in the database under its id. </summary>
   public sealed class DatabaseStoreFileKey( DatabaseStoreKey key ) : DocumentFileStoreItemKey<DatabaseStoreKey>( key )
   {
      public int ContentId { get; init; }

      public override string Format( IPdmFile file ) => $"{Store.Format()}, content {ContentId}";
   }
}
