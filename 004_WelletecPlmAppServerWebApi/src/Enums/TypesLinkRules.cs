/*
 * Cardinality of a link between types: many-to-many (0, the default), one-to-one (1), one-to-many
 * (2), many-to-one (3).
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.Enums
{
    public enum TypesLinkRules
    {
        [Display(Name = "Многие ко многим")]
        ManyToMany = 0,

        [Display(Name = "Один к одному")]
        OneToOne,

        [Display(Name = "Один ко многим")]
        OneToMany,

        [Display(Name = "Многие к одному")]
        ManyToOne
    }
}
