/*
 * Opens authenticated sessions against a server management interface over HTTPS and sends JSON
 * requests to it in one of two URL schemes, Redfish or REST. Session creation POSTs the
 * credentials and keeps the returned token, session URL and resource directory on the RISSession.
 * Later requests go through SendRISRequest, which first has PreProcessRISRequest pick token or
 * Basic authentication and build the absolute URL. The resource helpers chain several GETs,
 * reading each next link out of the previous JSON body with a JSONPath token. The list overloads
 * fan the single-item calls out to tasks or run them in a loop, and return results in input order.
 */
using DRARORO.Data.iLOConnector.Common;
using DRARORO.Data.iLOConnector.HTTP;
using DRARORO.Data.iLOConnector.RIS.DataEntity;
using log4net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace DRARORO.Data.iLOConnector.RIS
{
	/// <summary>
	/// Implements the connector contract for credential, session, request and response types; the
	/// only state shared by calls, including parallel tasks, is the LogHelper set in the
	/// constructor.
	/// </summary>
	public class RISConnector : IConnector<RISCredential, RISSession, RISRequest, RISResponse>
	{
		#region Constant fields.
		/// <summary>
		/// Header that carries the session token on every session-based request and that the
		/// create-session response returns it in.
		/// </summary>
		internal const string XAuthTokenHeader = "X-Auth-Token";
		internal const string BasicAuthorizationHeader = "Authorization";
		internal const string BasicAuth = "Basic";
		internal const string LocationHeader = "Location";
		internal const string DefaultContentType = "application/json";

		/// <summary>
		/// Matches the Redfish root prefix with optional slashes on either side, so "/redfish/v1/"
		/// and "redfish/v1" are both stripped before a relative path is rebuilt.
		/// </summary>
		internal const string RedfishRootURIRegex = @"/?redfish/v1/?";
		/// <summary>
		/// Each "{0}" format below takes the host, already wrapped in brackets when it is an IPv6
		/// address.
		/// </summary>
		internal const string RedfishSessionURLFormat = "https://{0}/redfish/v1/SessionService/Sessions/";
		internal const string RedfishRootURLFormat = "https://{0}/redfish/v1/";
		/// <summary>
		/// Takes the host and a relative path with no leading or trailing slash;
		/// PreProcessRISRequest then forces exactly one trailing slash.
		/// </summary>
		internal const string RedfishURIFormat = "https://{0}/redfish/v1/{1}/";
		/// <summary>
		/// JSONPath into the Redfish root document that yields the resource directory link.
		/// </summary>
		internal const string RedfishResourceDirectoryPath = @"['Oem'].['Draroro'].['Links'].['ResourceDirectory'].['@odata.id']";
		internal const string ODataVersion = "OData-Version";

		/// <summary>
		/// REST counterpart of the Redfish prefix pattern; REST URLs are built without a trailing
		/// slash.
		/// </summary>
		internal const string RESTRootURIRegex = @"/?rest/v1/?";
		internal const string RESTSessionURLFormat = "https://{0}/rest/v1/SessionService/Sessions";
		internal const string RESTRootURLFormat = "https://{0}/rest/v1";
		internal const string RESTURIFormat = "https://{0}/rest/v1/{1}";
		internal const string RESTResourceDirectoryPath = @"['Oem'].['Hp'].['links'].['ResourceDirectory'].['href']";

		/// <summary>
		/// Marks an OData query string; a Redfish URL that contains it gets its trailing slash
		/// removed so the slash is not appended to the query.
		/// </summary>
		internal const string Query = "?$";
		#endregion

		#region Fields
		/// <summary>
		/// Created once per connector and used by every session, request and close call, including
		/// those running on parallel tasks.
		/// </summary>
		internal LogHelper LogHelper;
		#endregion

		#region Constructors
		/// <summary>
		/// When enableLogging is false the LogHelper gets the flag as well, so the connector still
		/// calls it on every step.
		/// </summary>
		public RISConnector(ILog log, bool enableLogging)
		{
			LogHelper = new LogHelper(log, enableLogging);
		}
		#endregion

		#region Public methods.
		/// <summary>
		/// Single-credential form; all failures are reported on the returned session's Error rather
		/// than thrown.
		/// </summary>
		public RISSession CreateSession(RISCredential risCredential)
		{
			RISSession risSession = CreateRISSession(risCredential);
			return risSession;
		}

		/// <summary>
		/// Returns one session per credential at the same index; an empty list gives an empty list,
		/// and an ExecutionContext value matched by neither case returns a list of nulls of the
		/// input length.
		/// </summary>
		public List<RISSession> CreateSession(List<RISCredential> risCredentials, ExecutionContext executionContext = ExecutionContext.Parallel) // Session creation is always a synchronous operation.
		{
			RISSession[] risSessions = new RISSession[risCredentials.Count()];
			switch (executionContext)
			{
				case ExecutionContext.Parallel:
					Task<RISSession>[] riscredentialTaskList = new Task<RISSession>[risCredentials.Count()];
					for (int i = 0; i < riscredentialTaskList.Count(); i++)
					{
						// Copies the loop variable so each lambda reads its own credential;
						// capturing i directly would let tasks see the value after the loop has
						// moved on.
						int index = i;
						riscredentialTaskList[i] = Task.Run(() => { return CreateRISSession(risCredentials[index]); });
					}

					// Blocks until every session attempt has finished, so reading Result
					// afterwards never waits.
					Task.WaitAll(riscredentialTaskList);

					for (int i = 0; i < riscredentialTaskList.Count(); i++)
					{
						// Writing by index keeps each session aligned with its credential whatever
						// order the tasks complete in.
						risSessions[i] = riscredentialTaskList[i].Result;
					}

					break;
				case ExecutionContext.Serial:
					for (int i = 0; i < risCredentials.Count(); i++)
					{
						risSessions[i] = CreateRISSession(risCredentials[i]);
					}
					break;
			}
			return risSessions.ToList();
		}

		public bool TestSession(RISSession risSession)
		{
			bool sessionStatus = TestRISSession(risSession);
			return sessionStatus;
		}

		/// <summary>
		/// Same fan-out as CreateSession: one status per session at the same index, false wherever
		/// the test failed or threw.
		/// </summary>
		public List<bool> TestSession(List<RISSession> risSessions, ExecutionContext executionContext = ExecutionContext.Parallel) // Test session is always a synchronous operation.
		{
			bool[] sessionStatus = new bool[risSessions.Count()];
			switch (executionContext)
			{
				case ExecutionContext.Parallel:
					Task<bool>[] testSessionTaskList = new Task<bool>[risSessions.Count()];
					for (int i = 0; i < testSessionTaskList.Count(); i++)
					{
						int index = i;
						// Each task works on a different RISSession, and TestRISSession writes
						// RISResponse or Error only onto that object.
						testSessionTaskList[i] = Task.Run(() => { return TestRISSession(risSessions[index]); });
					}

					Task.WaitAll(testSessionTaskList);

					for (int i = 0; i < testSessionTaskList.Count(); i++)
					{
						sessionStatus[i] = testSessionTaskList[i].Result;
					}

					break;
				case ExecutionContext.Serial:
					for (int i = 0; i < risSessions.Count(); i++)
					{
						sessionStatus[i] = TestRISSession(risSessions[i]);
					}
					break;
			}
			return sessionStatus.ToList();
		}

		public RISResponse SendRequest(RISRequest risRequest)
		{
			RISResponse risResponse = SendRISRequest(risRequest);
			return risResponse;
		}

		/// <summary>
		/// Responses come back at the index of their request; a failure inside a request is carried
		/// on that response's Error rather than thrown.
		/// </summary>
		public List<RISResponse> SendRequest(List<RISRequest> risRequests, ExecutionContext executionContext = ExecutionContext.Parallel) // Request can be either asynchronous or synchronous operation.
		{
			RISResponse[] risResponses = new RISResponse[risRequests.Count()];
			switch (executionContext)
			{
				case ExecutionContext.Parallel:
					Task<RISResponse>[] riscredentialTaskList = new Task<RISResponse>[risRequests.Count()];
					for (int i = 0; i < riscredentialTaskList.Count(); i++)
					{
						int index = i;
						riscredentialTaskList[i] = Task.Run(() => { return SendRISRequest(risRequests[index]); });
					}

					Task.WaitAll(riscredentialTaskList);

					for (int i = 0; i < riscredentialTaskList.Count(); i++)
					{
						risResponses[i] = riscredentialTaskList[i].Result;
					}

					break;
				case ExecutionContext.Serial:
					for (int i = 0; i < risRequests.Count(); i++)
					{
						risResponses[i] = SendRISRequest(risRequests[i]);
					}

					break;
			}
			return risResponses.ToList();
		}

		public bool CloseSession(RISSession risSession)
		{
			bool sessionStatus = CloseRISSession(risSession);
			return sessionStatus;
		}

		/// <summary>
		/// Each successful close clears that session's token and session URL, so a later test or
		/// close on the same object fails its validation.
		/// </summary>
		public List<bool> CloseSession(List<RISSession> risSessions, ExecutionContext executionContext = ExecutionContext.Parallel) // Close session is always a synchronous operation.
		{
			bool[] sessionStatus = new bool[risSessions.Count()];
			switch (executionContext)
			{
				case ExecutionContext.Parallel:
					Task<bool>[] closeSessionTaskList = new Task<bool>[risSessions.Count()];
					for (int i = 0; i < closeSessionTaskList.Count(); i++)
					{
						int index = i;
						closeSessionTaskList[i] = Task.Run(() => { return CloseRISSession(risSessions[index]); });
					}

					Task.WaitAll(closeSessionTaskList);

					for (int i = 0; i < closeSessionTaskList.Count(); i++)
					{
						sessionStatus[i] = closeSessionTaskList[i].Result;
					}

					break;
				case ExecutionContext.Serial:
					for (int i = 0; i < risSessions.Count(); i++)
					{
						sessionStatus[i] = CloseRISSession(risSessions[i]);
					}

					break;
			}
			return sessionStatus.ToList();
		}

		/// <summary>
		/// Filters the iLOResource based on the odataTypeFilter and httpMethodFilter. If specified, null values are ignored while filtering.
		/// </summary>
		/// <param name="iLOResourceDirectory">iLO resource directory</param>
		/// <param name="odataTypeFilter">odata type filter</param>
		/// <param name="httpMethodFilter">http method filter</param>
		/// <returns>iLO resource list</returns>
		public List<iLOResourceInstance> FilteriLOResource(iLOResourceDirectory iLOResourceDirectory, string odataTypeFilter, List<HttpMethodType> httpMethodFilter)
		{
			// Stays null, not empty, for a missing or empty directory and also when no type filter
			// is given.
			List<iLOResourceInstance> iLOResourceCollection = null;

			if (iLOResourceDirectory == null 
				|| iLOResourceDirectory.Instances == null 
				|| iLOResourceDirectory.Instances.Count() == 0)
			{
				return iLOResourceCollection;
			}

			if (!string.IsNullOrWhiteSpace(odataTypeFilter))
			{
				// The filter text is inserted into the pattern as is, so regex characters in it
				// act as pattern syntax; the "." before it matches any one character.
				string odataTypeFilterRegex = @"^#\S*.{0}$";
				odataTypeFilterRegex = string.Format(odataTypeFilterRegex, odataTypeFilter);
				// Example: filter "ComputerSystem" gives ^#\S*.ComputerSystem$, which matches
				// "#ComputerSystem.v1_4_0.ComputerSystem" case-insensitively but not
				// "#ComputerSystemCollection.ComputerSystemCollection"; entries with no odatatype
				// are skipped.
				iLOResourceCollection = iLOResourceDirectory.Instances.Where(x => !string.IsNullOrEmpty(x.odatatype) && Regex.IsMatch(x.odatatype, odataTypeFilterRegex, RegexOptions.IgnoreCase)).ToList();
			}

			// The method filter only narrows a non-empty result of the type filter; with a blank
			// type filter the result stays null and the method filter is not applied.
			if (httpMethodFilter != null && iLOResourceCollection != null && iLOResourceCollection.Count > 0)
			{
			    // Requires the instance's method set to equal the filter: with filter [GET,
			    // PATCH], an instance allowing [GET, PATCH] is kept while one allowing only [GET]
			    // or [GET, PATCH, POST] is dropped.
			    iLOResourceCollection = iLOResourceCollection.Where(x => x.HttpMethods.All(item => httpMethodFilter.Contains(item)) && x.HttpMethods.Count() == httpMethodFilter.Count()).ToList();
			}
			return iLOResourceCollection;
		}

		/// <summary>
		/// Filters the iLO resource as well as traverses to the specified odata type and returns the terminal url.
		/// </summary>
		/// <param name="risSession">ris session</param>
		/// <param name="odataTypeFilter">odata type filter</param>
		/// <param name="httpMethodFilter">http methods</param>
		/// <param name="traversalPath">traversal path</param>
		/// <returns>terminal url</returns>
		public List<iLOResourceInstance> FilteriLOResource(RISSession risSession, string odataTypeFilter, List<HttpMethodType> httpMethodFilter, string traversalPath)
		{
			// Uses the directory stored on the session by CreateRISSession, so no request is sent
			// unless a traversal path is given.
			List<iLOResourceInstance> resourceInstance = null;

			// Get the resource instance for the specified odata type and http methods.
			resourceInstance = FilteriLOResource(risSession.ResourceDirectory, odataTypeFilter, httpMethodFilter);

			// If traversal path is null, then return the current collection.
			if (string.IsNullOrWhiteSpace(traversalPath))
			{
				return resourceInstance;
			}

			// If the traversal path is not null, then traverse to the specified resource and return new resource.
			if (!string.IsNullOrWhiteSpace(traversalPath) && resourceInstance != null && resourceInstance.Count == 1 && !string.IsNullOrWhiteSpace(resourceInstance[0].odataid))
			{
				// Traversal needs exactly one match with an odataid; zero or several matches fall
				// to the throw below, since the start URL would be ambiguous.
				string terminalURL = GetTerminalURL(risSession, traversalPath, resourceInstance[0].odataid);
				if (!string.IsNullOrWhiteSpace(terminalURL))
				{
					// The traversed result replaces the list with a single instance holding only
					// the terminal URL; the other fields of the matched instance are not carried
					// over.
					resourceInstance = new List<iLOResourceInstance>() { new iLOResourceInstance() { odataid = terminalURL } };
				}
				else
				{
					// Raised when a path step finds no string at its token, which makes
					// GetTerminalURL return null.
					throw new Exception(string.Format("Path {0} could not be traversed from {1} to get the terminal URI", traversalPath, resourceInstance[0].odataid));
				}
			}
			else
			{
				throw new Exception(string.Format("The terminal URI could not be found for odataType {0} with traversal path {1}", odataTypeFilter, traversalPath));
			}
			return resourceInstance;
		}

		/// <summary>
		/// Filters the iLO resource as well as traverses to the specified odata type and returns the terminal url.
		/// </summary>
		/// <param name="risCredential">ris credential</param>
		/// <param name="iLOResourceDirectory">iLO resource directory</param>
		/// <param name="odataTypeFilter">odata type filter</param>
		/// <param name="httpMethodFilter">http methods</param>
		/// <param name="traversalPath">traversal path</param>
		/// <returns>terminal url</returns>
		public List<iLOResourceInstance> FilteriLOResource(RISCredential risCredential, iLOResourceDirectory iLOResourceDirectory, string odataTypeFilter, List<HttpMethodType> httpMethodFilter, string traversalPath)
		{
			// Works without a session: every request here authenticates with the credential's
			// username and password.
			List<iLOResourceInstance> resourceInstance = null;

			// Get resource directory if it is null.
			if (iLOResourceDirectory == null)
			{
				// Costs two GETs, the root document and then the directory, both sent with Basic
				// authentication.
				iLOResourceDirectory = GetiLOResourceDirectory(risCredential);
			}

			// Get the resource instance for the specified odata type and http methods.
			resourceInstance = FilteriLOResource(iLOResourceDirectory, odataTypeFilter, httpMethodFilter);

			// If traversal path is null, then return the current collection.
			if (string.IsNullOrWhiteSpace(traversalPath))
			{
				return resourceInstance;
			}

			// If the traversal path is not null, then traverse to the specified resource and return new resource.
			string terminalURL = string.Empty;
			// As in the session overload, traversal starts only from a single unambiguous match.
			if (resourceInstance != null && resourceInstance.Count == 1)
			{
				// A communication type matched by neither case leaves the filtered list as it is
				// and returns it.
				switch (risCredential.CommunicationType)
				{
					case RISCommunicationType.Redfish:
						// Redfish instances carry their link in odataid, so traversal starts there
						// and the result is written back to odataid.
						terminalURL = GetTerminalURL(risCredential, traversalPath, resourceInstance[0].odataid);
						if (!string.IsNullOrWhiteSpace(terminalURL))
						{
							resourceInstance = new List<iLOResourceInstance>() { new iLOResourceInstance() { odataid = terminalURL } };
						}
						else
						{
							throw new Exception(string.Format("Path {0} could not be traversed from {1} to get the terminal URI", traversalPath, resourceInstance[0].odataid));
						}
						break;
					case RISCommunicationType.REST:
						// REST instances carry their link in href; the terminal URL is stored back
						// into href so callers read it in the same place.
						terminalURL = GetTerminalURL(risCredential, traversalPath, resourceInstance[0].href);
						if (!string.IsNullOrWhiteSpace(terminalURL))
						{
							resourceInstance = new List<iLOResourceInstance>() { new iLOResourceInstance() { href = terminalURL } };
						}
						else
						{
							throw new Exception(string.Format("Path {0} could not be traversed from {1} to get the terminal URI", traversalPath, resourceInstance[0].href));
						}
						break;
				}
			}
			else
			{
				// Also reached when the filter gave null, for example with a blank type filter.
				throw new Exception(string.Format("The terminal URI could not be found for odataType {0} with traversal path {1}", odataTypeFilter, traversalPath));
			}

			return resourceInstance;
		}

		/// <summary>
		/// Filters the iLO resource based on the odataTypeFilter and httpMethodFilter and gets the first matching index in case of multiple resource instance.
		/// </summary>
		/// <param name="iLOResourceDirectory">iLO resource directory</param>
		/// <param name="odataTypeFilter">odata type filter</param>
		/// <param name="httpMethodFilter">http method filter</param>
		/// <returns>iLO resource list</returns>
		public iLOResourceInstance FilteriLOResourceFirstOrDefault(iLOResourceDirectory iLOResourceDirectory, string odataTypeFilter, List<HttpMethodType> httpMethodFilter)
		{
			iLOResourceInstance iLOResourceInstance = null;
			// Picks the first of possibly several matches, in directory order; null when the
			// filter gives null or nothing.
			List<iLOResourceInstance> iLOResourceInstanceCollection = FilteriLOResource(iLOResourceDirectory, odataTypeFilter, httpMethodFilter);
			if (iLOResourceInstanceCollection != null && iLOResourceInstanceCollection.Count() != 0)
			{
				iLOResourceInstance = iLOResourceInstanceCollection.FirstOrDefault();
			}
			return iLOResourceInstance;
		}

		/// <summary>
		/// Filters the iLOResource as well as traverses to the specified odata type and returns the first matching index in case of multiple resource instance.
		/// </summary>
		/// <param name="risSession">ris session</param>
		/// <param name="odataTypeFilter">odata type filter</param>
		/// <param name="httpMethodFilter">http method filter</param>
		/// <param name="traversalPath">traversal path</param>
		/// <returns>terminal url</returns>
		public iLOResourceInstance FilteriLOResourceFirstOrDefault(RISSession risSession, string odataTypeFilter, List<HttpMethodType> httpMethodFilter, string traversalPath)
		{
			iLOResourceInstance iLOResourceInstance = null;
			// Exceptions from traversal, such as an ambiguous match, propagate unchanged; only an
			// empty or null result becomes null.
			List<iLOResourceInstance> iLOResourceInstanceCollection = FilteriLOResource(risSession, odataTypeFilter, httpMethodFilter, traversalPath);
			if (iLOResourceInstanceCollection != null && iLOResourceInstanceCollection.Count() != 0)
			{
				iLOResourceInstance = iLOResourceInstanceCollection.FirstOrDefault();
			}
			return iLOResourceInstance;
		}

		/// <summary>
		/// Filters the iLO resource as well as traverses to the specified odata type and returns the first matching index in case of multiple resource instance.
		/// </summary>
		/// <param name="risCredential">ris credential</param>
		/// <param name="iLOResourceDirectory">iLO resource directory</param>
		/// <param name="odataTypeFilter">odata type filter</param>
		/// <param name="httpMethodFilter">http method filter</param>
		/// <param name="traversalPath">traversal path</param>
		/// <returns>terminal url</returns>
		public iLOResourceInstance FilteriLOResourceFirstOrDefault(RISCredential risCredential, iLOResourceDirectory iLOResourceDirectory, string odataTypeFilter, List<HttpMethodType> httpMethodFilter, string traversalPath)
		{
			iLOResourceInstance iLOResourceInstance = null;
			// May send requests: two for a null directory and one per traversal step.
			List<iLOResourceInstance> iLOResourceInstanceCollection = FilteriLOResource(risCredential, iLOResourceDirectory, odataTypeFilter, httpMethodFilter, traversalPath);
			if (iLOResourceInstanceCollection != null && iLOResourceInstanceCollection.Count() != 0)
			{
				iLOResourceInstance = iLOResourceInstanceCollection.FirstOrDefault();
			}
			return iLOResourceInstance;
		}

		/// <summary>
		/// Gets the terminal url for the specified path from root.
		/// </summary>
		/// <param name="risSession">ris session</param>
		/// <param name="traversalPath">traversal path</param>
		/// <param name="rootURL">root url</param>
		/// <returns>terminal url</returns>
		public string GetTerminalURL(RISSession risSession, string traversalPath, string rootURL)
		{
			// Path steps are separated by "=>"; each is a JSONPath token applied to the body
			// fetched from the current URL. Example: root "/redfish/v1/Systems/1/" with path
			// "Links.Chassis[0].['@odata.id']=>Power.['@odata.id']" fetches the system, follows
			// its first chassis link, then returns that chassis' Power link.
			string[] paths = traversalPath.Split(new string[] { "=>" }, StringSplitOptions.RemoveEmptyEntries);
			// An empty traversal path leaves the loop unrun and returns rootURL unchanged.
			string targetURL = rootURL;
			foreach (string path in paths)
			{
				// A step that found no string sets targetURL to null, which stops the walk and
				// makes the method return null rather than throw.
				if (string.IsNullOrWhiteSpace(targetURL))
				{
					break;
				}
				// Relative URL type lets PreProcessRISRequest strip any "/redfish/v1/" prefix in
				// the link and rebuild it against the session's host.
				RISRequest risRequest = new RISRequest(risSession, targetURL, HttpMethodType.GET, TargetURLType.Relative);
				RISResponse rocRESTResponse = SendRISRequest(risRequest);
				if (rocRESTResponse.Status == ExecutionState.Failure)
				{
					// A failed GET is raised as RISException wrapping the response, so callers can
					// inspect the status and body.
					throw new RISException(rocRESTResponse);
				}
				JObject jo = JObject.Parse(rocRESTResponse.ResponseData);
				// Casting a missing token yields null; a token that holds an object or array
				// rather than a string cannot be cast and throws.
				targetURL = (string)jo.SelectToken(path);
			}

			return targetURL;
		}

		public string GetTerminalURL(RISCredential risCredential, string traversalPath, string rootURL)
		{
			// Same walk as the session overload, but each step authenticates with username and
			// password.
			string[] paths = traversalPath.Split(new string[] { "=>" }, StringSplitOptions.RemoveEmptyEntries);
			string targetURL = rootURL;
			foreach (string path in paths)
			{
				if (string.IsNullOrWhiteSpace(targetURL))
				{
					break;
				}
				// Rebuilt on every step from the credential's fields, so each GET is an
				// independent Basic-authenticated call with no session token.
				RISRequest risRequest = new RISRequest(risCredential.Target,
				risCredential.Username,
				risCredential.Password,
				targetURL,
				HttpMethodType.GET,
				risCredential.Timeout,
				risCredential.DisableCertificateAuthentication,
				TargetURLType.Relative);
				RISResponse rocRESTResponse = SendRISRequest(risRequest);
				if (rocRESTResponse.Status == ExecutionState.Failure)
				{
					// Unlike the session overload this throws a plain Exception carrying only the
					// error message.
					throw new Exception(rocRESTResponse.Error.Message);
				}
				JObject jo = JObject.Parse(rocRESTResponse.ResponseData);
				targetURL = (string)jo.SelectToken(path);
			}

			return targetURL;
		}

		/// <summary>
		/// Gets the iLO resource directory.
		/// </summary>
		/// <param name="risSession">ris session instance</param>
		/// <returns>iLO resource directory</returns>
		public iLOResourceDirectory GetiLOResourceDirectory(RISSession risSession)
		{
			// Stays empty for a communication type matched by neither case, so the directory
			// lookup below finds nothing and throws.
			string resourceDirectoryPath = string.Empty;
			switch (risSession.CommunicationType)
			{
				case RISCommunicationType.Redfish:
					resourceDirectoryPath = RedfishResourceDirectoryPath;
					break;
				case RISCommunicationType.REST:
					resourceDirectoryPath = RESTResourceDirectoryPath;
					break;
			}

			RISRequest risRequest = new RISRequest(risSession, string.Empty, HttpMethodType.GET, TargetURLType.Relative);
			RISResponse iLORESTResponse = SendRISRequest(risRequest);
			if (iLORESTResponse.Status == ExecutionState.Failure)
			{
				throw new Exception(iLORESTResponse.Error.Message);
			}

			JObject jo = JObject.Parse(iLORESTResponse.ResponseData);
			// Reads the directory's link, which is itself a relative URL, out of the root
			// document.
			string resourceDirectoryId = (string)jo.SelectToken(resourceDirectoryPath);
			if (string.IsNullOrWhiteSpace(resourceDirectoryId))
			{
				throw new Exception("ResourceDirectory odataid could not be found");
			}

			// The second GET goes through the same relative URL handling, so a full
			// "/redfish/v1/..." link is stripped and rebuilt against the host.
			risRequest = new RISRequest(risSession, resourceDirectoryId, HttpMethodType.GET, TargetURLType.Relative);
			iLORESTResponse = SendRISRequest(risRequest);
			if (iLORESTResponse.Status == ExecutionState.Failure)
			{
				throw new Exception(iLORESTResponse.Error.Message);
			}

			// The directory body is mapped onto iLOResourceDirectory, whose Instances list is what
			// FilteriLOResource searches.
			iLOResourceDirectory iLOResourceDirectory = JsonConvert.DeserializeObject<iLOResourceDirectory>(iLORESTResponse.ResponseData);
			return iLOResourceDirectory;
		}

		/// <summary>
		/// Gets the iLO resource directory.
		/// </summary>
		/// <param name="risCredential">ris credential instance</param>
		/// <returns>iLO resource directory</returns>
		public iLOResourceDirectory GetiLOResourceDirectory(RISCredential risCredential)
		{
			// Credential form of the same two-step lookup; both GETs use Basic authentication.
			string resourceDirectoryPath = string.Empty;
			switch (risCredential.CommunicationType)
			{
				case RISCommunicationType.Redfish:
					resourceDirectoryPath = RedfishResourceDirectoryPath;
					break;
				case RISCommunicationType.REST:
					resourceDirectoryPath = RESTResourceDirectoryPath;
					break;
			}

			// Unlike the other credential-based helpers, this one passes the whole credential to
			// the RISRequest constructor.
			RISRequest risRequest = new RISRequest(risCredential, string.Empty, HttpMethodType.GET, TargetURLType.Relative);
			RISResponse iLORESTResponse = SendRISRequest(risRequest);
			if (iLORESTResponse.Status == ExecutionState.Failure)
			{
				throw new Exception(iLORESTResponse.Error.Message);
			}

			JObject jo = JObject.Parse(iLORESTResponse.ResponseData);
			string resourceDirectoryId = (string)jo.SelectToken(resourceDirectoryPath);
			if (string.IsNullOrWhiteSpace(resourceDirectoryId))
			{
				throw new Exception("ResourceDirectory odataid could not be found");
			}

			risRequest = new RISRequest(risCredential, resourceDirectoryId, HttpMethodType.GET, TargetURLType.Relative);
			iLORESTResponse = SendRISRequest(risRequest);
			if (iLORESTResponse.Status == ExecutionState.Failure)
			{
				throw new Exception(iLORESTResponse.Error.Message);
			}

			iLOResourceDirectory iLOResourceDirectory = JsonConvert.DeserializeObject<iLOResourceDirectory>(iLORESTResponse.ResponseData);
			return iLOResourceDirectory;
		}

		/// <summary>
		/// Gets the url for the specified schema.
		/// </summary>
		/// <param name="risSession">ris session</param>
		/// <param name="schemaName">schema name</param>
		/// <returns>schema url</returns>
		public string GetSchemaURL(RISSession risSession, string schemaName)
		{
			string schemaSearchRegex = @"^/redfish/v1/\w*/{0}/$";
			// The schema file resource lists its locations; the URL is read from the Uri of the
			// first entry.
			string traversalPath = @"Location[0].['Uri']";
			if (string.IsNullOrWhiteSpace(schemaName))
			{
				return null;
			}
			schemaSearchRegex = string.Format(schemaSearchRegex, schemaName);
			string targetURL = string.Empty;

			List<JSONSchema> jsonSchemaCollection = GetJSONSchema(risSession);
			// Only the first matching schema entry is used when several match.
			JSONSchema jsonSchema = jsonSchemaCollection.Where(x => Regex.IsMatch(x.odataid, schemaSearchRegex, RegexOptions.IgnoreCase)).FirstOrDefault();
			if (jsonSchema == null)
			{
				throw new Exception(string.Format("Schema {0} could not be located", schemaName));
			}
			// A one-step traversal: one GET of the schema entry, then its first Location Uri is
			// returned, or null when that Uri is missing.
			targetURL = GetTerminalURL(risSession, traversalPath, jsonSchema.odataid);
			return targetURL;
		}

		/// <summary>
		/// Gets the url for the specified schema.
		/// </summary>
		/// <param name="risCredential">ris credential</param>
		/// <param name="schemaName">schema name</param>
		public string GetSchemaURL(RISCredential risCredential, string schemaName)
		{
			// Same as the session overload, with every request authenticated by username and
			// password.
			string schemaSearchRegex = @"^/redfish/v1/\w*/{0}/$";
			string traversalPath = @"Location[0].['Uri']";
			if (string.IsNullOrWhiteSpace(schemaName))
			{
				return null;
			}
			schemaSearchRegex = string.Format(schemaSearchRegex, schemaName);
			string targetURL = string.Empty;

			// Two GETs to list the schemas, then one more in GetTerminalURL.
			List<JSONSchema> jsonSchemaCollection = GetJSONSchema(risCredential);
			JSONSchema jsonSchema = jsonSchemaCollection.Where(x => Regex.IsMatch(x.odataid, schemaSearchRegex, RegexOptions.IgnoreCase)).FirstOrDefault();
			if (jsonSchema == null)
			{
				throw new Exception(string.Format("Schema {0} could not be located", schemaName));
			}
			targetURL = GetTerminalURL(risCredential, traversalPath, jsonSchema.odataid);
			return targetURL;
		}

		/// <summary>
		/// Gets the JSON schema available in the iLO.
		/// </summary>
		/// <param name="risSession">ris session instance</param>
		/// <returns>JSON schema</returns>
		public List<JSONSchema> GetJSONSchema(RISSession risSession)
		{
			// Always the Redfish root, whatever the credential or session communication type; only
			// Redfish root documents are read here.
			string jsonSchemaRootURL = "/redfish/v1/";
			// Link in the root document to the schema collection.
			string traversalPath = @"['JsonSchemas'].['@odata.id']";

			RISRequest risRequest = new RISRequest(risSession, jsonSchemaRootURL, HttpMethodType.GET, TargetURLType.Relative);
			RISResponse iLORESTResponse = SendRISRequest(risRequest);
			if (iLORESTResponse.Status == ExecutionState.Failure)
			{
				throw new Exception(iLORESTResponse.Error.Message);
			}

			JObject jo = JObject.Parse(iLORESTResponse.ResponseData);
			// A missing link is thrown as an error rather than returning an empty list.
			string jsonSchemaURL = (string)jo.SelectToken(traversalPath);
			if (string.IsNullOrWhiteSpace(jsonSchemaURL))
			{
				throw new Exception("JSONSchema odataid could not be found");
			}

			risRequest = new RISRequest(risSession, jsonSchemaURL, HttpMethodType.GET, TargetURLType.Relative);
			iLORESTResponse = SendRISRequest(risRequest);
			if (iLORESTResponse.Status == ExecutionState.Failure)
			{
				throw new Exception(iLORESTResponse.Error.Message);
			}

			// The collection body is mapped onto JSONSchemaFileCollection and its Schema entries
			// are returned as a new list.
			JSONSchemaFileCollection jsonSchemaFileCollection = JsonConvert.DeserializeObject<JSONSchemaFileCollection>(iLORESTResponse.ResponseData);
			return jsonSchemaFileCollection.Schema.ToList();
		}

		/// <summary>
		/// Gets the JSON schema available in the iLO.
		/// </summary>
		/// <param name="risCredential">ris credential instance</param>
		/// <returns>JSON schema</returns>
		public List<JSONSchema> GetJSONSchema(RISCredential risCredential)
		{
			// Credential form: identical two GETs, built from the credential's target, username,
			// password, timeout and certificate setting.
			string jsonSchemaRootURL = "/redfish/v1/";
			string traversalPath = @"['JsonSchemas'].['@odata.id']";

			// The explicit constructor form passes the credential's fields one by one; no token is
			// involved.
			RISRequest risRequest = new RISRequest(risCredential.Target,
				risCredential.Username,
				risCredential.Password,
				jsonSchemaRootURL,
				HttpMethodType.GET,
				risCredential.Timeout,
				risCredential.DisableCertificateAuthentication,
				TargetURLType.Relative);
			RISResponse iLORESTResponse = SendRISRequest(risRequest);
			if (iLORESTResponse.Status == ExecutionState.Failure)
			{
				throw new Exception(iLORESTResponse.Error.Message);
			}

			JObject jo = JObject.Parse(iLORESTResponse.ResponseData);
			string jsonSchemaURL = (string)jo.SelectToken(traversalPath);
			if (string.IsNullOrWhiteSpace(jsonSchemaURL))
			{
				throw new Exception("JSONSchema odataid could not be found");
			}

			risRequest = new RISRequest(risCredential.Target,
				risCredential.Username,
				risCredential.Password,
				jsonSchemaURL,
				HttpMethodType.GET,
				risCredential.Timeout,
				risCredential.DisableCertificateAuthentication,
				TargetURLType.Relative);
			iLORESTResponse = SendRISRequest(risRequest);
			if (iLORESTResponse.Status == ExecutionState.Failure)
			{
				throw new Exception(iLORESTResponse.Error.Message);
			}

			JSONSchemaFileCollection jsonSchemaFileCollection = JsonConvert.DeserializeObject<JSONSchemaFileCollection>(iLORESTResponse.ResponseData);
			return jsonSchemaFileCollection.Schema.ToList();
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Creates a new RIS session with specified credentials
		/// </summary>
		/// <param name="risCredential">credential</param>
		/// <returns>rest session with status</returns>
		private RISSession CreateRISSession(RISCredential risCredential)
		{
			// Taken once so every log line of this call carries the method name.
			string methodName = MethodInfo.GetCurrentMethod().Name;
			RISSession risSession = new RISSession();
			string target = string.Empty;
			try
			{
				LogHelper.LogMessage(methodName, "Begin", LogLevel.INFO, risCredential.Target);
				// Target, username and password are checked in that order; the first blank one is
				// reported on Error and no request is sent.
				if (string.IsNullOrWhiteSpace(risCredential.Target))
				{
					throw new MissingPropertyException(PropertyNameHelper.GetPropertyName(() => risCredential.Target));
				}

				if (string.IsNullOrWhiteSpace(risCredential.Username))
				{
					throw new MissingPropertyException(PropertyNameHelper.GetPropertyName(() => risCredential.Username));
				}

				if (string.IsNullOrWhiteSpace(risCredential.Password))
				{
					throw new MissingPropertyException(PropertyNameHelper.GetPropertyName(() => risCredential.Password));
				}

				// Copied before the POST so the session knows its host, timeout, certificate
				// setting and scheme even when creation fails.
				risSession.Target = risCredential.Target;
				risSession.Timeout = risCredential.Timeout;
				risSession.DisableCertificateAuthentication = risCredential.DisableCertificateAuthentication;
				risSession.CommunicationType = risCredential.CommunicationType;

				// Body of the POST is a JSON object with "UserName" and "Password" members.
				Hashtable requestPayload = new Hashtable();
				requestPayload.Add("UserName", risCredential.Username);
				requestPayload.Add("Password", risCredential.Password);
				string payload = JsonConvert.SerializeObject(requestPayload);

				// An IPv6 target is bracketed for use in a URL unless it already contains both
				// brackets: "fe80::1" becomes "[fe80::1]", "[fe80::1]" stays, and host names or
				// IPv4 addresses pass through.
				target = Util.IsIPv6(risCredential.Target) ? risCredential.Target.Contains("]") && risCredential.Target.Contains("[") ? risCredential.Target : $"[{risCredential.Target}]" : risCredential.Target;
				string sessionURL = string.Empty;
				// Any type other than Redfish takes the REST session URL.
				if (risCredential.CommunicationType == RISCommunicationType.Redfish)
				{
					sessionURL = string.Format(RedfishSessionURLFormat, target);
				}
				else
				{
					sessionURL = string.Format(RESTSessionURLFormat, target);
				}

				LogHelper.LogMessage(methodName, string.Format("Sending create session web request to {0}", sessionURL), LogLevel.INFO, risCredential.Target);
				// No token or Authorization header is sent; the credentials travel only in the
				// JSON body.
				HttpWebRequest sessionWebRequest = HttpHelper.CreateWebRequest(sessionURL,
				HttpMethodType.POST,
				DefaultContentType,
				null,
				payload,
				risCredential.Timeout,
				risCredential.DisableCertificateAuthentication);

				RISResponse rocRESTResponse = RISHelper.GetRISResponse(sessionWebRequest);
				LogHelper.LogMessage(methodName, string.Format("Received create session web response from {0} ", rocRESTResponse.RequestUrl), LogLevel.INFO, risCredential.Target);
				// The OData-Version header is recorded whenever headers exist, even when the
				// session was not created.
				if (rocRESTResponse.Headers != null)
				{
					risSession.ODataVersion = rocRESTResponse.Headers[ODataVersion];
				}

				// Only 201 Created counts as success; any other status leaves the token and
				// session URL empty, which TestRISSession and CloseRISSession reject.
				if (rocRESTResponse.HttpStatusCode == HttpStatusCode.Created)
				{
					// The token from this header is what later requests send back in X-Auth-Token.
					risSession.X_AUTH_TOKEN = rocRESTResponse.Headers[XAuthTokenHeader];
					risSession.RootUri = string.Format(RedfishRootURLFormat, target);
					// Location holds the URL of the new session resource, later used for the GET
					// test and the DELETE close.
					risSession.SessionURL = rocRESTResponse.Headers[LocationHeader];
					LogHelper.LogMessage(methodName, "RIS session created.", LogLevel.INFO, risCredential.Target);
					// Sends two more GETs with the new session; if they throw, the catch records
					// the error while the token and session URL already stored stay on the
					// session.
					risSession.ResourceDirectory = GetiLOResourceDirectory(risSession);
					LogHelper.LogMessage(methodName, "iLOResourceDirectory information added to RIS session.", LogLevel.INFO, risCredential.Target);
				}
				else
				{
					LogHelper.LogMessage(methodName, string.Format("RIS session creation failed."), LogLevel.INFO, risCredential.Target);
				}

				// Skipped when an exception occurs, so a failed session may have Error set and no
				// RISResponse.
				risSession.RISResponse = rocRESTResponse;
			}
			catch (MissingPropertyException mpe)
			{
				// Validation failures and other exceptions are both stored on the session; nothing
				// is thrown to the caller.
				risSession.Error = mpe;
				LogHelper.LogMessage(methodName, string.Format("Exception: {0}", mpe.Message), LogLevel.ERROR, risCredential.Target);
			}
			catch (Exception e)
			{
				risSession.Error = e;
				LogHelper.LogMessage(methodName, string.Format("Exception: {0}", e.Message), LogLevel.ERROR, risCredential.Target);
			}
			LogHelper.LogMessage(methodName, "End", LogLevel.INFO, risCredential.Target);
			return risSession;
		}

		/// <summary>
		/// Tests the specified rest session.
		/// </summary>
		/// <param name="risSession">RIS session</param>
		/// <returns>true/false</returns>
		private bool TestRISSession(RISSession risSession)
		{
			// Starts false, so any validation failure, exception or non-200 reply reports the
			// session as not alive.
			bool status = false;
			string methodName = MethodInfo.GetCurrentMethod().Name;
			try
			{
				LogHelper.LogMessage(methodName, "Begin", LogLevel.INFO, risSession.Target);
				// Requires the token and session URL set by a successful create; a closed session
				// has both cleared and fails here.
				if (string.IsNullOrWhiteSpace(risSession.X_AUTH_TOKEN))
				{
					throw new MissingPropertyException(PropertyNameHelper.GetPropertyName(() => risSession.X_AUTH_TOKEN));
				}

				if (string.IsNullOrWhiteSpace(risSession.SessionURL))
				{
					throw new MissingPropertyException(PropertyNameHelper.GetPropertyName(() => risSession.SessionURL));
				}

				// Only the token header is sent; no Basic credentials are involved in a test.
				Hashtable requestHeader = new Hashtable();
				requestHeader.Add(XAuthTokenHeader, risSession.X_AUTH_TOKEN);

				LogHelper.LogMessage(methodName, string.Format("Sending test session web request to {0}.", risSession.SessionURL), LogLevel.INFO, risSession.Target);
				HttpWebRequest sessionWebRequest = HttpHelper.CreateWebRequest(risSession.SessionURL,
				HttpMethodType.GET,
				DefaultContentType,
				requestHeader,
				null,
				risSession.Timeout,
				risSession.DisableCertificateAuthentication);

				RISResponse rocRESTResponse = RISHelper.GetRISResponse(sessionWebRequest);
				// Only 200 OK counts as alive; any other status, for example 401 after expiry,
				// returns false with the response kept on the session.
				if (rocRESTResponse.HttpStatusCode == HttpStatusCode.OK)
				{
					status = true;
				}
				LogHelper.LogMessage(methodName, string.Format("IsSessionAlive -> {0}.", status.ToString()), LogLevel.INFO, risSession.Target);
				risSession.RISResponse = rocRESTResponse;
				LogHelper.LogMessage(methodName, string.Format("Received test session response from {0}.", rocRESTResponse.RequestUrl), LogLevel.INFO, risSession.Target);
			}
			catch (Exception e)
			{
				// The exception is kept on the session's Error, so the caller can tell a thrown
				// failure from a plain non-200 reply.
				risSession.Error = e;
				LogHelper.LogMessage(methodName, string.Format("Exception: {0}.", e.Message), LogLevel.INFO, risSession.Target);
			}
			LogHelper.LogMessage(methodName, "End", LogLevel.INFO, risSession.Target);
			return status;
		}

		/// <summary>
		/// Sends a RIS request to the iLO.
		/// </summary>
		/// <param name="risRequest">iLO REST request.</param>
		/// <returns>iLO REST response.</returns>
		private RISResponse SendRISRequest(RISRequest risRequest)
		{
			// Created up front so an exception before any reply still returns an object carrying
			// the Error.
			RISResponse risResponse = new RISResponse();
			string methodName = MethodInfo.GetCurrentMethod().Name;
			try
			{
				LogHelper.LogMessage(methodName, "Begin", LogLevel.INFO, risRequest.Target);
				// Mutates the request: adds auth headers and, unless an absolute URL is already
				// set, fills RelativeTargetURL and AbsoluteTargetURL.
				PreProcessRISRequest(risRequest);
				LogHelper.LogMessage(methodName, string.Format("Sending web request to {0}", risRequest.AbsoluteTargetURL), LogLevel.INFO, risRequest.Target);
				HttpWebRequest webRequest = HttpHelper.CreateWebRequest(risRequest.AbsoluteTargetURL,
				risRequest.HttpMethodType,
				risRequest.ContentType,
				risRequest.Headers,
				risRequest.Payload,
				risRequest.Timeout,
				risRequest.DisableCertificateAuthentication);

				// Raw form bytes are written straight to the request stream after the web request
				// is built.
				if (risRequest.FormData != null)
				{
					// The length is set before the request stream is opened, since HttpWebRequest
					// does not accept a new ContentLength once writing has begun.
					webRequest.ContentLength = risRequest.FormData.Length;
					using (Stream stream = webRequest.GetRequestStream())
					{
						stream.Write(risRequest.FormData, 0, risRequest.FormData.Length);
					}
				}
				// A download path sends the body to that file instead of reading it into the
				// response.
				if (!string.IsNullOrWhiteSpace(risRequest.DownloadResponseFilePath))
				{
					risResponse = RISHelper.DownloadFile(webRequest, risRequest.DownloadResponseFilePath, risRequest.FormData);
				}
				else
				{
					risResponse = RISHelper.GetRISResponse(webRequest);
				}
				LogHelper.LogMessage(methodName, string.Format("Received web response from {0}", risResponse.RequestUrl), LogLevel.INFO, risRequest.Target);
			}
			catch (Exception e)
			{
				// Exceptions are captured on the response instead of thrown; callers in this class
				// check Status for failure and read Error.Message.
				risResponse.Error = e;
				LogHelper.LogMessage(methodName, string.Format("Exception {0}.", e.Message), LogLevel.ERROR, risRequest.Target);
			}
			LogHelper.LogMessage(methodName, "End", LogLevel.INFO, risRequest.Target);
			return risResponse;
		}

		/// <summary>
		/// Populates the authentication information in the rest request object.
		/// </summary>
		/// <param name="risRequest">iLO REST request object.</param>
		/// <exception cref="MissingPropertyException"></exception>
		private void PreProcessRISRequest(RISRequest risRequest)
		{
			// Either a ready absolute URL or a target host is needed; with neither there is
			// nothing to send to.
			if (string.IsNullOrWhiteSpace(risRequest.AbsoluteTargetURL) && string.IsNullOrWhiteSpace(risRequest.Target))
			{
				throw new MissingPropertyException(PropertyNameHelper.GetPropertyName(() => risRequest.Target));
			}

			// Without a token, both username and password must be present so the Basic header can
			// be built.
			if (string.IsNullOrWhiteSpace(risRequest.X_AUTH_TOKEN))
			{
				if (string.IsNullOrWhiteSpace(risRequest.Username) ||
				 string.IsNullOrWhiteSpace(risRequest.Password))
				{
					throw new MissingPropertyException(PropertyNameHelper.GetPropertyName(() => risRequest.RelativeTargetURL));
				}
			}

			// Ensures there is a header table to add auth headers to.
			if (risRequest.Headers == null)
			{
				risRequest.Headers = new Hashtable();
			}

			// A token takes precedence: when both a token and credentials are set, only
			// X-Auth-Token is added and no Basic header is built.
			if (!string.IsNullOrWhiteSpace(risRequest.X_AUTH_TOKEN))
			{
				if (risRequest.Headers.ContainsKey(XAuthTokenHeader))
				{
					risRequest.Headers[XAuthTokenHeader] = risRequest.X_AUTH_TOKEN;
				}
				else
				{
					risRequest.Headers.Add(XAuthTokenHeader, risRequest.X_AUTH_TOKEN);
				}
			}
			else
			{
				// The indexer sets or overwrites the Authorization entry, so a caller-supplied
				// value is replaced.
				string basicAuthentication = GetBasicAuthenticationHeaderValue(risRequest.Username, risRequest.Password);
				risRequest.Headers[BasicAuthorizationHeader] = basicAuthentication;
			}

			// Same IPv6 bracketing as session creation, so a bare IPv6 host forms a valid URL.
			string target = Util.IsIPv6(risRequest.Target) ? risRequest.Target.Contains("]") && risRequest.Target.Contains("[") ? risRequest.Target : $"[{risRequest.Target}]" : risRequest.Target;

			// A caller-supplied absolute URL is used as is, with no prefix stripping or slash
			// handling.
			if (string.IsNullOrWhiteSpace(risRequest.AbsoluteTargetURL))
			{
				switch (risRequest.CommunicationType)
				{
					case RISCommunicationType.Redfish:
						// Strips the Redfish prefix wherever it appears, then trims slashes at
						// both ends: "/redfish/v1/Systems/1/" becomes "Systems/1".
						risRequest.RelativeTargetURL = Regex.Replace(risRequest.RelativeTargetURL, RedfishRootURIRegex, string.Empty, RegexOptions.IgnoreCase)
							.Trim(new char[] { '/' });
						risRequest.RelativeTargetURL = string.Format(RedfishURIFormat, target, risRequest.RelativeTargetURL).TrimEnd(new char[] { '/' }) + '/';
						risRequest.AbsoluteTargetURL = risRequest.RelativeTargetURL.Contains(Query) ? risRequest.RelativeTargetURL.TrimEnd(new char[] { '/' }) : risRequest.RelativeTargetURL;
						break;
					case RISCommunicationType.REST:
						// REST paths are reduced the same way: "/rest/v1/Systems/1" becomes
						// "Systems/1".
						risRequest.RelativeTargetURL = Regex.Replace(risRequest.RelativeTargetURL, RESTRootURIRegex, string.Empty, RegexOptions.IgnoreCase)
							.Trim(new char[] { '/' });
						risRequest.AbsoluteTargetURL = string.Format(RESTURIFormat, target, risRequest.RelativeTargetURL).TrimEnd(new char[] { '/' });
						break;
				}
			}
		}

		/// <summary>
		/// Closes the previously established RIS session.
		/// </summary>
		/// <param name="risSession">ris session instance</param>
		/// <returns>true/false</returns>
		private bool CloseRISSession(RISSession risSession)
		{
			// Starts false so validation failures and exceptions report the session as still open.
			bool status = false;
			string methodName = MethodInfo.GetCurrentMethod().Name;
			try
			{
				LogHelper.LogMessage(methodName, "Begin", LogLevel.INFO, risSession.Target);
				// A session that was never created, or was already closed, has no token and fails
				// here before any request is sent.
				if (string.IsNullOrWhiteSpace(risSession.X_AUTH_TOKEN))
				{
					throw new MissingPropertyException(PropertyNameHelper.GetPropertyName(() => risSession.X_AUTH_TOKEN));
				}

				if (string.IsNullOrWhiteSpace(risSession.SessionURL))
				{
					throw new MissingPropertyException(PropertyNameHelper.GetPropertyName(() => risSession.SessionURL));
				}

				Hashtable requestHeader = new Hashtable();
				requestHeader.Add(XAuthTokenHeader, risSession.X_AUTH_TOKEN);

				LogHelper.LogMessage(methodName, string.Format("Creating close session web request for {0}.", risSession.SessionURL), LogLevel.INFO, risSession.Target);
				HttpWebRequest sessionWebRequest = HttpHelper.CreateWebRequest(risSession.SessionURL,
				HttpMethodType.DELETE,
				DefaultContentType,
				requestHeader,
				null,
				risSession.Timeout,
				risSession.DisableCertificateAuthentication);

				RISResponse rocRESTResponse = RISHelper.GetRISResponse(sessionWebRequest);
				LogHelper.LogMessage(methodName, string.Format("Received close session web response from {0}", rocRESTResponse.RequestUrl), LogLevel.INFO, risSession.Target);
				// 401 also counts as closed, since the server no longer accepts the token, for
				// example after the session expired.
				if (rocRESTResponse.HttpStatusCode == HttpStatusCode.OK || rocRESTResponse.HttpStatusCode == HttpStatusCode.Unauthorized)
				{
					LogHelper.LogMessage(methodName, string.Format("RIS session deleted for {0}.", risSession.SessionURL), LogLevel.INFO, risSession.Target);
					// Clearing the token and URL marks the object as closed; a second close then
					// fails validation instead of sending another DELETE.
					risSession.X_AUTH_TOKEN = null;
					risSession.SessionURL = null;
					status = true;
				}
				else
				{
					LogHelper.LogMessage(methodName, string.Format("RIS session deletion failed for {0}.", risSession.SessionURL), LogLevel.INFO, risSession.Target);
				}
				risSession.RISResponse = rocRESTResponse;
			}
			catch (Exception e)
			{
				// Only the exception is stored; the token and URL stay set, so a later close can
				// be retried.
				risSession.Error = e;
				LogHelper.LogMessage(methodName, string.Format("Exception: {0}.", e.Message), LogLevel.ERROR, risSession.Target);
			}
			LogHelper.LogMessage(methodName, "End", LogLevel.INFO, risSession.Target);
			return status;
		}

		/// <summary>
		/// Gets the authorization header value for basic authentication.
		/// </summary>
		/// <param name="username">iLO username</param>
		/// <param name="password">iLO password</param>
		/// <returns>basic authentication header value</returns>
		private string GetBasicAuthenticationHeaderValue(string username, string password)
		{
			// Encodes "username:password" as ASCII, which turns non-ASCII characters into "?",
			// then Base64: "admin:pw" gives "Basic YWRtaW46cHc=".
			string credentials = Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(string.Format("{0}:{1}", username, password)));
			return string.Format("{0} {1}", BasicAuth, credentials);
		}
		#endregion
	}
}
