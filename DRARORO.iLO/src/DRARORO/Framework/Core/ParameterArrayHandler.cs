/*
 * Six array-handling choices, numbered 0 to 5 in declared order.
 */
namespace DRARORO.Framework.Core
{
    public enum ParameterArrayHandler
    {
        Replicate,
        UserInput,
        ExplicitUserInput,
        CmdletGlobal,
        Error,
        NoAction
    }
}
