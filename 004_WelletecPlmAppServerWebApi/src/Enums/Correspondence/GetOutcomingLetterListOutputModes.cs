/*
 * Picks whether an outgoing-letter listing returns all letters (0, the default) or only deleted
 * ones.
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.Enums.Correspondence
{
    public enum GetOutcomingLetterListOutputModes
    {
        [Display(Name = "Все письма")]
        Letters,

        [Display(Name = "Только удаленные письма")]
        DeletedLetters
    }
}
