/*
 * Sets the archived flag together with a LetterArchiveModes value chosen by the caller.
 */
using Welletec.Plm.AppServer.WebApi.Enums.Correspondence;

namespace Welletec.Plm.AppServer.WebApi.DTO.Correspondence
{
    public class SetLetterArchivedInputDto
    {
        public bool IsArchived { get; set; }
        public LetterArchiveModes LetterArchiveMode { get; set; }
    }
}
