/*
 * Row holder for a named image attribute tied to an integer version id; _IMAGE is a byte array
 * that stays null until assigned.
 */
using Welletec.Plm.Common.Mapping;

// ReSharper disable InconsistentNaming
namespace Welletec.Plm.AppServer
{
    internal class DtoDA_GetAttrImageValuesToCompareObjects
    {
        [Column()]
        public int _ID_VERSION { get; set; }

        [Column()]
        public string _NAME { get; set; }

        [Column()]
        public byte[] _IMAGE { get; set; }
    }

}
