/*
 * Filter for auto-operation lists; each member copies its value from AutoOperationTypes, so casts
 * between them keep the meaning.
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.Enums.Workflow
{
    public enum GetAutoOperationListModes
    {
        Condition = AutoOperationTypes.Condition,

        [Display(Name = "Автооперация с возможностью ожидания")]
        AutoOperation = AutoOperationTypes.AutoOperation,
    }
}
