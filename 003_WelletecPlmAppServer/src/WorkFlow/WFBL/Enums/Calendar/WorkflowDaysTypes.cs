namespace Welletec.Plm.AppServer.WorkFlow.WFBL.Enums.Calendar
{
    /// <summary>
    /// Implicitly numbered 0 to 3; inserting or reordering a member renumbers every member after
    /// it.
    /// </summary>
    public enum WorkflowDaysTypes
    {
        /// <summary>
        /// Рабочий день
        /// </summary>
        Working,
        /// <summary>
        /// Праздничный день
        /// </summary>
        Holiday,
        /// <summary>
        /// Переопределенный рабочий день
        /// </summary>
        ExWorking,
        /// <summary>
        /// Переопределенный праздничный день
        /// </summary>
        ExHoliday
    }
}
