/*
 * Defines an attribute holding one settable RIBCLKeyword string, applicable to any target.
 */
using System;

namespace DRARORO.iLO.Cmdlet
{
    public class ValueMapperAttribute : Attribute
    {
        public String RIBCLKeyword { get; set; }
    }
}
