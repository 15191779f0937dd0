/*
 * Records one status outcome: a category, a message and an optional affected attribute of any
 * type.
 */
using System;
using DRARORO.iLO.Common;

namespace DRARORO.iLO.Response
{
    public class StatusInfo
    {
        public StatusCategory Category { get; internal set; }
        public string Message { get; internal set; }
        public object AffectedAttribute { get; internal set; }

        public StatusInfo()
        {
        }

        /// <summary>
        /// affectedAttribute defaults to null, so callers may pass only a category and message; the
        /// parameterless constructor leaves all three unset.
        /// </summary>
        public StatusInfo(StatusCategory category, string message, Object affectedAttribute = null)
        {
            this.Category = category;
            this.Message = message;
            this.AffectedAttribute = affectedAttribute;
        }

    }
}
