/*
 * Simple-search input that takes the search mode as an ObjectSearchVariants value and a
 * NeedSearchByKeyAttribute flag, alongside the text and the attribute, context id and type lists.
 */
using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectSearch
{
    public class V3_FindObjectsSimpleInputDto
    {
        public string SearchText { get; set; }

        /// <summary>
        /// Режим поиска
        /// </summary>
        public ObjectSearchVariants SearchVariant { get; set; }

        public bool NeedSearchByKeyAttribute { get; set; }

        public string[] Attributes { get; set; }

        public int[] Context { get; set; }

        public string[] Types { get; set; }
    }
}
