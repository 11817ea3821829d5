using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.TypicalRoutes
{
    /// <summary>
    /// Only Id has no Column attribute, so it is not tied to a result column the way the other
    /// fields are. ParentGroupId is a plain int, not nullable.
    /// </summary>
    public sealed class GetInfoAboutTBPGroupOutputDto
    {
        /// <summary>
        /// Id группы типовых процессов
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Имя группы типовых процессов
        /// </summary>
        [Column("_GROUPNAME")]
        public string Name { get; set; }

        /// <summary>
        /// Признак, права группы наследуются или нет
        /// </summary>
        [Column("_RIGHTDRV")]
        public bool IsRightsDerived { get; set; }

        /// <summary>
        /// Id родительской группы
        /// </summary>
        [Column("_ID_PARENT")]
        public int ParentGroupId { get; set; }

        /// <summary>
        /// Описание группы
        /// </summary>
        [Column("_DESCRIPTION")]
        public string Description { get; set; }
    }
}
