/*
 * Input naming a type's previous and next state, with an integer TransSignRole.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class UpdStateTransitionInputDto
    {
        public string TypeName { get; set; } = null!;
        public string PrevState { get; set; } = null!;
        public string NextState { get; set; } = null!;
        public int TransSignRole { get; set; }
    }
}
