/*
 * Commands that a notification can offer, numbered 1 to 18 with no zero member, so
 * default(Commands) matches no named command.
 */
namespace Welletec.Plm.AppServer.Notification
{
    /// <summary>
    /// Команды, доступные из оповещения
    /// </summary>
    public enum Commands
    {
        OpenObject = 1,
        OpenObjects = 2,
        OpenTasks = 3,
        OpenBPs = 4,
        WFAccept = 5,
        WFCancel = 6,
        WFRefuse = 7,
        WFPerform = 8,
        WFQuestions = 9,
        WFDeadline = 10,
        WFSetExecutor = 11,
        WFMailTo = 12,
        AppMailTo = 13,
        MailTo = 14,
        CheckOutObject = 15,
        Help = 16,
        WFMailOpen = 17,
        StopSubscription = 18
    }
}
