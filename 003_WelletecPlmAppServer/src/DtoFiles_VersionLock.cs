using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
   /// <summary> A version and the project that holds it, with the project's user (dt_checkout.prGetVersionLock). </summary>
   internal class DtoFiles_VersionLock
   {
      [Column] public string _TYPE { get; set; }
      [Column] public string _PRODUCT { get; set; }
      [Column] public string _VERSION { get; set; }
      [ColumnNullable] public int? _ID_LOCK { get; set; }
      [Column] public string _USERNAME { get; set; }
   }
}
