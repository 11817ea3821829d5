/*
 * Chooses which folders a letter search covers. The single-folder members copy their values from
 * LetterFolders, 1 for drafts through 5 for trash, so a cast between the two enums keeps the
 * folder.
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.Enums.Correspondence
{
    public enum FindLettersModes
    {
        [Display(Name = "Черновики")]
        Drafts = LetterFolders.Drafts,

        [Display(Name = "Входящие")]
        Incoming = LetterFolders.Incoming,

        [Display(Name = "Исходящие")]
        Outgoing = LetterFolders.Outgoing,

        [Display(Name = "Архив")]
        Archive = LetterFolders.Archive,

        [Display(Name = "Удаленные (Корзина)")]
        Trash = LetterFolders.Trash,

        /// <summary>
        /// The combined modes follow Trash as 6 and 7, codes LetterFolders lacks; All still leaves
        /// out trash.
        /// </summary>
        [Display(Name = "Черновики + входящие + исходящие")]
        DraftsIncomingOutgoing,

        [Display(Name = "Черновики + входящие + исходящие + архив")]
        All
    }
}
