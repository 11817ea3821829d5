/*
 * Maps one work file of a project: the file, version and project ids, its current name and path,
 * and a possible new name and path. Flags arrive as ints, and the checksum and timestamps may be
 * null.
 */
using System;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
   /// <summary> A work file of a project (dt_checkout.prGetProjectFiles). </summary>
   internal class DtoFiles_ProjectFile
   {
      [Column] public int _ID { get; set; }
      [Column] public int _ID_VERSION { get; set; }
      [Column] public int _ID_PROJECT { get; set; }
      [Column] public string _NAME { get; set; }
      [Column] public string _PATH { get; set; }
      /// <summary>
      /// Unlike _NAME and _PATH, the new name and path are nullable, so callers must check for null
      /// before using them.
      /// </summary>
      [ColumnNullable] public string _NEW_NAME { get; set; }
      [ColumnNullable] public string _NEW_PATH { get; set; }
      /// <summary>
      /// These flags are ints, not bools, so code must test them against numbers.
      /// </summary>
      [Column] public int _IS_NEW { get; set; }
      [Column] public int _IS_DELETED { get; set; }
      [Column] public int _READONLY { get; set; }
      [Column] public long _SIZE { get; set; }
      [ColumnNullable] public long? _CRC { get; set; }
      [ColumnNullable] public DateTime? _CREATED { get; set; }
      [ColumnNullable] public DateTime? _MODIFIED { get; set; }
      [ColumnNullable] public DateTime? _MODIFIED_UTC { get; set; }
   }
}
