using Welletec.Plm.Common.Mapping;

namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    /// <summary>
    /// One logged work entry on a task. _WORK is a double, so fractional amounts are kept.
    /// _DATEMODIFITY must keep its exact column spelling for the mapping to work. The record has
    /// both an entry date and a modification date.
    /// </summary>
    public class GetTaskWorkListOutputDto
    {
        /// <summary>
        /// _ID
        /// </summary>
        [Column("_ID")]
        public int Id { get; set; }

        /// <summary>
        /// _DATE
        /// </summary>
        [Column("_DATE")]
        public System.DateTime Date { get; set; }

        /// <summary>
        /// _WORK
        /// </summary>
        [Column("_WORK")]
        public double Work { get; set; }

        /// <summary>
        /// _COMMENT
        /// </summary>
        [Column("_COMMENT")]
        public string Comment { get; set; }

        /// <summary>
        /// _USERNAME
        /// </summary>
        [Column("_USERNAME")]
        public string Username { get; set; }

        /// <summary>
        /// _USERFULLNAME
        /// </summary>
        [Column("_USERFULLNAME")]
        public string UserFullname { get; set; }

        /// <summary>
        /// _DATEMODIFITY
        /// </summary>
        [Column("_DATEMODIFITY")]
        public System.DateTime DateModifity { get; set; }
    }
}
