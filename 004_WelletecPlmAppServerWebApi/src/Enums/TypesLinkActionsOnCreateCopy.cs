/*
 * What a type link does when an object is copied: no link (0, the default), link to the existing
 * object, or link to the copy.
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.Enums
{
    public enum TypesLinkActionsOnCreateCopy
    {
        [Display(Name = "Не копировать")]
        DoNotCreateLink = 0,

        [Display(Name = "Связывать с существующим объектом")]
        LinkToExistingObject,

        [Display(Name = "Связывать с копией объекта")]
        LinkToCopyOfObject
    }
}
