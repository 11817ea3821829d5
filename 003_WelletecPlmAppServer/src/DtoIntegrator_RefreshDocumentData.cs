using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
   /// <summary> A row of IntegratorSystem.RefreshDocumentData: the document refreshed, with its link and a message. </summary>
   internal class DtoIntegrator_RefreshDocumentData
   {
      [Column] public int _MESSAGETYPE { get; set; }
      [Column] public int _ID_VERSION { get; set; }
      [Column] public string _TYPE { get; set; }
      [Column] public string _PRODUCT { get; set; }
      [Column] public string _VERSION { get; set; }
      [Column] public int _ACCESSLEVEL { get; set; }
      [Column] public int _LOCKED { get; set; }
      [Column] public string _MESSAGE { get; set; }
      [Column] public int _ID_LINK { get; set; }
      [Column] public string _STATE { get; set; }
      [Column] public string _ATTRNAME { get; set; }
   }
}
