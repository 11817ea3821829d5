/*
 * Simple search request with the search text, an integer options value, and filters for
 * attributes, context ids and types.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectSearch
{
    public class FindObjectsSimpleInputDto
    {
        public string SearchText { get; set; }

        public int Options { get; set; }

        public string[] Attributes { get; set; }

        public int[] Context { get; set; }

        public string[] Types { get; set; }
    }
}
