/*
 * Picks whether an archived-correspondence listing returns all archived letters (0, the default)
 * or only the deleted ones among them.
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.Enums.Correspondence
{
    public enum GetArchivedCorrespondenceOutputModes
    {
        [Display(Name = "Архивированная корреспонденция")]
        ArchivedLetters,

        [Display(Name = "Архивированная корреспонденция - только удаленная")]
        DeletedArchivedLetters
    }
}
