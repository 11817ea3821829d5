using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
   /// <summary> A content of the database's file store (dt_objects.prGetStoreContents): 0 a version's file, 1 a view. </summary>
   internal class DtoDbAdmin_StoreContent
   {
      [Column] public int _CONTENT_TYPE { get; set; }
      [Column] public int _ID { get; set; }
      [Column] public string _NAME { get; set; }
      [Column] public long _SIZE { get; set; }
      [ColumnNullable] public long? _CRC { get; set; }
      [ColumnNullable] public byte[] _CONTENT { get; set; }
      [Column] public int _IS_JUNK { get; set; }
   }
}
