/*
 * Who gets appointed: nobody (0), the initiator (1), the workers (2), or both (3, which equals 1
 * OR 2).
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.Enums.Workflow
{
    public enum AppointerWorkers
    {
        [Display(Name = "Не назначать")]
        None = 0,

        Initiator,

        Workers,

        [Display(Name = "Инициатор и исполнители")]
        InitiatorAndWorkers
    }
}
