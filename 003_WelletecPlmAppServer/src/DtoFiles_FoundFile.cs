using System;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
   /// <summary> A version's file as a project sees it: the version's file, the project's work copy (dt_checkout.prFindFile). </summary>
   internal class DtoFiles_FoundFile
   {
      [ColumnNullable] public int? _ID_FILE { get; set; }
      [ColumnNullable] public int? _ID_WORK { get; set; }
      [Column] public string _NAME { get; set; }
      [Column] public string _PATH { get; set; }
      [Column] public int _IS_NEW { get; set; }
      [Column] public long _SIZE { get; set; }
      [ColumnNullable] public long? _CRC { get; set; }
      [ColumnNullable] public DateTime? _CREATED { get; set; }
      [ColumnNullable] public DateTime? _MODIFIED { get; set; }
      [ColumnNullable] public DateTime? _MODIFIED_UTC { get; set; }
   }
}
