/*
 * Returns the server's software inventory as an array of entries, each a set of strings describing
 * one item: index, name, description, version, device context, class and instance, and target
 * identifiers.
 */
namespace DRARORO.iLO.Response.Redfish
{
    using System;

    [Serializable]
	public class ServerSoftwareInventory : ReturnStatus
	{
        #region Fields

        /// <summary>
        /// Set only within this assembly and null until assigned, so callers must handle a null
        /// array as well as an empty one.
        /// </summary>
        public ServerSoftwareInfo[] ServerSoftwareInfo { get; internal set; }

        #endregion

        public override string ToString()
        {
            return this.GetType().FullName;
        }
	}

    public class ServerSoftwareInfo
	{
        #region Fields

        /// <summary>
        /// Instance number of Software Inventory.
        /// </summary>
        public string Index { get; internal set; }

        /// <summary>
        /// Software Description.
        /// </summary>
        public string Description { get; internal set; }

        /// <summary>
        /// Software Name.
        /// </summary>
        public string Name { get; internal set; }

        public string Version { get; internal set; }

        public string DeviceContext { get; internal set; }

        public string DeviceClass { get; internal set; }

        public string DeviceInstance { get; internal set; }

        public string[] Targets { get; internal set; }

        #endregion

        public override string ToString()
        {
            return this.GetType().FullName;
        }
	}
}
