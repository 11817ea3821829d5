/*
 * Request listing task ids, with integer Direction and Full settings plus a list of attribute
 * names.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    public class GetLinksAllInputDto
    {
        public int[] TaskIdList { get; set; }
        public int Direction { get; set; }
        public int Full { get; set; }
        public string[] AttrList { get; set; }
    }
}
