// Stand-in for DotNetNuke.Services.Scheduling.SchedulingProvider (the DNN host's scheduler):
// the registered tasks, kept in memory for the life of the site; each read gives copies, as the
// host reads them from its database, so a task changes only through UpdateSchedule. A task runs
// only when asked (RunScheduleItemNow, from the host's Scheduler.aspx page): its type,
// "Namespace.Class,Assembly", is made with its ScheduleHistoryItem and DoWork is called.
using System;
using System.Collections.Generic;
using System.Linq;

namespace DotNetNuke.Services.Scheduling
{
    public class SchedulingProvider
    {
        private static readonly SchedulingProvider _instance = new SchedulingProvider();
        private readonly List<ScheduleItem> _items = new List<ScheduleItem>();

        public static SchedulingProvider Instance()
        {
            return _instance;
        }

        public List<ScheduleItem> GetSchedule()
        {
            lock (_items)
                return _items.Select(Copy).ToList();
        }

        /// <summary>The task of this type; the server filter is not used (one server).</summary>
        public ScheduleItem GetSchedule(string TypeFullName, string Server)
        {
            lock (_items)
                return _items.Where(i => i.TypeFullName == TypeFullName).Select(Copy).FirstOrDefault();
        }

        private static ScheduleItem Copy(ScheduleItem item)
        {
            return new ScheduleItem
            {
                ScheduleID = item.ScheduleID,
                TypeFullName = item.TypeFullName,
                Enabled = item.Enabled,
                TimeLapse = item.TimeLapse,
                TimeLapseMeasurement = item.TimeLapseMeasurement,
                RetryTimeLapse = item.RetryTimeLapse,
                RetryTimeLapseMeasurement = item.RetryTimeLapseMeasurement,
                RetainHistoryNum = item.RetainHistoryNum,
                AttachToEvent = item.AttachToEvent,
                ObjectDependencies = item.ObjectDependencies,
            };
        }

        public int AddSchedule(ScheduleItem objScheduleItem)
        {
            lock (_items)
            {
                objScheduleItem.ScheduleID = _items.Count == 0 ? 1 : _items.Max(i => i.ScheduleID) + 1;
                _items.Add(objScheduleItem);
            }
            return objScheduleItem.ScheduleID;
        }

        public void UpdateSchedule(ScheduleItem objScheduleItem)
        {
            lock (_items)
            {
                _items.RemoveAll(i => i.ScheduleID == objScheduleItem.ScheduleID);
                _items.Add(objScheduleItem);
            }
        }

        public void DeleteSchedule(ScheduleItem objScheduleItem)
        {
            lock (_items)
                _items.RemoveAll(i => i.ScheduleID == objScheduleItem.ScheduleID);
        }

        /// <summary>Runs the task once, now, and gives back the record of the run.</summary>
        public ScheduleHistoryItem RunScheduleItemNow(ScheduleItem objScheduleItem)
        {
            var history = new ScheduleHistoryItem(objScheduleItem);
            try
            {
                Type type = Type.GetType(objScheduleItem.TypeFullName, true);
                var client = (SchedulerClient)Activator.CreateInstance(type, history);
                client.DoWork();
            }
            catch (Exception ex)
            {
                history.Succeeded = false;
                history.AddLogNote(ex.GetType().Name + ": " + ex.Message);
            }
            history.EndDate = DateTime.Now;
            return history;
        }
    }
}
