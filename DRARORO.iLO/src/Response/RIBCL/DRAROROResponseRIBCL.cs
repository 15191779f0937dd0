/*
 * Data classes for replies parsed from RIBCL, holding user rights, single sign-on certificate
 * records and temperature readings as strings or nullable ints. The Redfish namespace extends
 * Privilige, SSOServer, UserDetail, UserInfo and Temperature from here by inheritance; these
 * classes supply the common fields. UserInfo derives from ReturnStatus and describes a single
 * user, while UserDetail has the same seven fields without that base.
 */
using System;

namespace DRARORO.iLO.Response.RIBCL
{
	#region RIBCL Response Parsing Models

	[Serializable]
	public class UserDetail
	{
		public string LoginName { get; internal set; }
		public string UserName { get; internal set; }
		public string iLOConfigPrivilege { get; internal set; }
		public string RemoteConsolePrivilege { get; internal set; }
		public string UserConfigPrivilege { get; internal set; }
		public string VirtualPowerAndResetPrivilege { get; internal set; }
		public string VirtualMediaPrivilege { get; internal set; }

		public override string ToString()
		{
			return GetType().FullName;
		}
	}

	[Serializable]
	public class UserInfo : ReturnStatus
	{
		public string LoginName { get; internal set; }
		public string UserName { get; internal set; }
		public string iLOConfigPrivilege { get; internal set; }
		public string RemoteConsolePrivilege { get; internal set; }
		public string UserConfigPrivilege { get; internal set; }
		public string VirtualPowerAndResetPrivilege { get; internal set; }
		public string VirtualMediaPrivilege { get; internal set; }

		public override string ToString()
		{
			return GetType().FullName;
		}
	}

	/// <summary>
	/// Privilege settings as strings; unlike UserDetail it has a LoginPrivilege field and carries
	/// no login or user names.
	/// </summary>
	public class Privilige
	{
		public string iLOConfigPrivilege { get; internal set; }
		public string LoginPrivilege { get; internal set; }
		public string RemoteConsolePrivilege { get; internal set; }
		public string UserConfigPrivilege { get; internal set; }
		public string VirtualPowerAndResetPrivilege { get; internal set; }
		public string VirtualMediaPrivilege { get; internal set; }
	}

	public class SSOServer
	{
		/// <summary>
		/// Index is nullable, so a record without a position reads null rather than 0; the validity
		/// dates and the certificate remain unparsed strings.
		/// </summary>
		public int? Index { get; internal set; }
		public string IssuedTo { get; internal set; }
		public string IssuedBy { get; internal set; }
		public string ValidFrom { get; internal set; }
		public string ValidUntil { get; internal set; }
		public string Certificate { get; internal set; }

		public override string ToString()
		{
			return GetType().FullName;
		}
	}

	public class Temperature
	{
		public string Name { get; internal set; }
		public string Location { get; internal set; }
		public string State { get; internal set; }
		/// <summary>
		/// Readings and thresholds are nullable whole numbers; null marks a value the reply left
		/// out, which keeps it apart from a real reading of 0.
		/// </summary>
		public int? CurrentReadingCelsius { get; internal set; }
		public int? SensorNumber { get; internal set; }
		public int? UpperThresholdCritical { get; internal set; }
		public int? UpperThresholdFatal { get; internal set; }

		public override string ToString()
		{
			return GetType().FullName;
		}
	}
	#endregion RIBCL Parsing Models
}
