/*
 * Groups the small row types read for a preview, each matched to one result set by its Column
 * attributes.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
   /// <summary> The rows BoReference/PreviewBoObjectProvider reads of the database (DbLoodsmanSession.BoPreview.cs). </summary>
   internal class DtoPROC_GetProductVersions
   {
      [Column] public int _ID_VERSION { get; set; }
      [Column] public string _PRODUCT { get; set; }
      [Column] public string _VERSION { get; set; }
   }

   internal class DtoPROC_GetInfoAboutVersion_3
   {
      [Column] public string _NAME { get; set; }
      [Column] public int _ATTRTYPE { get; set; }
      /// <summary>
      /// Value and unit may be null, while name and attribute type must be present.
      /// </summary>
      [ColumnNullable] public string _VALUE { get; set; }
      [ColumnNullable] public string _ID_UNIT { get; set; }
   }

   /// <summary>
   /// Link attributes reuse the version-attribute columns unchanged, so a column added to the base
   /// class applies to both.
   /// </summary>
   internal class DtoPROC_GetLinkAttributes2 : DtoPROC_GetInfoAboutVersion_3
   {
   }

   internal class DtoPROC_GetImageValue
   {
      /// <summary>
      /// The image arrives as raw bytes and may be null.
      /// </summary>
      [ColumnNullable] public byte[] _IMAGE { get; set; }
   }
}
