/*
 * Chooses the folders for a letter search by object; only All adds drafts to incoming, outgoing
 * and archive.
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.Enums.Correspondence
{
    public enum LettersFindByObjectModes
    {
        [Display(Name = "Входящие + исходящие + архив")]
        IncomingOutgoingArchive = 0,

        [Display(Name = "Черновики + входящие + исходящие + архив")]
        All
    }
}
