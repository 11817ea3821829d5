/*
 * Lists where archiving a letter applies: both folders, incoming only, or outgoing only, with the
 * same members and values as DeleteLetterModes.
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.Enums.Correspondence
{
    public enum LetterArchiveModes
    {
        [Display(Name = "В обоих папках (входящие и исходящие)")]
        Both,

        [Display(Name = "Только во входящих")]
        IncomingOnly,

        [Display(Name = "Только в исходящих")]
        OutgoingOnly
    }
}
