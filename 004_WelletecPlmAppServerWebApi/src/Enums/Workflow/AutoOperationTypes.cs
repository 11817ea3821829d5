/*
 * Auto-operation kinds: a condition (0, the default) or an auto operation able to wait (1).
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.Enums.Workflow
{
    public enum AutoOperationTypes
    {
        Condition = 0,

        [Display(Name = "Автооперация с возможностью ожидания")]
        AutoOperation
    }
}
