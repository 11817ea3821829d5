/*
 * Holds one value, Content, as a raw byte array tagged with the _CONTENT column name.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    public class GetTaskTemplatesContentOutputDto
    {
        /// <summary>
        /// _CONTENT
        /// </summary>
        [Column("_CONTENT")]
        public byte[] Content { get; set; }
    }
}
