/*
 * Contracts for turning a cmdlet record into a typed response; the RIBCL one also takes the raw
 * RIBCL reply text.
 */
using DRARORO.Framework.Core;

namespace DRARORO.iLO.Communication
{
    public interface IProcessRIBCL<TResponse>
    {
        TResponse ConvertRIBCLResponse(CmdletRecord cmdletRecord, string rawRIBCLResponse);
    }

    public interface IProcessRedfish<TResponse>
    {
        TResponse ConvertRedfishResponse(CmdletRecord cmdletRecord);
    }

    internal enum InterfaceMethod
    {
        ConvertRIBCLResponse = 0,
    }
}
