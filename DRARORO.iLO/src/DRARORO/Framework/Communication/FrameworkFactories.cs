/*
 * A factory returns a model for a CmdletRecord; the model validates the record, then builds, sends
 * and processes a command, and each object-typed result can feed the next call.
 */
using System;

namespace DRARORO.Framework.Communication
{
    public interface ICommunicationFactory
    {
        ICommunicationModel GetCommunicationModel(DRARORO.Framework.Core.CmdletRecord cmdletRecord);
    }

    public interface ICommunicationModel
    {
        Tuple<bool, object> ValidateRecord(DRARORO.Framework.Core.CmdletRecord cmdletRecord);

        object BuildCommand(DRARORO.Framework.Core.CmdletRecord cmdletRecord);

        object SendCommand(object command);

        object ProcessResponse(object response);
    }
}
