/*
 * Holds the settings passed to a notification generator: item identifiers, message texts, a mail
 * address, and multi-task values such as route, stage, executors and a decision.
 */
using System.Collections.Generic;

namespace Welletec.Plm.AppServer.Notification;

public class WFNotifyGeneratorSettings
{
    public int Id { get; set; }
    /// <summary>
    /// Has no initializer and stays null until assigned, unlike the string properties, which start
    /// empty.
    /// </summary>
    public int[] Ids { get; set; }
    public string Comment { get; set; } = string.Empty;
    public string Subject { get; set; } = string.Empty;
    public string Usermsg { get; set; } = string.Empty;
    public string Email { get; set; } = string.Empty;
    public bool IsMultiTask { get; set; }
    
    public MultiTaskExecutorsListChanged MultiTaskExecutorsListChanged { get; set; }
    public int RouteId { get; set; }
    public int StageId { get; set; }
    /// <summary>
    /// Has no initializer and stays null until assigned.
    /// </summary>
    public List<ExecutorInfo> ExecutorsOfFrozenTasks { get; set; }
    
    /// <summary>
    /// Both tuple parts are nullable and default to null.
    /// </summary>
    public (int? newId, int? oldId) MultiTaskNewExecutor { get; set; }
    public (int? newId, int? oldId, string newName) MultiTaskOldExecutor { get; set; }
    public int? MultiTaskDecisionUserId { get; set; }
    public int MultiTaskDecision { get; set; }
    public string MultiTaskResolution { get; set; }
}
