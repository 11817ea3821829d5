/*
 * Numbers the letter folders from 1, drafts through trash, so 0 is no folder; FindLettersModes
 * copies these values, so renumbering here changes it too.
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.Enums.Correspondence
{
    public enum LetterFolders
    {
        [Display(Name = "Черновики")]
        Drafts = 1,

        [Display(Name = "Входящие")]
        Incoming,

        [Display(Name = "Исходящие")]
        Outgoing,

        [Display(Name = "Архив")]
        Archive,

        [Display(Name = "Удаленные (Корзина)")]
        Trash
    }
}
