/*
 * Runs a RIBCL set operation against an iLO as a four-step pipeline: ValidateRecord checks the
 * supplied parameters and feature support, BuildCommand turns the record into RIBCL XML and an
 * HTTPS POST to the target's /ribcl URL, SendCommand fetches the reply, and ProcessResponse turns
 * it into the cmdlet result. The steps share instance state from the RIBCLCommunication base,
 * chiefly m_CmdletRecord, RibclConnection, OutputType and m_RawRequest, so they must run in that
 * order on one instance. In RawRequest mode no request is created or sent, and the masked request
 * text stored by BuildCommand becomes the output. Each step logs Begin and End and, on any
 * exception, logs its details and throws an ErrorHandler exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Net;
using System.Management.Automation;
using System.Reflection;
using System.Text.RegularExpressions;

using DRARORO.Framework.Communication;
using DRARORO.Framework.Core;
using DRARORO.Framework.Logging;
using DRARORO.iLO.Common;

namespace DRARORO.iLO.Communication.RIBCL.Model
{
  /// <summary>
  ///   Creates the proxy for RIBCL set command execution on iLO.
  /// </summary>
  internal class SetModel : RIBCLCommunication, ICommunicationModel
  {
    /// <summary>
    /// Initializes this instance.
    /// </summary>
    /// <param name="cmdletRecord">The cmdletRecord.</param>
    internal SetModel(CmdletRecord cmdletRecord)
      : base(cmdletRecord)
    {
      // base class will be initialized the field's values in the given instance.
    }

    /// <summary>
    /// Validates the record.
    /// </summary>
    /// <param name="cmdletRecord">The cmdlet record.</param>
    /// <returns></returns>
    public Tuple<bool, object> ValidateRecord(CmdletRecord cmdletRecord)
    {
      string methodName = MethodBase.GetCurrentMethod().Name;

      try
      {
        ErrorHandler.LogMessage(RibclConnection.ConnectedVia, methodName, "Begin", Logger.Level.INFO, m_CmdletRecord,false ,"");

        #region Validate command parameters - Single Feature Cmdlet Usage

        // With expanded changes, some cmdlet will not have any parameter at name object, The presence of name at parameter is to avoid curated set implementation errors.
        List<DRARORO.Framework.Core.ParameterMetadata> recordParameters = m_CmdletRecord.CmdletMetadataInformation.ParameterInfo;
        // Both counts leave out the names in m_CmdletCommonParameter: the first counts the
        // parameters the cmdlet declares, the second counts those actually supplied in the record.
        int currentParameterCount = recordParameters.Where(x => !m_CmdletCommonParameter.Contains(x.Name)).Count();
        int notNullParameterCount = m_CmdletRecord.Parameters.Where(x => !m_CmdletCommonParameter.Contains(x.Key)).Count();

        // A cmdlet that declares at least one parameter of its own but was called with none is
        // rejected unless its short name is in m_NoParameterCmdlet; for example, declared A and B
        // with only common parameters supplied gives counts 2 and 0 and throws, and the catch
        // below rewraps that exception with the connection name.
        if (currentParameterCount != 0)
          if (notNullParameterCount == 0)
            if (!m_NoParameterCmdlet.Contains(m_CmdletShortName))
              throw ErrorHandler.GetException(ResourceStringHandler.GetString("MSG_ERROR_WRONG_USE_CMDLET"));

        #endregion

        #region Cmdlets and firmware support validation

        // The three checks run in order and each one runs only while the previous one returned
        // true, so the returned tuple is either the first failing result or the last check's
        // result when all pass.
        Tuple<bool, object> result = ValidateFeatureSupportability();
        if (true == result.Item1)
          result = CheckParameterValueForQuotes();

        if (true == result.Item1)
          result = ValidateParameterGroup();

        ErrorHandler.LogMessage(RibclConnection.ConnectedVia, methodName, "End", Logger.Level.INFO, m_CmdletRecord,false ,"");

        return new Tuple<bool, object>(result.Item1, result.Item2);

        #endregion
      }
      catch (Exception Ex)
      {
        // Logs the message, inner exception and stack trace at ERROR level, then throws a new
        // exception that ErrorHandler builds from the connection name and the message only.
        string s = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}",
            Environment.NewLine, Ex.Message, Ex.InnerException, Ex.StackTrace);
        ErrorHandler.LogMessage(RibclConnection.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, m_CmdletRecord,false ,s);
        throw ErrorHandler.GetException(RibclConnection.ConnectedVia, Ex.Message);
      }
    }

    /// <summary>
    /// Builds the command.
    /// </summary>
    /// <param name="cmdletRecord">The cmdlet record.</param>
    /// <returns>Command object.</returns>
    public object BuildCommand(CmdletRecord cmdletRecord)
    {
      string HttpRequestXml = string.Empty;
      HttpWebRequest webRequest;
      string methodName = MethodBase.GetCurrentMethod().Name;

      try
      {
        ErrorHandler.LogMessage(RibclConnection.ConnectedVia, methodName, "Begin", Logger.Level.INFO, m_CmdletRecord, false, "");


        webRequest = null;
        // Values that hold a double quote are rewritten by AppendInputContainingQuotes and the
        // record is replaced first, so that GetRIBCLCommand below builds its XML from the adjusted
        // values.
        if (m_CmdletRecord.Parameters.Any(x => x.Value.ToString().Contains("\"")))
          m_CmdletRecord = AppendInputContainingQuotes(m_CmdletRecord) as CmdletRecord;
        HttpRequestXml = this.GetRIBCLCommand();
        // ProcessResponse rebuilds the same URL for RawResponse output.
        string requestURL = Common.Utility.FormatURL(RibclConnection.IP, RibclConnection.Hostname, "https://{0}/ribcl", this.RibclConnection.DisableCertificateAuthentication); ;
        // In RawRequest mode no request object is created and null is returned; SendCommand and
        // ProcessResponse check OutputType the same way and never touch it.
        if(OutputType != Common.OutputType.RawRequest)
          webRequest = CreateWebRequest(HttpRequestXml, requestURL, null);
        // The password is masked only after the request has been created, so the request carries
        // the real value while the log line and m_RawRequest show PASSWORD="****"; moving this
        // above CreateWebRequest would send the mask to the iLO.
        HttpRequestXml = Regex.Replace(HttpRequestXml, @"PASSWORD=""[^""]*""", "PASSWORD=\"****\"");
        ErrorHandler.LogMessage(RibclConnection.ConnectedVia, methodName, string.Format("RIBCL command: {0}", HttpRequestXml), Logger.Level.INFO, m_CmdletRecord, false, "");

        // Stored on the instance so that ProcessResponse can return it as the whole output in
        // RawRequest mode.
        m_RawRequest = String.Format("Target: {0}\nURL: {1}\nHTTPMethod: {2}\nContentType: {3}\nPayload: {4}",
          RibclConnection.ConnectedVia, requestURL, Common.HttpWebRequestMethodType.POST, "text/xml", HttpRequestXml);

        ErrorHandler.LogMessage(RibclConnection.ConnectedVia, methodName, "End", Logger.Level.INFO, m_CmdletRecord, false, "");

        return webRequest;
      }
      catch (Exception Ex)
      {
        string s = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}",
            Environment.NewLine, Ex.Message, Ex.InnerException, Ex.StackTrace);
        ErrorHandler.LogMessage(RibclConnection.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, m_CmdletRecord, false, s);
        throw ErrorHandler.GetException(RibclConnection.ConnectedVia, Ex.Message);
      }
    }

    /// <summary>
    /// Sends the command.
    /// </summary>
    /// <param name="command">The command.</param>
    /// <returns>Web response.</returns>
    public object SendCommand(object command)
    {
      string methodName = MethodBase.GetCurrentMethod().Name;

      try
      {
        ErrorHandler.LogMessage(RibclConnection.ConnectedVia, methodName, "Begin", Logger.Level.INFO, m_CmdletRecord, false, "");

        HttpWebResponse webResponse = null;

        ErrorHandler.LogMessage(RibclConnection.ConnectedVia, methodName, "Getting web response.", Logger.Level.INFO, m_CmdletRecord, true, "");
        
        if(OutputType != Common.OutputType.RawRequest)
        {
          HttpWebRequest webRequest = command as HttpWebRequest;
          // Outside RawRequest mode the command must be the HttpWebRequest built by BuildCommand;
          // GetResponse throws a WebException on an HTTP error status, and the catch below rewraps
          // it.
          webResponse = (HttpWebResponse)webRequest.GetResponse();
        }

        ErrorHandler.LogMessage(RibclConnection.ConnectedVia, methodName, "End", Logger.Level.INFO, m_CmdletRecord, false, "");

        return webResponse;
      }
      catch (Exception Ex)
      {
        string s = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}",
            Environment.NewLine, Ex.Message, Ex.InnerException, Ex.StackTrace);
        ErrorHandler.LogMessage(RibclConnection.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, m_CmdletRecord, false, s);
        throw ErrorHandler.GetException(RibclConnection.ConnectedVia, Ex.Message);
      }
    }

    /// <summary>
    /// Processes the response.
    /// </summary>
    /// <param name="response">The response.</param>
    /// <returns>Return value.</returns>
    public object ProcessResponse(object response)
    {
      try
      {
        string methodName = MethodBase.GetCurrentMethod().Name;
        ErrorHandler.LogMessage(RibclConnection.ConnectedVia, methodName, "Begin", Logger.Level.INFO, m_CmdletRecord, false, "");

        string returnxmlResponse = string.Empty;
        object ret = null;

        ErrorHandler.LogMessage(RibclConnection.ConnectedVia, methodName, "Processing RIBCL response.", Logger.Level.INFO, m_CmdletRecord, true, "");
      
        // The body is read in full for RawResponse and for the default mode, and the using blocks
        // dispose the response and its stream.
        if(OutputType != Common.OutputType.RawRequest)
        {
          using (HttpWebResponse httpResponse = response as HttpWebResponse)
          {
            using (Stream responseStream = httpResponse.GetResponseStream())
            {
              returnxmlResponse = new StreamReader(responseStream).ReadToEnd();
            }
          }
        }

        switch(OutputType)
        {
          case Common.OutputType.RawRequest:
            // Both raw modes set ContinueProcessingOutput to false and return a plain string
            // instead of a status object.
            m_CmdletRecord.ContinueProcessingOutput = false;
            ret = m_RawRequest;
            break;
          case Common.OutputType.RawResponse:
            m_CmdletRecord.ContinueProcessingOutput = false;
            string requestUrl = Common.Utility.FormatURL(RibclConnection.IP, RibclConnection.Hostname, "https://{0}/ribcl", this.RibclConnection.DisableCertificateAuthentication);
            string myReturn = String.Format("Target: {0}\nURL: {1}\nContentType: {2}\nResponse: {3}",
              RibclConnection.ConnectedVia, requestUrl, "text/xml", returnxmlResponse);
            ret = myReturn;
            break;
          default:
            // After ProcessRIBCLResponse runs, a ReturnStatus is built from m_StatusCategory, the
            // trimmed m_StatusMessage and m_StatusType only when that message is non-empty;
            // otherwise the result is null.
            ProcessRIBCLResponse(returnxmlResponse);
            if (1 <= m_StatusMessage.Length)
            {
              DRARORO.iLO.Response.StatusInfo myStatus = new Response.StatusInfo(m_StatusCategory, m_StatusMessage.ToString().Trim(), null);
              ret = new DRARORO.iLO.Response.ReturnStatus(RibclConnection.IP, RibclConnection.Hostname, myStatus, this.m_StatusType); 
            }
            break;
        }

        ErrorHandler.LogMessage(RibclConnection.ConnectedVia, methodName, "End", Logger.Level.INFO, m_CmdletRecord, false, "");

        return ret;
      }
      catch (Exception Ex)
      {
        string s = string.Format("{0}ExceptionMessage:{1}.{0}InnerException:{2}.{0}StackTrace:{3}",
            Environment.NewLine, Ex.Message, Ex.InnerException, Ex.StackTrace);
        ErrorHandler.LogMessage(RibclConnection.ConnectedVia, string.Empty, string.Empty, Logger.Level.ERROR, m_CmdletRecord, false, s);
        throw ErrorHandler.GetException(RibclConnection.ConnectedVia, Ex.Message);
      }
    }
  }
}
