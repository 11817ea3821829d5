using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer
{
    /// <summary>
    /// An attribute placed on a card, with the text of its component.
    /// </summary>
    internal class DtoFDVI_GetCardAttributes
    {
        [Column] public int _ID { get; set; }
        [Column] public string _NAME { get; set; }
        [Column] public int _ATTRTYPE { get; set; }
        [ColumnNullable] public string _COMPONENTS { get; set; }
    }

    /// <summary>
    /// The components (layout text) of a card.
    /// </summary>
    internal class DtoFDVI_GetCardComponents
    {
        [ColumnNullable] public string _COMPONENTS { get; set; }
    }
}
