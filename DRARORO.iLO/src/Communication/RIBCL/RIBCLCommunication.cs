/*
 * Builds RIBCL XML commands for a cmdlet, posts them over HTTP and turns the XML reply into the
 * status message, type and category fields kept by the base class. A static constructor loads two
 * embedded data files once per process. The first is a command template document keyed by cmdlet
 * short name. The second is a mapper that turns cmdlet parameter names and display values into
 * RIBCL names and values. GetRIBCLCommand maps the parameters, picks a template, fills a new
 * RIBCL/LOGIN document from it and serializes it; CreateWebRequest posts that text.
 * ProcessRIBCLResponse parses the reply and sets the status fields, and may call WaitForiLOReset,
 * which polls the device until it answers or a timeout passes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Xml.Linq;
using System.Xml.Serialization;
using DRARORO.Framework.Core;
using DRARORO.Framework.Logging;
using DRARORO.iLO.Common;
using DRARORO.iLO.Communication.RIBCL.DataFile;
using DRARORO.iLO.Response.RIBCL;

namespace DRARORO.iLO.Communication.RIBCL
{
	/// <summary>
	/// This will be responsible for handling all RIBCL calls
	/// </summary>
	class RIBCLCommunication : CommunicationBase
	{
		/// <summary>
		/// Template document shared by every instance; each Cmdlet element has a ShortName and may
		/// have ParameterName and ParameterValue attributes that choose between several templates
		/// for one cmdlet.
		/// </summary>
		internal static XDocument m_RIBCLDocument;
		/// <summary>
		/// Mapper entries shared by every instance; an entry's ShortName may list several short
		/// names separated by commas.
		/// </summary>
		internal static CmdletSet[] m_CmdletParameterMapper;


		/// <summary>
		/// Short names whose built command has empty leaf elements and LOGIN's direct leaf children
		/// removed before it is serialized.
		/// </summary>
		internal List<string> m_CmdletsWithNoEmptyTags = new List<string>() { "Set-AccessSetting" };

		/// <summary>
		/// Initializes a new instance of the <see cref="RIBCLCommunication"/> class.
		/// </summary>
		/// <param name="cmdletRecord">The cmdlet record.</param>
		public RIBCLCommunication(CmdletRecord cmdletRecord)
			: base(cmdletRecord)
		{
			// The connection is looked up under the name of the Connection identifier; without it
			// RibclConnection stays null, and every method below reads it for logging, so a
			// connection must be present before they are called.
			if (cmdletRecord.Parameters.ContainsKey(CmdletParameter.TargetSetIdentifier.Connection.ToString()))
			{
				RibclConnection = cmdletRecord.Parameters[CmdletParameter.TargetSetIdentifier.Connection.ToString()] as RIBCLConnection;
			}
		}

		/// <summary>
		/// Runs once before the type is first used; if loading throws, the runtime wraps it in
		/// TypeInitializationException and the type stays unusable.
		/// </summary>
		static RIBCLCommunication()
		{
			var data = LoadRIBCLData();
			m_RIBCLDocument = data.Item1;
			m_CmdletParameterMapper = data.Item2;
		}

		/// <summary>
		/// Gets or sets the ribcl connection.
		/// </summary>
		/// <value>The ribcl connection.</value>
		public RIBCLConnection RibclConnection
		{
			get;
			set;
		}

		/// <summary>
		/// Creates the web request.
		/// </summary>
		/// <param name="ribclCommand">The ribcl command.</param>
		/// <param name="url">The url.</param>
		/// <param name="cookie">Cookie of the Session.</param>
		/// <returns>HTTP WebRequest Object</returns>
		internal HttpWebRequest CreateWebRequest(string ribclCommand, string url, string cookie = null)
		{
			// Returns a POST request whose body is already written; the caller still calls
			// GetResponse to send it and read the reply.
			HttpWebRequest request = null;
			string methodName = MethodBase.GetCurrentMethod().Name;

			ErrorHandler.LogMessage(RibclConnection.ConnectedVia, methodName, "Begin", Logger.Level.INFO, m_CmdletRecord, false);
			ErrorHandler.LogMessage(RibclConnection.ConnectedVia, methodName, "Creating web request.", Logger.Level.INFO, m_CmdletRecord, true);

			try
			{
				ErrorHandler.LogMessage(RibclConnection.ConnectedVia, methodName, string.Format("Posting ribcl payload to {0}", url), Logger.Level.INFO, m_CmdletRecord, false);
				request = (HttpWebRequest)WebRequest.Create(url);
				if (RibclConnection.DisableCertificateAuthentication)
				{
					// Accepts any server certificate, and only for this request, when the
					// connection asks for certificate checks to be disabled.
					request.ServerCertificateValidationCallback = (param0, param1, param2, param3) => true;
				}
				request.Method = HttpWebRequestMethodType.POST.ToString();
				request.ContentType = "text/xml";

				byte[] data = iLOConstant.EncodingType.GetBytes(ribclCommand);
				// ContentLength is the byte count after encoding, so multi-byte characters are
				// counted correctly; it must be set before the request stream is opened.
				request.ContentLength = data.Length;
				// The connection timeout is in seconds, so a Timeout of 30 becomes 30000
				// milliseconds.
				request.Timeout = Convert.ToInt32(TimeSpan.FromSeconds(RibclConnection.Timeout).TotalMilliseconds);
				// KeepAlive is off, so each request opens its own connection.
				request.KeepAlive = false;
				if (cookie != null)
				{
					request.Headers.Add(HttpRequestHeader.Cookie, cookie);
				}

				ErrorHandler.LogMessage(RibclConnection.ConnectedVia, methodName, "Writting request stream.", Logger.Level.INFO, m_CmdletRecord, true);
				// Opening the request stream connects to the device, so a network failure shows up
				// here and is rethrown unchanged by the catch below.
				using (Stream stream = request.GetRequestStream())
				{
					stream.Write(data, 0, data.Length);
				}

				ErrorHandler.LogMessage(RibclConnection.ConnectedVia, methodName, "End", Logger.Level.INFO, m_CmdletRecord, false);

				return request;
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// Gets the RIBCL command.
		/// </summary>
		/// <returns></returns>
		internal string GetRIBCLCommand()
		{
			// Order matters: parameters are mapped to RIBCL names first, then the template is
			// chosen and filled with them, and the string is then passed through the base class's
			// ReplaceAppendedInput.
			string methodName = MethodBase.GetCurrentMethod().Name;
			ErrorHandler.LogMessage(RibclConnection.ConnectedVia, methodName, "Begin", Logger.Level.INFO, m_CmdletRecord, false);
			ErrorHandler.LogMessage(RibclConnection.ConnectedVia, methodName, "Mapping parameter names to its respective RIBCL names.", Logger.Level.INFO, m_CmdletRecord, false);
			Dictionary<string, object> ribclParameterRecord = GetRIBCLName();

			ErrorHandler.LogMessage(RibclConnection.ConnectedVia, methodName, "Getting the actual RIBCL command for the Cmdlet from XML.", Logger.Level.INFO, m_CmdletRecord, false);
			List<XElement> ribclCommandXml = GetRIBCLCmdFromXML();

			ErrorHandler.LogMessage(RibclConnection.ConnectedVia, methodName, "Constructing RIBCL command with the parameters given.", Logger.Level.INFO, m_CmdletRecord, false);
			var ribclDocument = ConstructRIBCLCommand(ribclParameterRecord, ribclCommandXml);


			if (m_CmdletsWithNoEmptyTags.Contains(m_CmdletShortName))
			{
				// Removes leaves written as an open and close pair with no value, such as
				// containers created with empty content that received nothing; self-closing leaves
				// such as <X/> stay.
				ribclDocument.Descendants().Where(e => !e.HasElements && !e.IsEmpty && string.IsNullOrEmpty(e.Value)).Remove();
				// Then drops any leaf left directly under LOGIN, such as a container whose
				// children were all removed.
				ribclDocument.Descendants().Where(e => !e.HasElements && e.Parent.Name.LocalName == "LOGIN").Remove();
			}

			string ribcl = ribclDocument.ToString();
			ribcl = ReplaceAppendedInput(ribcl);

			ErrorHandler.LogMessage(RibclConnection.ConnectedVia, methodName, "End", Logger.Level.INFO, m_CmdletRecord, false);
			return ribcl;
		}

		/// <summary>
		/// Gets the RIBCL command from the XML.
		/// </summary>
		/// <returns></returns>
		private List<XElement> GetRIBCLCmdFromXML()
		{
			XElement ribclCommandXmlElement = null;
			// Template elements are matched by ShortName ignoring case.
			var cmdletElement = m_RIBCLDocument.Descendants("Cmdlet").Where(x => string.Equals((string)x.Attribute("ShortName"), m_CmdletShortName, StringComparison.InvariantCultureIgnoreCase));

			// A single match is used as is, whatever parameters it names.
			if (cmdletElement.Count() == 1)
			{
				ribclCommandXmlElement = cmdletElement.FirstOrDefault();
			}
			else
			{
				// Several matches mean variants; they are told apart by their ParameterName and
				// ParameterValue attributes.
				var paramNames = cmdletElement.Where(cmdlet => ((string)cmdlet.Attribute("ParameterName")) != null).Select(cmdlet => cmdlet.Attribute("ParameterName").Value).ToList();
				var paramValues = cmdletElement.Where(cmdlet => ((string)cmdlet.Attribute("ParameterValue")) != null).Select(cmdlet => cmdlet.Attribute("ParameterValue").Value).ToList();

				// If the cmdlet got any parameter named by a variant, the first such name is used.
				// When variants carry values, the first variant whose ParameterValue contains that
				// parameter's value text, ignoring case, is chosen; otherwise the variant with
				// that ParameterName is chosen.
				if (paramNames.Any(param => m_CmdletRecord.Parameters.ContainsKey(param.ToString())))
				{
					var matchedParamName = paramNames.Where(name => m_CmdletRecord.Parameters.ContainsKey(name)).FirstOrDefault();

					if (paramValues.Count != 0)
					{
						ribclCommandXmlElement = cmdletElement.Where(cmdlet => ((string)cmdlet.Attribute("ParameterValue")).Contains(m_CmdletRecord.Parameters[matchedParamName].ToString(), StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault();
					}
					else
					{
						ribclCommandXmlElement = cmdletElement.Where(cmdlet => ((string)cmdlet.Attribute("ParameterName")).Equals(matchedParamName)).FirstOrDefault();
					}
				}
				else
				{
					// With no matching parameter, the variant without a ParameterName is the
					// default.
					ribclCommandXmlElement = cmdletElement.Where(cmdlet => string.IsNullOrEmpty(((string)cmdlet.Attribute("ParameterName")))).FirstOrDefault();
				}
			}

			// A template must have been found here. Returns every element below LOGIN in document
			// order, so each parent comes before its children; ConstructRIBCLCommand relies on
			// this order.
			var ribclCommandXml = ribclCommandXmlElement.Descendants(RIBCLTagNames.LOGIN.ToString()).Descendants().ToList();
			return ribclCommandXml;
		}

		/// <summary>
		/// Constructs the RIBCL command.
		/// </summary>
		/// <param name="ribclParameterRecord">The ribcl parameter record.</param>
		/// <param name="xElement">The XML elements.</param>
		/// <returns></returns>
		private XDocument ConstructRIBCLCommand(Dictionary<string, object> ribclParameterRecord, List<XElement> xElement)
		{
			// Walks the flattened template list and rebuilds it under a new RIBCL/LOGIN root.
			// Elements with children become containers; each leaf is attached to the latest
			// container or to the first element in the document with its template parent's name.
			string methodName = MethodBase.GetCurrentMethod().Name;
			ErrorHandler.LogMessage(RibclConnection.ConnectedVia, methodName, "Begin", Logger.Level.INFO, m_CmdletRecord, false);
			ErrorHandler.LogMessage(RibclConnection.ConnectedVia, methodName, "Constructing Root elements susch as RIBCL and Login elements.", Logger.Level.INFO, m_CmdletRecord, false);

			XDocument ribclDocument = CreateRIBCLRootElement();

			ErrorHandler.LogMessage(RibclConnection.ConnectedVia, methodName, "Looping through descendant nodes and constructing the command.", Logger.Level.INFO, m_CmdletRecord, false);

			XElement xmlElementLocal = null;
			XElement ribclChildElement = null;

			foreach (var element in xElement)
			{
				if (element.HasElements)
				{
					// String content makes the container serialize as an open and close pair
					// rather than self-closing.
					ribclChildElement = new XElement(element.Name.LocalName, string.Empty);
					foreach (var attribute in element.Attributes())
					{
						// Each attribute value may be replaced by the record entry named element,
						// underscore, attribute; for example, attribute MODE on element A looks up
						// "A_MODE", otherwise the template value stays.
						var ribclAttributeValue = ribclParameterRecord.ContainsKey(element.Name.LocalName + "_" + attribute.Name.LocalName) ? ribclParameterRecord[element.Name.LocalName + "_" + attribute.Name.LocalName].ToString() : attribute.Value;
						ribclChildElement.Add(new XAttribute(attribute.Name, ribclAttributeValue));
					}

					// Containers whose name contains "_INFO" go straight under LOGIN. Others go
					// under their template parent when it sits directly under LOGIN, or else under
					// the child of RIB_INFO with that name.
					if (element.Name.LocalName.Contains(RIBCLTagNames._INFO.ToString()))
					{
						ribclDocument.Element(RIBCLTagNames.RIBCL.ToString()).Element(RIBCLTagNames.LOGIN.ToString()).Add(ribclChildElement);
					}
					else if (ribclDocument.Element(RIBCLTagNames.RIBCL.ToString()).Element(RIBCLTagNames.LOGIN.ToString()).Element(element.Parent.Name.LocalName) != null)
					{
						ribclDocument.Element(RIBCLTagNames.RIBCL.ToString()).Element(RIBCLTagNames.LOGIN.ToString()).Element(element.Parent.Name.LocalName).Add(ribclChildElement);
					}
					else
					{
						ribclDocument.Element(RIBCLTagNames.RIBCL.ToString()).Element(RIBCLTagNames.LOGIN.ToString()).Element(RIBCLTagNames.RIB_INFO.ToString()).Element(element.Parent.Name.LocalName).Add(ribclChildElement);
					}
				}
				else
				{
					// Leaves with two or more attributes go to the multi-attribute path; those
					// with zero or one attribute go to the single-attribute path.
					if (element.Attributes().Count() > 1)
					{
						xmlElementLocal = ProcessMultiAttributeElement(ribclParameterRecord, ref ribclChildElement, element);
					}
					else
					{
						xmlElementLocal = ProcessSingleAttributeElement(ribclParameterRecord, ref ribclChildElement, element);
					}

					// When the leaf belongs to the latest container it is added there; Add ignores
					// null, so a leaf that produced nothing disappears.
					if (element.Parent.Name.LocalName.Equals(ribclChildElement.Name.LocalName))
					{
						ribclChildElement.Add(xmlElementLocal);
						xmlElementLocal = null;
						continue;
					}

					if (xmlElementLocal != null)
					{
						// Otherwise the leaf goes under the first element in the document with its
						// template parent's name, such as LOGIN.
						var element1 = ribclDocument.Descendants(element.Parent.Name.LocalName).FirstOrDefault();
						element1.Add(xmlElementLocal);
					}
				}
			}

			ErrorHandler.LogMessage(RibclConnection.ConnectedVia, methodName, "End", Logger.Level.INFO, m_CmdletRecord, false);
			return ribclDocument;
		}

		/// <summary>
		/// Processes the multi attribute element.
		/// </summary>
		/// <param name="ribclParameterRecord">The ribcl parameter record.</param>
		/// <param name="ribclChildElement">The ribcl child element.</param>
		/// <param name="element">The element.</param>
		/// <returns></returns>
		private XElement ProcessMultiAttributeElement(Dictionary<string, object> ribclParameterRecord, ref XElement ribclChildElement, XElement element)
		{
			// The array check uses only the first attribute's key, for example "A_NAME" for
			// element A whose first attribute is NAME. An array value yields one element per
			// entry, added straight to the container, and null is returned so the caller adds
			// nothing more.
			XElement xmlElementLocal = null;
			var attributeName = element.Name.LocalName + "_" + element.Attributes().First().Name.LocalName;
			if (ribclParameterRecord.ContainsKey(attributeName) && ribclParameterRecord[attributeName].GetType().IsArray)
			{
				var tempXelementArray = ConstructXElementArray(ribclParameterRecord, element, attributeName);
				foreach (var item in tempXelementArray)
				{
					ribclChildElement.Add(item);
				}
			}
			else
			{
				xmlElementLocal = new XElement(element.Name.LocalName);
				foreach (var attribute in element.Attributes())
				{
					var attributeNameLocal = element.Name.LocalName + "_" + attribute.Name.LocalName;
					// An attribute is kept only if the record supplies a value or the template has
					// a non-empty default; if none is kept, the element is returned as null and
					// dropped.
					if (ribclParameterRecord.ContainsKey(attributeNameLocal) || !string.IsNullOrEmpty(attribute.Value))
					{
						var attributeValue = ribclParameterRecord.ContainsKey(attributeNameLocal) ? ribclParameterRecord[attributeNameLocal].ToString() : attribute.Value;
						xmlElementLocal.Add(new XAttribute(attribute.Name, attributeValue));
					}
				}

				if (!xmlElementLocal.HasAttributes)
				{
					xmlElementLocal = null;
				}
			}

			return xmlElementLocal;
		}

		/// <summary>
		/// Creates the RIBCL root element.
		/// </summary>
		/// <returns>XML document with RIBCL and login as root</returns>
		private XDocument CreateRIBCLRootElement()
		{
			// The LOGIN element carries the connection's username and password as attributes, so
			// every command built here holds the credentials.
			XDocument ribclDocument = new XDocument();

			ribclDocument.Add(new XElement(RIBCLTagNames.RIBCL.ToString(), new XAttribute(RIBCLAttributeNames.VERSION.ToString(), "2.30")));

			var ribclLoginElement = new XElement(RIBCLTagNames.LOGIN.ToString(), new XAttribute(RIBCLAttributeNames.USER_LOGIN.ToString(), RibclConnection.Username), new XAttribute(RIBCLAttributeNames.PASSWORD.ToString(), RibclConnection.Password));

			ribclDocument.Element(RIBCLTagNames.RIBCL.ToString()).Add(ribclLoginElement);

			return ribclDocument;
		}

		/// <summary>
		/// Processes the single attribute element.
		/// </summary>
		/// <param name="ribclParameterRecord">The ribcl parameter record.</param>
		/// <param name="ribclChildElement">The ribcl child element.</param>
		/// <param name="element">The element.</param>
		/// <returns></returns>
		private XElement ProcessSingleAttributeElement(Dictionary<string, object> ribclParameterRecord, ref XElement ribclChildElement, XElement element)
		{
			// Chooses by whether the template leaf has content and whether the record has a key
			// equal to the element name. Content with a key has its content replaced; content
			// without a key returns null and the leaf is dropped; self-closing leaves are handled
			// below.
			XElement xelementLocal = null;
			if ((!element.IsEmpty) && (ribclParameterRecord.ContainsKey(element.Name.LocalName)))
			{
				if (element.DescendantNodes().OfType<XCData>().Count() != 0)
				{
					XCData xCData = element.DescendantNodes().OfType<XCData>().FirstOrDefault();

					// This sets the value on the CDATA node inside the shared template document;
					// the new element gets a copy, because a node that already has a parent is
					// cloned when it is added.
					xCData.Value = ribclParameterRecord[element.Name.LocalName].ToString();
					xelementLocal = new XElement(element.Name.LocalName, xCData);
				}
				else
				{
					xelementLocal = new XElement(element.Name.LocalName, ribclParameterRecord[element.Name.LocalName]);
				}
			}
			else if ((!element.IsEmpty) && (!ribclParameterRecord.ContainsKey(element.Name.LocalName)))
			{
				return xelementLocal;
			}
			else
			{
				if (element.Attributes().Count() == 0)
				{
					// A self-closing leaf with no attributes, usually a bare command, is emitted
					// as it is.
					xelementLocal = new XElement(element.Name.LocalName);
				}
				else
				{
					// An array stored under the element name yields one element per entry, added
					// to the container, and the method then returns null.
					if (ribclParameterRecord.ContainsKey(element.Name.LocalName) && ribclParameterRecord[element.Name.LocalName].GetType().IsArray)
					{
						var tempXelementArray = ConstructXElementArray(ribclParameterRecord, element, element.Name.LocalName);
						foreach (var item in tempXelementArray)
						{
							ribclChildElement.Add(item);
						}
					}
					else
					{
						// Only elements with at most one attribute reach here, so this loop makes
						// at most one element. The value is taken first from the element-name key,
						// then from element_attribute, then from the attribute name, and last from
						// the template default.
						foreach (var attribute in element.Attributes())
						{
							var attributeNameLocal = element.Name.LocalName + "_" + attribute.Name.LocalName;
							if (ribclParameterRecord.ContainsKey(attribute.Name.LocalName) || ribclParameterRecord.ContainsKey(element.Name.LocalName) || ribclParameterRecord.ContainsKey(attributeNameLocal) || !string.IsNullOrEmpty(attribute.Value))
							{
								var attributeValue = ribclParameterRecord.ContainsKey(element.Name.LocalName) ? ribclParameterRecord[element.Name.LocalName].ToString()
													: ribclParameterRecord.ContainsKey(attributeNameLocal) ? ribclParameterRecord[attributeNameLocal].ToString()
													: ribclParameterRecord.ContainsKey(attribute.Name.LocalName) ? ribclParameterRecord[attribute.Name.LocalName].ToString()
													: attribute.Value;

								xelementLocal = new XElement(element.Name.LocalName, new XAttribute(attribute.Name, attributeValue));
							}
						}
					}
				}
			}

			return xelementLocal;
		}
		/// <summary>
		/// Constructs the x element array.
		/// </summary>
		/// <param name="ribclParameterRecord">The ribcl parameter record.</param>
		/// <param name="element">The element.</param>
		/// <param name="ribclArrayTagName">Name of the ribcl array tag.</param>
		/// <returns></returns>
		private XElement[] ConstructXElementArray(Dictionary<string, object> ribclParameterRecord, XElement element, string ribclArrayTagName)
		{
			// The element count is the length of the value read as a string array; for example,
			// three entries give three copies of the template element.
			string[] values = ribclParameterRecord[ribclArrayTagName] as string[];
			XElement[] tempXelementArray = new XElement[values.Length];

			for (int i = 0; i < values.Length; i++)
			{
				tempXelementArray[i] = new XElement(element.Name.LocalName);
			}

			var attributeNames = element.Attributes().Select(x => x.Name.ToString()).ToArray();
			// Each attribute takes per-entry values from element_attribute if present, else from
			// the element-name key, else the template default is copied onto every copy.
			for (int i = 0; i < attributeNames.Length; i++)
			{
				var attributeName = element.Name.LocalName + "_" + attributeNames[i];
				if (ribclParameterRecord.ContainsKey(attributeName))
				{
					GetXElementArray(ribclParameterRecord, ref tempXelementArray, attributeNames[i], attributeName);
				}
				else if (ribclParameterRecord.ContainsKey(element.Name.LocalName))
				{
					GetXElementArray(ribclParameterRecord, ref tempXelementArray, attributeNames[i], element.Name.LocalName);
				}
				else
				{
					for (int j = 0; j < tempXelementArray.Length; j++)
					{
						tempXelementArray[j].Add(new XAttribute(attributeNames[i], element.Attribute(attributeNames[i]).Value));
					}
				}
			}

			return tempXelementArray;
		}

		/// <summary>
		/// Gets the x element array.
		/// </summary>
		/// <param name="ribclParameterRecord">The ribcl parameter record, contains RIBCL parameter name and values.</param>
		/// <param name="tempXelementArray">temp xml element array.</param>
		/// <param name="attributeName">Name of the attribute.</param>
		/// <param name="ribclName">Name of the ribcl.</param>
		private static void GetXElementArray(Dictionary<string, object> ribclParameterRecord, ref XElement[] tempXelementArray, string attributeName, string ribclName)
		{
			// Entry i goes onto element i, so each array must have at least as many entries as
			// there are elements. Only string[] and int[] are handled; any other array type adds
			// no attribute.
			if (ribclParameterRecord[ribclName].GetType() == typeof(string[]))
			{
				string[] value = ribclParameterRecord[ribclName] as string[];

				for (int i = 0; i < tempXelementArray.Length; i++)
				{
					tempXelementArray[i].Add(new XAttribute(attributeName, value[i]));
				}
			}
			else if (ribclParameterRecord[ribclName].GetType() == typeof(int[]))
			{
				int[] value = ribclParameterRecord[ribclName] as int[];
				for (int i = 0; i < tempXelementArray.Length; i++)
				{
					tempXelementArray[i].Add(new XAttribute(attributeName, value[i]));
				}
			}
		}

		/// <summary>
		/// Gets the RIBCL parameter names(RIBCL name) as dictionary from Cmdlet name and cmdlet parameter names.
		/// </summary>
		/// <returns></returns>
		private Dictionary<string, object> GetRIBCLName()
		{
			// Keys ignore case. A mapper entry matches when its comma-separated ShortName list
			// contains the cmdlet's short name, compared in lower case.
			Dictionary<string, object> parameterRecord = new Dictionary<string, object>(StringComparer.InvariantCultureIgnoreCase);
			var cmdletElement = m_CmdletParameterMapper.Where(x => x.ShortName.ToLower().Split(',').Contains(m_CmdletShortName.ToLower())).FirstOrDefault();

			// The parameter list is copied first; Connection and OutputType are never sent as
			// RIBCL values.
			foreach (var parameter in m_CmdletRecord.Parameters.ToList())
			{
				if (parameter.Key == CommonInputParameter.Connection.ToString() || parameter.Key == CommonInputParameter.OutputType.ToString()) continue;

				// With a mapper entry, only parameters it lists are passed on, under their
				// RIBCLName; unlisted ones are dropped. Two parameters mapped to the same
				// RIBCLName make Add throw ArgumentException.
				if (cmdletElement != null)
				{
					var parameterElement = cmdletElement.Parameter.Where(x => x.Name == parameter.Key).FirstOrDefault();

					if ((parameter.Value.GetType().IsArray) && (parameterElement != null))
					{
						if (parameterElement.ParameterValueMap == null)
						{
							parameterRecord.Add(parameterElement.RIBCLName, parameter.Value);
						}
						else
						{

							// Display names are replaced by ValueName in place, in the same array
							// the cmdlet record holds; an entry with no match becomes null.
							var parameterValue = parameter.Value as string[];

							for (int index = 0; index < parameterValue.Length; index++)
							{
								var ribclValue = parameterElement.ParameterValueMap.Where(x => x.ValueDisplayName.Equals(parameterValue[index].ToString(), StringComparison.InvariantCultureIgnoreCase)).Select(x => x.ValueName).FirstOrDefault();
								parameterValue[index] = ribclValue;
							}

							parameterRecord.Add(parameterElement.RIBCLName, parameterValue);

						}
					}
					else
					{
						string parameterValue = parameter.Value.ToString();

						if (parameterElement != null)
						{
							// A scalar display value is translated when the map has it, for
							// example a display name to its ValueName; otherwise its text is sent
							// unchanged.
							if ((parameterElement.ParameterValueMap != null) && (parameterElement.ParameterValueMap.Any(x => x.ValueDisplayName.Equals(parameterValue, StringComparison.InvariantCultureIgnoreCase))))
							{
								parameterValue = parameterElement.ParameterValueMap.Where(x => x.ValueDisplayName.Equals(parameterValue, StringComparison.InvariantCultureIgnoreCase)).Select(x => x.ValueName).FirstOrDefault();
							}
							parameterRecord.Add(parameterElement.RIBCLName, parameterValue);
						}
					}
				}
				else
				{
					// With no mapper entry, every parameter is passed under its own name as text.
					parameterRecord.Add(parameter.Key, parameter.Value.ToString());
				}
			}
			return parameterRecord;
		}

		/// <summary>
		/// Processes the RIBCL response.
		/// </summary>
		/// <param name="ribcl">The ribcl.</param>
		internal XDocument ProcessRIBCLResponse(string ribcl)
		{
			string methodName = MethodBase.GetCurrentMethod().Name;

			ErrorHandler.LogMessage(RibclConnection.ConnectedVia, methodName, "Begin", Logger.Level.INFO, m_CmdletRecord, false);
			List<string> messages = new List<string>();
			// The reply may hold several RIBCL documents one after another. Every XML declaration
			// and RIBCL open and close tag is stripped, and the rest is wrapped in one root so it
			// parses as a single document.
			ribcl = RemoveSpecialCharacters(ribcl);

			ribcl = ribcl.Replace("<?xml version=\"1.0\"?>", string.Empty).Replace("</RIBCL>", string.Empty);
			// Matches open tags such as <RIBCL VERSION="2.23">: one digit, any character, then two
			// digits.
			ribcl = Regex.Replace(ribcl, "<RIBCL VERSION=\"\\d.\\d{2}\">", string.Empty);
			ribcl = "<?xml version=\"1.0\"?><RIBCL Version=\"2.22\">" + ribcl + "</RIBCL>";
			XDocument ribclXML = null;
			try
			{
				ribclXML = XDocument.Parse(ribcl);
			}
			catch (System.Exception ex)
			{
				// Unparsable XML sets ERROR with the parser message, and null is returned.
				m_StatusMessage.Append(string.Format(ResourceStringHandler.GetString("MSG_ERROR_INVALID_XML")));

				m_StatusMessage.Append("\n" + ex.Message);
				m_StatusCategory = StatusCategory.General;
				m_StatusType = StatusType.ERROR;

				return ribclXML;
			}

			// Success entries with status 0x0000 and message "No error" are removed, so any
			// RESPONSE left needs reporting.
			ribclXML.Descendants(RIBCLTagNames.RIBCL.ToString()).Descendants().Where(x => (string)x.Attribute(RIBCLAttributeNames.STATUS.ToString()) == "0x0000" && (string)x.Attribute(RIBCLAttributeNames.MESSAGE.ToString()) == "No error").Remove();

			ErrorHandler.LogMessage(RibclConnection.ConnectedVia, methodName, "Checking for RIBCL errors in the response and creating the error object if any.", Logger.Level.INFO, m_CmdletRecord, false);

			// A non-zero status on any remaining RESPONSE sets ERROR. Otherwise Caution or Warning
			// text sets WARNING, or else INFORMATION unless WARNING is already set. Each RESPONSE
			// must carry MESSAGE and STATUS attributes.
			if (ribclXML.Descendants(RIBCLTagNames.RESPONSE.ToString()).Any())
			{
				messages = ribclXML.Descendants(RIBCLTagNames.RESPONSE.ToString()).Select(s => s.Attribute(RIBCLAttributeNames.MESSAGE.ToString()).Value).ToList();

				m_StatusMessage.Append("\n" + string.Join("\n", messages));

				if (ribclXML.Descendants(RIBCLTagNames.RESPONSE.ToString()).Select(s => s.Attribute(RIBCLAttributeNames.STATUS.ToString())).Any(x => !x.Value.Equals("0x0000")))
				{
					m_StatusType = StatusType.ERROR;
				}
				else if (m_StatusType != StatusType.ERROR && messages.Any(x => x.Contains("Caution") || x.Contains("Warning")))
				{
					m_StatusType = StatusType.WARNING;
				}
				else if (m_StatusType != StatusType.WARNING)
				{
					m_StatusType = StatusType.INFORMATION;
				}

				SetStatusCategory(string.Join("\n", messages));

				// RESPONSE elements directly under the root are removed, so the returned document
				// holds only data.
				ribclXML.Descendants(RIBCLTagNames.RIBCL.ToString()).Elements(RIBCLTagNames.RESPONSE.ToString()).Remove();
			}
			else if (ribclXML.Descendants(RIBCLTagNames.INFORM.ToString()).Any())
			{
				messages = ribclXML.Descendants(RIBCLTagNames.INFORM.ToString()).Select(s => s.Value).ToList();
				m_StatusMessage.Append("\n" + string.Join("\n", messages));
				m_StatusType = StatusType.INFORMATION;

				SetStatusCategory(string.Join("\n", messages));
			}
			else if (m_StatusType != StatusType.WARNING)
			{
				// With nothing to report the result is OK, unless WARNING was already set.
				m_StatusType = StatusType.OK;
			}

			ErrorHandler.LogMessage(RibclConnection.ConnectedVia, methodName, "End", Logger.Level.INFO, m_CmdletRecord, false);

			return ribclXML;
		}

		private void SetStatusCategory(string message)
		{
			// The joined message text is matched to a category by its description through Utility;
			// categories not listed leave the fields unchanged.
			var errorCategory = Utility.GetValueFromDescription<RIBCLErrorCategory>(message.ToString());

			switch (errorCategory)
			{
				case RIBCLErrorCategory.Default:
					m_StatusCategory = StatusCategory.General;
					break;
				case RIBCLErrorCategory.InsufficientPrivilege:
					m_StatusCategory = StatusCategory.Privilege;
					break;
				case RIBCLErrorCategory.FeatureSupportability:
					m_StatusCategory = StatusCategory.FeatureSupportability;
					break;
				case RIBCLErrorCategory.DHCPDisabled:
					m_StatusCategory = StatusCategory.General;
					m_StatusType = StatusType.INFORMATION;
					break;
				case RIBCLErrorCategory.ResetInProgress:
				case RIBCLErrorCategory.FirmwareFlashInProgress:
					// While a reset or firmware flash runs, the device is polled. If it comes
					// back, the collected message is cleared; if not, the result is a general
					// WARNING.
					bool resetDone = WaitForiLOReset(RibclConnection);
					if (!resetDone)
					{
						m_StatusType = StatusType.WARNING;
						m_StatusCategory = StatusCategory.General;
					}
					else
					{
						m_StatusMessage.Clear();
					}
					break;
				case RIBCLErrorCategory.GeneratingCertificate:
					m_StatusCategory = StatusCategory.General;
					m_StatusType = StatusType.INFORMATION;
					break;
				case RIBCLErrorCategory.SystemPoweredOff:
				case RIBCLErrorCategory.SystemPoweredON:
					m_StatusCategory = StatusCategory.General;
					m_StatusType = StatusType.INFORMATION;
					break;
				case RIBCLErrorCategory.DirectoryTestNotRunning:
					m_StatusType = StatusType.ERROR;
					break;
				default:
					return;
			}
		}

		internal static Tuple<XDocument, CmdletSet[]> LoadRIBCLData()
		{
			Cmdlets cmdletData = null;
			CmdletSet[] cmdletParameterMapper = null;

			// The template file is loaded without a schema; the mapper file is loaded with its XSD
			// and deserialized into Cmdlets.
			var xmlReader = Utility.LoadEmbeddedResource("DRARORO.iLO.Communication.RIBCL.DataFile.RIBCLCommand.xml", string.Empty);
			var ribclCmdDataXml = XDocument.Load(xmlReader);

			xmlReader = Utility.LoadEmbeddedResource("DRARORO.iLO.Communication.RIBCL.DataFile.ParameterMapper.xml", "DRARORO.iLO.Communication.RIBCL.DataFile.ParameterMapper.xsd");
			XmlSerializer serializer = new XmlSerializer(typeof(Cmdlets));
			cmdletData = (Cmdlets)serializer.Deserialize(xmlReader);

			if (cmdletData != null)
			{
				cmdletParameterMapper = cmdletData.Cmdlet;
			}

			return new Tuple<XDocument, DRARORO.iLO.Communication.RIBCL.DataFile.CmdletSet[]>(ribclCmdDataXml, cmdletParameterMapper);
		}

		/// <summary>
		/// Waits for i lo reset.
		/// </summary>
		/// <param name="ribclConnection">The ribcl connection.</param>
		/// <returns>return value is set to true if iLO reset is done</returns>
		internal bool WaitForiLOReset(RIBCLConnection ribclConnection)
		{
			// A zero iLOResetWaitTimeout turns waiting off and returns false.
			bool resetDone = false;

			if (ribclConnection.iLOResetWaitTimeout != 0)
			{
				var iLOUrl = Utility.FormatURL(RibclConnection.IP, RibclConnection.Hostname, "https://{0}/ribcl", RibclConnection.DisableCertificateAuthentication);

				HttpWebResponse webResponse = null;
				HttpWebRequest webRequest = null;
				DateTime startTime = DateTime.Now;

				// Elapsed time is rounded to whole seconds. For a timeout of 60, attempts come
				// about every 10 seconds plus the request time until roughly 60 seconds pass or a
				// response arrives.
				while (Convert.ToInt32(DateTime.Now.Subtract(startTime).TotalSeconds) < ribclConnection.iLOResetWaitTimeout && webResponse == null)
				{
					try
					{
						// With a timeout of 10 seconds or less there is no pause, so attempts
						// repeat back to back.
						if (ribclConnection.iLOResetWaitTimeout > 10) // No need to check if timeout is less than 10 seconds
						{
							System.Threading.Thread.Sleep(10000);
						}

						webRequest = CreateWebRequest("<RIBCL VERSION=\"2.30\">\r\n\t\t\t<LOGIN USER_LOGIN = \"{0}\" PASSWORD = \"{1}\">\r\n\t\t\t\t<SERVER_INFO MODE = \"READ\">\r\n\t\t\t\t\t<GET_SERVER_NAME/>\r\n\t\t\t\t</SERVER_INFO >\r\n\t\t\t</LOGIN >\r\n\t\t\t</RIBCL>", iLOUrl, null);

						// GetResponse throws on error status codes, so only a successful reply
						// ends the loop; every exception is swallowed and the attempt is retried.
						webResponse = (HttpWebResponse)webRequest.GetResponse();
					}
					catch { }
				}

				// The reply body is never read; getting a response is enough, and the response is
				// closed to free the connection.
				if (webResponse != null)
				{
					resetDone = true;
					webResponse.Close();
				}
			}

			return resetDone;
		}
	}
}
