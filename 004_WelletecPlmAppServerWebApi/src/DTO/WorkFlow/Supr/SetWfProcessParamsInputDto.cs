/*
 * Carries a task id with StartMode, TbpId, PdmObjectId and StartPoint, the same four values that
 * appear as tagged columns on the task output rows.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    public class SetWfProcessParamsInputDto
    {
        public int TaskId { get; set; }
        public int StartMode { get; set; }
        public int TbpId { get; set; }
        public int PdmObjectId { get; set; }
        public int StartPoint { get; set; }
    }
}
