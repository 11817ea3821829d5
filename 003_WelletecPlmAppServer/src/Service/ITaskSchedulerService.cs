/*
 * Scheduler contract that takes a cancellable async delegate together with a due time and a
 * period.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Welletec.Plm.AppServer.Service
{
    public interface ITaskSchedulerService
    {
        void ScheduleTask(TaskSchedulerDelegate task, TimeSpan dueTime, TimeSpan period);
    }

    public delegate Task TaskSchedulerDelegate(CancellationToken cancellationToken);
}
