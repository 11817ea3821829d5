using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
   /// <summary> A work file that a project's submit, cancel or reset went over. </summary>
   internal class DtoFiles_ChangedFile
   {
      [Column] public int _ID { get; set; }
      [Column] public int _ID_VERSION { get; set; }
      [Column] public string _NAME { get; set; }
      [Column] public string _PATH { get; set; }
   }
}
