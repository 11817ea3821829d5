/*
 * What a type link does when a version is created: the three choices of
 * TypesLinkActionsOnCreateCopy with the same values, plus linking to the new version (3).
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.Enums
{
    public enum TypesLinkActionsOnCreateVersion
    {
        [Display(Name = "Не создавать")]
        DoNotCreateLink = 0,

        [Display(Name = "Связывать с существующим объектом")]
        LinkToExistingObject,

        [Display(Name = "Связывать с копией объекта")]
        LinkToCopyOfObject,

        [Display(Name = "Связывать с новой версией объекта")]
        LinkToNewVersionOfObject
    }
}
