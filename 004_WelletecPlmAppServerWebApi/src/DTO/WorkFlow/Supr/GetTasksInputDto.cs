/*
 * Carries an int array TaskIdList and a string array AttrList, and both stay null unless set.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    public class GetTasksInputDto
    {
        public int[] TaskIdList { get; set; }

        public string[] AttrList { get; set; }
    }
}
