/*
 * Input for a marker: integer Type, DefaultValue, a List with an OnlyListItems flag, Alias and
 * Description; all the strings start null.
 */
using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class NewMarkerInputDto 
    {
        public string Name { get; set; } = null!;
        public int Type { get; set; }
        public string DefaultValue { get; set; } = null!;
        public string List { get; set; } = null!;
        public bool OnlyListItems { get; set; } = false;
        public string Alias { get; set; } = null!;
        public string Description { get; set; } = null!;
    }
}
