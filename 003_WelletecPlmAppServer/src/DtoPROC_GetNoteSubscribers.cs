using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
   /// <summary>
   /// One subscriber of a note's course.
   /// </summary>
   internal class DtoPROC_GetNoteSubscribers
   {
      [Column]
      public int _ID_USER { get; set; }
   }
}
