/*
 * Contract for scheduling an async task that receives a CancellationToken, with a due time and
 * period.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Welletec.Plm.AppServer.Service
{
    public delegate Task TaskSchedulerDelegate(CancellationToken cancellationToken);

    public interface ITaskSchedulerService
    {
        void ScheduleTask(TaskSchedulerDelegate task, TimeSpan dueTime, TimeSpan period);
    }
}
