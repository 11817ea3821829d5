/*
 * One structure row: its id and name plus the id and name of its default state.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.Effectivity
{
    using Welletec.Plm.Common.Mapping;

    public class GetStructuresOutputDto
    {
        [Column("_ID")]
        public int Id { get; set; }

        [Column("_NAME")]
        public string Name { get; set; }

        [Column("_ID_DEFAULT_STATE")]
        public int IdDefaultState { get; set; }

        [Column("_DEFAULT_STATE")]
        public string DefaultState { get; set; }
    }
}
