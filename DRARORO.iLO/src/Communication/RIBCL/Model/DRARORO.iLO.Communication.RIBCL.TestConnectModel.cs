/*
 * Tests whether an iLO can be reached and logged into by posting a RIBCL command to its /ribcl
 * URL, and reports the outcome as a ConnectionStatus. Unlike SetModel, BuildCommand and
 * SendCommand do not throw: they append the failure text to the shared m_StatusMessage and return
 * null, and each later step skips its network work once that buffer is non-empty. ProcessResponse
 * then reports an error status carrying the collected text, a not-connected status when the reply
 * mentions a failed login, or a connected status otherwise. The calls must run in the order
 * BuildCommand, SendCommand, ProcessResponse on one instance.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Net;
using System.Reflection;
using System.Management.Automation;
using DRARORO.Framework.Communication;
using DRARORO.Framework.Core;
using DRARORO.Framework.Logging;
using DRARORO.iLO.Common;


namespace DRARORO.iLO.Communication.RIBCL.Model
{
  /// <summary>
  ///  Creates the proxy for  Test Connection command execution on iLO.
  /// </summary>
  internal class TestConnectModel : RIBCLCommunication, ICommunicationModel
  {
    #region ctor

    internal TestConnectModel(CmdletRecord cmdletRecord)
      : base(cmdletRecord)
    {
      // base class will be initialized the field's values in the given instance.
    }

    #endregion

    #region ValidateRecord

    /// <summary>
    /// Validates the record.
    /// </summary>
    /// <param name="cmdletRecord">The record.</param>
    /// <returns></returns>
    public Tuple<bool, object> ValidateRecord(CmdletRecord cmdletRecord)
    {
      // No validation is done here, so the connection test always goes on to BuildCommand.
      return new Tuple<bool, object>(true, null);
    }

    #endregion

    #region BuildCommand

    public object BuildCommand(CmdletRecord cmdletRecord)
    {
      string methodName = MethodBase.GetCurrentMethod().Name;
      ErrorHandler.LogMessage(RibclConnection.ConnectedVia, methodName, "Begin", Logger.Level.INFO, m_CmdletRecord, false,"");
      HttpWebRequest webRequest = null;
      try
      {
        // The connection under test is taken from the Connection parameter of the given record and
        // replaces RibclConnection, so the URL and all later log lines refer to that target.
        RibclConnection = cmdletRecord.Parameters[Common.CmdletParameter.TargetSetIdentifier.Connection.ToString()] as DRARORO.iLO.Response.RIBCL.RIBCLConnection;
        ErrorHandler.LogMessage(RibclConnection.ConnectedVia, methodName, "Executing ribcl command to test the connection.", Logger.Level.INFO, m_CmdletRecord, true,"");
        string HttpRequestXml = this.GetRIBCLCommand();
        string requestUrl = Common.Utility.FormatURL(RibclConnection.IP, RibclConnection.Hostname, "https://{0}/ribcl", this.RibclConnection.DisableCertificateAuthentication);
        webRequest = CreateWebRequest(HttpRequestXml, requestUrl, null);
      }
      catch (Exception Ex)
      {
        // On failure the request stays null and the error is recorded instead of thrown; a message
        // that contains the invalid-certificate text is replaced by the certificate-check message,
        // and any other message is kept as it is.
        string exceptionDetails = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}",
                      Environment.NewLine, Ex.Message, Ex.InnerException, Ex.StackTrace);
        ErrorHandler.LogMessage(RibclConnection.ConnectedVia, methodName, string.Empty, Logger.Level.INFO, m_CmdletRecord, false, exceptionDetails);

        ////If InvalidResult IP/Host passed to iLO, "The URI prefix is not recognized" exception will happen , Its logging only for  understanding exception occur place
        //// Concern:"If an invalid IP/Host name validation fails, server' s raw response is lost here"

        if (Ex.Message.ToString().Contains(Common.ResourceStringHandler.GetString("MSG_INVALID_SERVER_CERTIFICATE")))
          m_StatusMessage.Append(Common.ResourceStringHandler.GetString("MSG_SERVER_CERTIFICATE_CHECK"));
        else
          m_StatusMessage.Append(Ex.Message.ToString());
      }

      ErrorHandler.LogMessage(RibclConnection.ConnectedVia, methodName, "End", Logger.Level.INFO, m_CmdletRecord, false,"");
      // Null is returned when building failed, and SendCommand then skips sending because the
      // failure text is already in m_StatusMessage.
      return webRequest;
    }

    #endregion

    #region SendCommand

    public object SendCommand(object command)
    {
      string methodName = MethodBase.GetCurrentMethod().Name;
      ErrorHandler.LogMessage(RibclConnection.ConnectedVia, methodName, "Begin", Logger.Level.INFO, m_CmdletRecord,false, "");

      try
      {
        // Positive Scenario:When iLo Server is accessible and credentials are valid it will be returns valid response.
        // If invalid credentials are supplied to iLOserver, It throws an exception InvalidResponse(The remote server returned an error: (401) Unauthorized..)
        // (This is really a negative scenario wrt TestConnection cmdlet, because TestConnection has to return false.)
        if (m_StatusMessage.Length == 0)
        {
          // Reached only while BuildCommand has recorded no failure.
          HttpWebRequest webRequest = command as HttpWebRequest;
          ErrorHandler.LogMessage(RibclConnection.ConnectedVia, methodName, "Getting web response.", Logger.Level.INFO, m_CmdletRecord, true, "");
          HttpWebResponse webResponse = (HttpWebResponse)webRequest.GetResponse();
          return webResponse;
        }
      }
      catch (Exception Ex)
      {
        string exceptionDetails = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}",
                      Environment.NewLine, Ex.Message, Ex.InnerException, Ex.StackTrace);
        ErrorHandler.LogMessage(RibclConnection.ConnectedVia, methodName, string.Empty, Logger.Level.INFO, m_CmdletRecord, false, exceptionDetails);
        // The error is stored rather than rethrown, so ProcessResponse can still return a
        // ConnectionStatus with IsConnected false and this text as its message.
        m_StatusMessage.Append(Ex.Message.ToString());
      }
      ErrorHandler.LogMessage(RibclConnection.ConnectedVia, methodName, "End", Logger.Level.INFO, m_CmdletRecord, false,"");
      // Null is also returned when sending was skipped because of an earlier failure.
      return null;
    }

    #endregion

    #region ProcessResponse

    public object ProcessResponse(object response)
    {


      #region Log

      string methodName = MethodBase.GetCurrentMethod().Name;
      ErrorHandler.LogMessage(RibclConnection.ConnectedVia, methodName, "Begin", Logger.Level.INFO, m_CmdletRecord,false, "");

      #endregion
      try
      {

        // The status and the info object are filled in one of three ways below and joined just
        // before returning.
        DRARORO.iLO.Response.ConnectionStatus objConnectionStatus = new Response.ConnectionStatus(RibclConnection.IP, RibclConnection.Hostname);

        DRARORO.iLO.Response.StatusInfo status = new Response.StatusInfo();

        ErrorHandler.LogMessage(RibclConnection.ConnectedVia, methodName, "Processing response.", Logger.Level.INFO, m_CmdletRecord, true, "");

        if(m_StatusMessage.Length == 0)
        {
          using (HttpWebResponse httpResponse = response as HttpWebResponse)
          {
            using (System.IO.Stream responseStream = httpResponse.GetResponseStream())
            {
              string strResponse = new StreamReader(responseStream).ReadToEnd();
              // A reply that contains "login failed" in any letter case gives IsConnected false
              // while Status stays OK; any other reply from the iLO counts as connected.
              if (strResponse.ToLower().Contains("login failed"))
              {
                objConnectionStatus.IsConnected = false;
                objConnectionStatus.Status = Common.StatusType.OK;
                status.Category = Common.StatusCategory.Connectivity;
                status.Message = Common.ResourceStringHandler.GetString("MSG_INVALID_USERNAME_PASSWORD");
              }
              else
              {
                objConnectionStatus.Status = Common.StatusType.OK;
                objConnectionStatus.IsConnected = true;
                status.Message = Common.ConnectionStatus.Connected.ToString();
                status.Category = Common.StatusCategory.Connectivity;
              }
            }
          }
        }
        else
        {
          // Any failure recorded earlier gives IsConnected false, Status ERROR and the whole
          // recorded text as the message; for example, a 401 reply to SendCommand arrives here
          // with the WebException text.
          objConnectionStatus.IsConnected = false;
          objConnectionStatus.Status = Common.StatusType.ERROR;
          status.Category = Common.StatusCategory.Connectivity;
          status.Message = m_StatusMessage.ToString();
        }

        ErrorHandler.LogMessage(RibclConnection.ConnectedVia, methodName, string.Format("Connection status is {0}.", objConnectionStatus.IsConnected), Logger.Level.INFO, m_CmdletRecord, true, "");
        ErrorHandler.LogMessage(RibclConnection.ConnectedVia, methodName, "End", Logger.Level.INFO, m_CmdletRecord, false,"");
        
        objConnectionStatus.StatusInfo = status;

        return objConnectionStatus;
      }
      catch (Exception Ex)
      {
        // Only failures inside this method are rethrown, wrapped by ErrorHandler with the
        // connection name.
        string exceptionDetails = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}",
            Environment.NewLine, Ex.Message, Ex.InnerException, Ex.StackTrace);
        ErrorHandler.LogMessage(RibclConnection.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, m_CmdletRecord, false, exceptionDetails);
        throw ErrorHandler.GetException(RibclConnection.ConnectedVia, Ex.Message);
      }
    }

    #endregion     
  }
}
