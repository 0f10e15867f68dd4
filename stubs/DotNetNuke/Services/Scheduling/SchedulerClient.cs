// Stand-in for DotNetNuke.Services.Scheduling.SchedulerClient (the DNN host): the base of a
// scheduled task; the scheduler makes it with its ScheduleHistoryItem and calls DoWork.
using System;

namespace DotNetNuke.Services.Scheduling
{
    public abstract class SchedulerClient
    {
        public ScheduleHistoryItem ScheduleHistoryItem { get; set; }

        /// <summary>The error the task reported through Errored, if any.</summary>
        public Exception Exception { get; private set; }

        public abstract void DoWork();

        public void Progressing()
        {
        }

        public void Errored(ref Exception objException)
        {
            Exception = objException;
            ScheduleHistoryItem.AddLogNote(objException.GetType().Name + ": " + objException.Message);
        }
    }
}
