/*
 * Search request that holds a context string, a search scheme string and one integer parameter.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ObjectSearch
{
    public class FindObjectsInContext2InputDto
    {
        public string Context { get; set; }

        public string SchemeSearch { get; set; }

        public int Parameter { get; set; }
    }
}
