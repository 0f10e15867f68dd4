/*
 * Holds an order's log for XML serialization: OrderLog keeps the order id, user details, the
 * stored PayPal stream and an array of LogItem entries. Each LogItem writes its text as an element
 * and its status and creation time as XML attributes.
 */
using System;

namespace ZalneLix.ContentBuilder.Utilities
{
    [Serializable]
    public class OrderLog
    {

        public int OrderId { get; set; }
        public LogItem[] Log { get; set; }
        public string UserHostAddress { get; set; }
        public string PayPalStream { get; set; }

        public string UserName { get; set; }
    }

    
    public class LogItem
    {
        public string Log { get; set; }

        [System.Xml.Serialization.XmlAttribute("StatusId")]
        public int StatusId { get; set; }
        [System.Xml.Serialization.XmlAttribute("StatusName")]
        public string StatusName { get; set; }
        [System.Xml.Serialization.XmlAttribute("LogItemDateCreated")]
        public DateTime LogItemDateCreated { get; set; }
    }
}
