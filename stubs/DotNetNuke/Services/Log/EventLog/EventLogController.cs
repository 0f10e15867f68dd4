// Stand-in for the DNN host's event log (DotNetNuke.Services.Log.EventLog): entries go to the
// trace log.
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace DotNetNuke.Services.Log.EventLog
{
    public class LogInfo
    {
        private readonly List<KeyValuePair<string, string>> _properties = new List<KeyValuePair<string, string>>();

        public string LogTypeKey { get; set; }

        public void AddProperty(string PropertyName, string PropertyValue)
        {
            _properties.Add(new KeyValuePair<string, string>(PropertyName, PropertyValue));
        }

        public override string ToString()
        {
            return LogTypeKey + ": " + string.Join("; ", _properties.Select(p => p.Key + "=" + p.Value));
        }
    }

    public class EventLogController
    {
        public void AddLog(LogInfo objLogInfo)
        {
            Trace.TraceInformation(objLogInfo.ToString());
        }
    }

    public class ExceptionLogController : EventLogController
    {
        public enum ExceptionLogType
        {
            GENERAL_EXCEPTION,
            MODULE_LOAD_EXCEPTION,
            PAGE_LOAD_EXCEPTION
        }
    }
}
