/*
 * Filters letters by deletion state: not deleted (0, the default), deleted only, or all
 * regardless.
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.Enums.Correspondence
{
    public enum RecipientDeletionFilters
    {
        [Display(Name = "Не удаленные письма")]
        NotDeleted,

        [Display(Name = "Только удаленные письма")]
        Deleted,

        All
    }
}
