using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
   /// <summary> One content of a junk deletion: its type (0 a file, 1 a view) and path on the store as given, the outcome (0 done). </summary>
   internal class DtoDbAdmin_JunkFile
   {
      [Column] public int _CONTENT_TYPE { get; set; }
      [Column] public string _PATH_ON_STORAGE { get; set; }
      [Column] public int _ERROR_CODE { get; set; }
      [Column] public string _ERROR { get; set; }
   }

   /// <summary> One content whose metadata was updated: its id, description and type as given, the outcome (0 done). </summary>
   internal class DtoDbAdmin_UpdatedMetadataFile
   {
      [Column] public int _ID { get; set; }
      [Column] public string _DESCRIPTION { get; set; }
      [Column] public int _CONTENT_TYPE { get; set; }
      [Column] public int _ERROR_CODE { get; set; }
      [Column] public string _ERROR { get; set; }
   }
}
