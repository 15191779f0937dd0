/*
 * Plain classes describing an install set, its invoke action and an array of Sequence steps. They
 * have no serializer attributes, so any mapping relies on property names alone.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace DRARORO.iLO.Communication.Redfish.DataEntity
{
    public class AddInstallSet
    {
        public string odatacontext { get; set; }
        public string odataetag { get; set; }
        public string odataid { get; set; }
        public string odatatype { get; set; }
        public string Id { get; set; }
        public InstallSetActions Actions { get; set; }
        /// <summary>
        /// DateTime and bool are value types, so without supplied values Created and Modified stay
        /// DateTime.MinValue and IsRecovery stays false.
        /// </summary>
        public DateTime Created { get; set; }
        public string Description { get; set; }
        public bool IsRecovery { get; set; }
        public DateTime Modified { get; set; }
        public string Name { get; set; }
        public Sequence[] Sequence { get; set; }
    }

    public class InstallSetActions
    {
        public HpecomponentinstallsetInvoke DraroroComponentInstallSetInvoke { get; set; }
    }

    public class HpecomponentinstallsetInvoke
    {
        public string target { get; set; }
    }

    /// <summary>
    /// One step of the set; WaitTimeSeconds is an int count of seconds, and UpdatableBy is a string
    /// array that stays null when not supplied.
    /// </summary>
    public class Sequence
    {
        public string Command { get; set; }
        public string Name { get; set; }
        public int WaitTimeSeconds { get; set; }
        public string Component { get; set; }
        public string Filename { get; set; }
        public string[] UpdatableBy { get; set; }
    }

}
