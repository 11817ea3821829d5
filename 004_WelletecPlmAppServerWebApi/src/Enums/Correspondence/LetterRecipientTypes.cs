/*
 * Marks a recipient as primary (1) or copy (2); 0 has no member.
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.Enums.Correspondence
{
    public enum LetterRecipientTypes
    {
        Primary = 1,

        [Display(Name = "Копия")]
        Copy
    }
}
