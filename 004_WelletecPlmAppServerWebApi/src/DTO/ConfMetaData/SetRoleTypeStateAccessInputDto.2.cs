/*
 * Input naming a type, a state and a group, with two access levels and a CanCreate flag.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public class SetRoleTypeStateAccessInputDto
    {
        public string TypeName { get; set; } = null!;
        public string StateName { get; set; } = null!;
        public string GroupName { get; set; } = null!;
        /// <summary>
        /// Both levels are sbyte, so each must fit in -128 to 127.
        /// </summary>
        public sbyte DefLevel { get; set; }
        public sbyte MaxLevel { get; set; }
        public bool CanCreate { get; set; }
    }
}
