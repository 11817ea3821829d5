/*
 * Holds just one AttributeAccessLevels value; which attribute, type and state it targets is not
 * carried here.
 */
using System.ComponentModel.DataAnnotations;
using Welletec.Plm.AppServer.WebApi.Enums;

namespace Welletec.Plm.AppServer.WebApi.DTO.ConfMetaData
{
    public sealed class SetRoleTypeStateAttrAccessInputDto
    {
        /// <summary>
        /// Уровень доступа.
        /// </summary>
        public AttributeAccessLevels AccessLevel { get; set; }
    }
}
