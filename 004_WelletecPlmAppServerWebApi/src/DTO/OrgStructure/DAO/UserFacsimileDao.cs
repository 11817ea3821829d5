using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.OrgStructure.DAO
{
    /// <summary>
    /// Содержит данные о факсимиле на профиле пользователя
    /// </summary>
    public sealed class UserFacsimileDao
    {
        /// <summary>
        /// Raw facsimile bytes, passed on as stored; nothing here checks their format or size.
        /// </summary>
        [Column("_FACSIMILE")]
        public byte[] Facsimile { get; set; }
    }
}
