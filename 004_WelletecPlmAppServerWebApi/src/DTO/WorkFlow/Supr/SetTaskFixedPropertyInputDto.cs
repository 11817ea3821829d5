/*
 * Pairs a task id with an int FixedProperty whose allowed values this type does not restrict.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    public class SetTaskFixedPropertyInputDto
    {
        public int TaskId { get; set; }
        public int FixedProperty { get; set; }
    }
}
