/*
 * Holds a search pattern, five boolean switches and two optional arrays, and is the base of
 * FindTasksSimpleWithModeInputDto.
 */
namespace Welletec.Plm.AppServer.WebApi.DTO.WorkFlow.Supr
{
    public class FindTasksSimpleInputDto
    {
        public string Pattern { get; set; }
        /// <summary>
        /// The five switches default to false when a caller leaves them out.
        /// </summary>
        public bool Topic { get; set; }
        public bool Description { get; set; }
        public bool WorkerName { get; set; }
        public bool AuthorName { get; set; }
        public bool Attachments { get; set; }
        /// <summary>
        /// Context and AttrList stay null, not empty, when not supplied.
        /// </summary>
        public int[] Context { get; set; }
        public string[] AttrList { get; set; }
    }
}
