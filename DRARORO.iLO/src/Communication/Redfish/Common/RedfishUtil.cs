/*
 * Condenses one or more Redfish responses into a single ReturnStatus for a cmdlet. It collects the
 * first message ID of each response, drops Base success IDs and duplicates, and strips the
 * registry prefix. Each remaining name is then mapped onto RedfishErrorCategory to choose a
 * severity and a category. The connection stored in the cmdlet's parameters supplies the logging
 * target and the IP and host name put into the result. When every response succeeded, the result
 * is null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using DRARORO.Data.iLOConnector.RIS.DataEntity;
using DRARORO.Data.iLOConnector.RIS.JSON;
using DRARORO.Framework.Core;
using DRARORO.Framework.Logging;
using DRARORO.iLO.Common;
using DRARORO.iLO.Response;
using DRARORO.iLO.Response.Redfish;

namespace DRARORO.iLO.Communication.Redfish.Common
{
    internal class RedfishUtil
    {
        /// <summary>
        /// Wraps a single response in a list so both overloads share one code path.
        /// </summary>
        internal static ReturnStatus GetReturnStatus(RISResponse risResponse, CmdletRecord cmdletRecord)
        {
            List<RISResponse> risResponselst = new List<RISResponse>() { risResponse };
            ReturnStatus returnStatus = GetReturnStatus(risResponselst, cmdletRecord);
            return returnStatus;
        }

        internal static ReturnStatus GetReturnStatus(List<RISResponse> risResponselst, CmdletRecord cmdletRecord)
        {
            string cname = MethodBase.GetCurrentMethod().Name;
            StatusCategory status = StatusCategory.General;
            StringBuilder sb = new StringBuilder();
            StatusType st = StatusType.OK;
            // The Connection entry is expected to hold a RedfishConnection; it is dereferenced
            // right away for logging and later for the IP and host name.
            RedfishConnection redfishConnection = cmdletRecord.Parameters[CmdletParameter.TargetSetIdentifier.Connection.ToString()] as RedfishConnection;

            ErrorHandler.LogMessage(redfishConnection.ConnectedVia, cname, "Begin", Logger.Level.INFO, cmdletRecord);

            // Only the first MessageExtendedInfo entry of each response is read. A null MessageId
            // is tested as empty, so it fails the success pattern and is kept; Distinct then
            // leaves one copy of each ID.
            string[] responses =
                risResponselst.Select(x => x.ResponseObject)
                .Where(x => !Regex.IsMatch(x.ReturnStatus.MessageExtendedInfo[0].MessageId ?? string.Empty, @"^Base\.\d+\.\d+\.Success$"))
                .Select(x => x.ReturnStatus.MessageExtendedInfo[0].MessageId)
                .Distinct().ToArray();

            // The unescaped dots match any character, so the pattern removes a prefix like
            // Base.1.4. from each ID: Base.1.4.NoValidSession,Base.1.4.ResetRequired becomes
            // NoValidSession,ResetRequired.
            string msg = Regex.Replace(string.Join(",", responses), @"\w*.\d+.\d+.", string.Empty);
            string[] arr = msg.Split(',');

            ReturnStatus rStatus = null;           

            ErrorHandler.LogMessage(redfishConnection.ConnectedVia, cname, string.Format("Redfish response message: {0}", msg), Logger.Level.INFO, cmdletRecord);

            // No remaining IDs means every response was a success, so rStatus stays null and that
            // null is returned.
            if (responses.Length > 0)
            {               
                sb.Append(msg);
                
                // Severity only rises across the loop, ERROR over WARNING over INFORMATION over
                // OK, so among the three reset names the order of IDs does not change the result.
                // A continue inside the switch moves on to the next ID, just as break would.
                foreach (string s in arr)
                {
                    RedfishErrorCategory rtype;

                    if (Enum.TryParse(s, out rtype))
                    {
                        RedfishErrorCategory cat = rtype;

                        switch (cat)
                        {
                            case RedfishErrorCategory.ResetInProgress:
                                if (st == StatusType.ERROR)
                                    continue;
                                else
                                    st = StatusType.WARNING;
                                break;
                            case RedfishErrorCategory.ResetRequired:
                                if (st == StatusType.WARNING || st == StatusType.ERROR)
                                    continue;
                                else
                                    st = StatusType.INFORMATION;
                                break;
                            // NoValidSession sets Connectivity, but a later ID that reaches the
                            // default case sets General again, so with both present the category
                            // depends on their order.
                            case RedfishErrorCategory.NoValidSession:
                                st = StatusType.ERROR;
                                status = StatusCategory.Connectivity;
                                break;
                            case RedfishErrorCategory.InterfaceDisabledResetRequired:
                                if (st == StatusType.WARNING || st == StatusType.ERROR)
                                    continue;
                                else
                                    st = StatusType.INFORMATION;
                                break;
                            default:
                                status = StatusCategory.General;
                                st = StatusType.ERROR;
                                break;
                        }
                    }
                    else
                    {
                        // A name that Enum.TryParse cannot match (case-sensitive) counts as an
                        // error but leaves the category unchanged; a null MessageId reaches here
                        // as an empty name.
                        st = StatusType.ERROR;                        
                    }
                }

                // The whole stripped message becomes the status text, including names that parsed
                // to a lower severity.
                StatusInfo sInfo = new StatusInfo(status, sb.ToString().Trim(), null);
                rStatus = new ReturnStatus(redfishConnection.IP, redfishConnection.Hostname, sInfo, st);
            }

            ErrorHandler.LogMessage(redfishConnection.ConnectedVia, cname, "End", Logger.Level.INFO, cmdletRecord);
            return rStatus;
        }
    }
}
