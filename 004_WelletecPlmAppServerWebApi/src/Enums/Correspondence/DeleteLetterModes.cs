/*
 * Lists where a letter deletion applies: both incoming and outgoing folders (0, the default),
 * incoming only, or outgoing only.
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.Enums.Correspondence
{
    public enum DeleteLetterModes
    {
        [Display(Name = "В обоих папках (входящие и исходящие)")]
        Both,

        [Display(Name = "Только во входящих")]
        IncomingOnly,

        [Display(Name = "Только в исходящих")]
        OutgoingOnly
    }
}
