/*
 * Holds one AttributeAccessLevels value, the same shape as SetRoleTypeStateAttrAccessInputDto but
 * a distinct sealed class.
 */
using System.ComponentModel.DataAnnotations;
using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public sealed class SetRoleTypeStateLinkAttrAccessInputDto
    {
        /// <summary>
        /// Уровень доступа.
        /// </summary>
        public AttributeAccessLevels AccessLevel { get; set; }
    }
}
