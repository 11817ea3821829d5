/*
 * One row with a name, product and state sources, a class id, a caption and a node, each tied
 * through its Column attribute to an underscore-prefixed column.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.MetaData.GetInfoAboutTypeOutputDtos
{
    public class V3_GetInfoAboutTypeMode9OutputDto
    {
        [Column("_NAME")]
        public string Name { get; set; }

        [Column("_PRODUCTSOURCE")]
        public string ProductSource { get; set; }

        [Column("_STATESOURCE")]
        public string StateSource { get; set; }

        /// <summary>
        /// ClassId is the only int; the rest are strings.
        /// </summary>
        [Column("_CLASS_ID")]
        public int ClassId { get; set; }

        [Column("_CAPTION")]
        public string Caption { get; set; }

        [Column("_NODE")]
        public string Node { get; set; }
    }
}
