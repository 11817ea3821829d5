/*
 * Codes the kinds of entity used in correspondence, object through message, with explicit values 1
 * to 7, so reordering members changes no number.
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.Enums.Correspondence
{
    public enum LetterEntityTypes
    {
        Object = 1,

        File = 2,

        Task = 3,

        [Display(Name = "Бизнес процесс")]
        BusinessProcess = 4,

        [Display(Name = "Этап")]
        Stage = 5,

        [Display(Name = "План")]
        Plan = 6,

        Message = 7
    }
}
