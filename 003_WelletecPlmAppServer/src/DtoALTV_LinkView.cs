/*
 * Maps one row of a link's secondary view through its Column attributes; id, link, name and size
 * must be present, while the checksum and all three timestamps may come back null.
 */
using System;
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
   /// <summary> The secondary view of a link (dt_altviews.prGetLinkView). </summary>
   internal class DtoALTV_LinkView
   {
      [Column] public int _ID { get; set; }
      [Column] public int _ID_LINK { get; set; }
      [Column] public string _NAME { get; set; }
      [Column] public long _SIZE { get; set; }
      [ColumnNullable] public long? _CRC { get; set; }
      [ColumnNullable] public DateTime? _CREATED { get; set; }
      [ColumnNullable] public DateTime? _MODIFIED { get; set; }
      /// <summary>
      /// _MODIFIED_UTC is mapped as its own column next to _MODIFIED, and no conversion between the
      /// two happens here.
      /// </summary>
      [ColumnNullable] public DateTime? _MODIFIED_UTC { get; set; }
   }
}
