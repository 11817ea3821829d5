/*
 * Tags a count as Supr (1) or WorkFlow (2), the same codes as in
 * GetUnreceivedTasksQuantOutputModes.
 */
using System.ComponentModel.DataAnnotations;

namespace Welletec.Plm.AppServer.WebApi.Enums.Navigator
{
    public enum UnreceivedTaskQuantityTypes
    {
        Supr = 1,

        WorkFlow
    }
}
