/*
 * Input describing a link: name, inverse name, integer Type, icon bytes, alias and description.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class NewLinkExInputDto
    {
        public string Name { get; set; } = null!;
        public int Type { get; set; }
        public string InverseName { get; set; } = null!;
        public byte []Icon { get; set; } = null!;
        /// <summary>
        /// Order is nullable, so an absent value stays null and is told apart from 0.
        /// </summary>
        public int? Order { get; set; }
        public string Alias { get; set; } = null!;
        public string Description { get; set; } = null!;
    }
}
