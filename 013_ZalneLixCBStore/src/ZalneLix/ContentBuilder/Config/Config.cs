/*
 * Serializable data holders for email notification recipients and per-portal store defaults; they
 * hold values only, with no logic or required call order.
 */
using System;
using System.Collections.Generic;
using System.Web;
using DotNetNuke.Security; 

namespace ZalneLix.ContentBuilder.Config
{
    [Serializable]
    public class NotifyEmail {
        public string Email { get; set; }
    }

    [Serializable]
    public class EmailNotifications {
        public bool Enabled { get; set; }
        /// <summary>
        /// No initializer, so this stays null until a caller assigns a list.
        /// </summary>
        public List<NotifyEmail> Emails { get; set; }
     }

    [Serializable]
    public class PortalStoreConfig
    {
        public int PortalId { get; set; }
        public int DefaultStoreRoleId { get; set; }
    }
}
