using System.Collections.Generic;

namespace DRARORO.Data.iLOConnector
{
    /// <summary>
    /// Execution Contexts.
    /// </summary>
    public enum ExecutionContext
    {
        /// <summary>
        /// Execute method logic only serially
        /// </summary>
        Serial,

        /// <summary>
        /// Executes the method logic in parallel.
        /// </summary>
        Parallel,

        /// <summary>
        /// Names the callers use for the two contexts.
        /// </summary>
        Test = Serial,
        Production = Parallel,
        CLI = Serial,
        RESTClient = Serial,
        PowerShell = Serial,
        ApiInvocation = Serial,
        ZeroOutBizLogic = Serial,
        iLOSequentialExecution = Serial
    }

    /// <summary>
    /// An interface which contains a set of method definitions to create iLO connector for RIS, RIBCOM and Redfish functionality
    /// </summary>
    /// <typeparam name="TCredential">Type of iLO Credential Object</typeparam>
    /// <typeparam name="TSession">Type of iLO Session Object</typeparam>
    /// <typeparam name="TRequest">Type of iLO Request Object</typeparam>
    /// <typeparam name="TResponse">Type of iLO Response Object</typeparam>
    public interface IConnector<TCredential, TSession, TRequest, TResponse>
    {
        /// <summary>
        /// Creates session with iLO with the supplied credential(s).
        /// </summary>
        /// <param name="Credential">Supplied credential(s). One credentails for each supplied iLOs.</param>
        /// <param name="executionContext"><see cref="ExecutionContext"/></param>
        /// <returns>Returns the sessions created for the supplied credentials.</returns>
        /// <seealso cref="CloseSession(List{TSession}, ExecutionContext)"/>
        List<TSession> CreateSession(List<TCredential> Credential, ExecutionContext executionContext = ExecutionContext.Parallel);

        /// <summary>
        /// Sends request to target iLOs with the supplied request data.
        /// </summary>
        /// <param name="Request">Request</param>
        /// <param name="executionContext"><see cref="ExecutionContext"/></param>
        /// <returns>Returns TResponse objects for each supplied request.</returns>
        List<TResponse> SendRequest(List<TRequest> Request, ExecutionContext executionContext = ExecutionContext.Parallel);

        /// <summary>
        /// Closes the supplied sessoin with target iLO.
        /// </summary>
        /// <param name="Session">Session</param>
        /// <param name="executionContext"><see cref="ExecutionContext"/></param>
        /// <returns>Returns true if the supplied session(s) was successfully closed; false otherwise.</returns>
        /// <seealso cref="CreateSession(List{TCredential}, ExecutionContext)"/>
        List<bool> CloseSession(List<TSession> Session, ExecutionContext executionContext = ExecutionContext.Parallel);

        /// <summary>
        /// Tests the supplied session(s).
        /// </summary>
        /// <param name="Session">Session</param>
        /// <param name="executionContext"><see cref="ExecutionContext"/></param>
        /// <returns>Returns true if the supplied session(s) is alive; false otherwise.</returns>
        /// <seealso cref="CreateSession(List{TCredential}, ExecutionContext)"/>
        List<bool> TestSession(List<TSession> Session, ExecutionContext executionContext = ExecutionContext.Parallel);

        /// <summary>
        /// Creates session with iLO with the supplied credential.
        /// </summary>
        /// <param name="Credential">Supplied credential.</param>
        /// <returns>Retruns TSession</returns>
        TSession CreateSession(TCredential Credential);

        /// <summary>
        /// Sends request to target iLO with the supplied request data.
        /// </summary>
        /// <param name="Request">Request</param>
        /// <returns>Returns TReponse for the supplied TRequest.</returns>
        TResponse SendRequest(TRequest Request);

        /// <summary>
        /// Closes the supplied sessoin with target iLO.
        /// </summary>
        /// <param name="Session">Session</param>
        /// <returns>Returns true if the supplied session(s) was successfully closed; false otherwise.</returns>
        bool CloseSession(TSession Session);

        /// <summary>
        /// Tests the supplied session(s).
        /// </summary>
        /// <param name="Session">Session</param>
        /// <returns>Returns true if the supplied session(s) is alive; false otherwise.</returns>
        bool TestSession(TSession Session);
    }
}
