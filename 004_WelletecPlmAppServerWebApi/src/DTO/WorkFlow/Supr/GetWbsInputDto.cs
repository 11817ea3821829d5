/*
 * Takes one TaskId plus int Direction and Full values, and a string array AttrList that is null
 * unless supplied.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    public class GetWbsInputDto
    {
        public int TaskId { get; set; }

        public int Direction { get; set; }

        public int Full { get; set; }

        public string[] AttrList { get; set; }
    }
}
