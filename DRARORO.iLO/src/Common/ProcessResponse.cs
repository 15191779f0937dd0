/*
 * Copies the common result fields (IP, Hostname, Status and an optional StatusInfo) from a cmdlet
 * record onto an output object by setting its public properties through reflection.
 */
using System;
using DRARORO.Framework.Core;

namespace DRARORO.iLO.Common
{
    /// <summary>
    /// Class to process response 
    /// </summary>
    internal class ProcessResponse
    {
        /// <summary>
        /// Add status value to passed object type based on parameter passed.
        /// </summary>
        internal static void PopulateCommonProperty(CmdletRecord cmdletRecord,object objOutput)
        {
            Func<object,string,object,object> UpdateProperty= (obj,propertyName,propertyValue) =>
            {
                var property=obj.GetType().GetProperty(propertyName);
                // The output type must declare a public property for each name passed, IP, Status
                // and Hostname among them. GetProperty returns null for a missing name, and
                // SetValue on null then throws.
                property.SetValue(objOutput,propertyValue,null);
                return obj;
            };
            // Requires the record's Parameters to hold a Connection under the key "Connection".
            // Anything else there makes the as-cast yield null, and reading connection.IP then
            // throws.
            DRARORO.iLO.Response.Connection connection = cmdletRecord.Parameters[CmdletParameter.TargetSetIdentifier.Connection.ToString()] as DRARORO.iLO.Response.Connection;              
            UpdateProperty(objOutput,CommonOutputProperty.IP.ToString(),connection.IP);
            // The stored status text is parsed ignoring case, so "ok" and "OK" map to the same
            // StatusType member. Text that names no member makes Enum.Parse throw
            // ArgumentException.
            UpdateProperty(objOutput,CommonOutputProperty.Status.ToString(),(StatusType)Enum.Parse(typeof(StatusType),cmdletRecord.CustomData[CustomData.Status.ToString()].ToString(),true));
            UpdateProperty(objOutput,CommonOutputProperty.Hostname.ToString(),connection.Hostname);
            // StatusInfo is optional: it is copied only when the key exists and its value is
            // non-null, so otherwise the output object keeps its own value.
            if(cmdletRecord.CustomData.ContainsKey(CustomData.StatusInfo.ToString()) && cmdletRecord.CustomData[CustomData.StatusInfo.ToString()] != null)
            {
                UpdateProperty(objOutput,CustomData.StatusInfo.ToString(),cmdletRecord.CustomData[CustomData.StatusInfo.ToString()]);
            }
        }
    }
}
