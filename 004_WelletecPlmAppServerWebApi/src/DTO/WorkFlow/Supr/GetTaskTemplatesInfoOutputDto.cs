/*
 * Holds three values, each tagged with its column name: a long Size, a DateTime DateModifity and
 * an int Access. Value-type properties default to 0 or DateTime.MinValue when not set.
 */
using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    public class GetTaskTemplatesInfoOutputDto
    {
        /// <summary>
        /// _SIZE
        /// </summary>
        [Column("_SIZE")]
        public long Size { get; set; }

        /// <summary>
        /// _DATEMODIFITY
        /// </summary>
        [Column("_DATEMODIFITY")]
        public System.DateTime DateModifity { get; set; }

        /// <summary>
        /// _ACCESS
        /// </summary>
        [Column("_ACCESS")]
        public int Access { get; set; }
    }
}
