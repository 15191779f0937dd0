/*
 * Holds the alert mail settings from a RIBCL response; the SMTP port is a plain Int32 that reads 0
 * when unset, while the other values stay strings.
 */
using System;

namespace DRARORO.iLO.Response.RIBCL.iLO4
{
    public class AlertMailSettingInfo : ReturnStatus
    {
        public string AlertMailEmail { get; internal set; }

        public string AlertMailEnabled { get; internal set; }

        public string AlertMailSenderDomain { get; internal set; }

        public Int32 AlertMailSMTPPort { get; internal set; }

        public string AlertMailSMTPServer { get; internal set; }

        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }
}
