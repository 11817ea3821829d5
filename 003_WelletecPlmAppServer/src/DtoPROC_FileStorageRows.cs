using System;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
   /// <summary>
   /// The rows of files (of a document or a secondary view) with where their content is stored (a file service: service,
   /// storage and file guids; a disk archive: its folders; else the database) that Extensions/FileStorageDatasetExtension reads.
   /// </summary>
   internal class DtoPROC_ChangeType
   {
      [Column] public bool _IS_FILE { get; set; }
      [Column] public int _ID_FILE { get; set; }
      [Column] public string _NAME { get; set; }
      [Column] public string _LOCALNAME { get; set; }
      [Column] public long _SIZE { get; set; }
      [ColumnNullable] public Guid? _SERVICEGUID { get; set; }
      [ColumnNullable] public Guid? _STORAGEGUID { get; set; }
      [ColumnNullable] public Guid? _FILEGUID { get; set; }
      [ColumnNullable] public int? _ID_ARCHIVE { get; set; }
      [ColumnNullable] public string _NETDIR { get; set; }
      [ColumnNullable] public int? _FOLDER { get; set; }
      [ColumnNullable] public int? _SUBFOLDER { get; set; }
      [ColumnNullable] public bool? _ISNEG { get; set; }
   }

   /// <summary> The rows of a check-in: those of a partial check-in. </summary>
   internal class DtoPROC_CheckIn : DtoPROC_PartialCheckIn
   {
   }

   internal class DtoPROC_UndoCheckOut
   {
      [Column] public bool _IS_FILE { get; set; }
      [Column] public long _SIZE { get; set; }
      [ColumnNullable] public Guid? _SERVICEGUID { get; set; }
      [ColumnNullable] public Guid? _STORAGEGUID { get; set; }
      [ColumnNullable] public Guid? _CONTENTGUID { get; set; }
   }

   internal class DtoPROC_UnLockObject : DtoPROC_UndoCheckOut
   {
      [Column] public int _FILE_ID { get; set; }
   }

   internal class DtoPROC_GetFile
   {
      [Column] public int _ID { get; set; }
      [ColumnNullable] public Guid? _SERVICEGUID { get; set; }
      [ColumnNullable] public Guid? _STORAGEGUID { get; set; }
      [ColumnNullable] public Guid? _FILEGUID { get; set; }
      [Column] public bool _IS_ON_OLD_ARCHIVE { get; set; }
      [ColumnNullable] public string _NETDIR { get; set; }
      [ColumnNullable] public int? _FOLDER { get; set; }
      [ColumnNullable] public int? _SUBFOLDER { get; set; }
      [ColumnNullable] public bool? _ISNEG { get; set; }
   }
}
