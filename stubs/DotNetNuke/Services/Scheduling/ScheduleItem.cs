// Stand-in for DotNetNuke.Services.Scheduling.ScheduleItem and ScheduleHistoryItem (the DNN
// host): a task registered with the scheduler, and the record of one run of it.
using System;
using System.Text;

namespace DotNetNuke.Services.Scheduling
{
    public class ScheduleItem
    {
        public ScheduleItem()
        {
            ScheduleID = -1;
            TimeLapseMeasurement = "s";
            RetryTimeLapseMeasurement = "s";
            AttachToEvent = "";
            ObjectDependencies = "";
        }

        public int ScheduleID { get; set; }
        public string TypeFullName { get; set; }
        public bool Enabled { get; set; }
        public int TimeLapse { get; set; }
        public string TimeLapseMeasurement { get; set; }
        public int RetryTimeLapse { get; set; }
        public string RetryTimeLapseMeasurement { get; set; }
        public int RetainHistoryNum { get; set; }
        public string AttachToEvent { get; set; }
        public string ObjectDependencies { get; set; }
    }

    public class ScheduleHistoryItem : ScheduleItem
    {
        private readonly StringBuilder _logNotes = new StringBuilder();

        /// <summary>
        /// Only the ID and type name are copied here; DNN's ScheduleHistoryItem copies the task's
        /// other settings too, which keep their defaults in this stub.
        /// </summary>
        public ScheduleHistoryItem(ScheduleItem item)
        {
            ScheduleID = item.ScheduleID;
            TypeFullName = item.TypeFullName;
            StartDate = DateTime.Now;
        }

        public bool Succeeded { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public string LogNotes { get { return _logNotes.ToString(); } }

        public void AddLogNote(string notes)
        {
            _logNotes.Append(notes).Append("\r\n");
        }
    }
}
