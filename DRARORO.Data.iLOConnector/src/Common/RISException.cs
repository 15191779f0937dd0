using System;
using System.Runtime.Serialization;

namespace DRARORO.Data.iLOConnector.Common
{
    using DRARORO.Data.iLOConnector.RIS.DataEntity;

    /// <summary>
    /// <para> Class for Handling Ris Exceptions </para>
    /// <para> Assembly: DRARORO.Data.iLOConnector </para>
    /// </summary>
    [Serializable]
	public class RISException : Exception
	{
		/// <summary>
		/// <para> RISResponse containing Error information </para>
		/// </summary>
		public RISResponse RISResponse { get; set; }

		/// <summary> 
		/// <para> Initializes a new instance with the RISResponse containing the error </para>
		/// </summary>
		public RISException ( RISResponse risResponse )
		{
			this.RISResponse = risResponse;
		}

		/// <summary>
		/// When overridden in a derived class, sets the <see cref="T:System.Runtime.Serialization.SerializationInfo" /> 
        /// with information about the exception.
		/// </summary>
		/// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo" /> that holds the serialized object 
        /// data about the exception being thrown.</param>
		/// <param name="context">The <see cref="T:System.Runtime.Serialization.StreamingContext" /> that contains contextual information 
        /// about the source or destination</param>
        /// <exception cref="T:System.Security.Permissions.SecurityPermission">This exception is special, 
        /// because no permission is necessary to access it.</exception>
        /// <PermissionSet>
        /// <IPermission class="System.Security.Permissions.SecurityPermission, mscorlib, Version=4.0.0.0, Culture=neutral, 
        /// PublicKeyToken=b77a5c561934e089" version="1" Flags="SerializationFormatter" />
        /// </PermissionSet>
        [System.Security.Permissions.SecurityPermissionAttribute( System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true )]
		public override void GetObjectData ( SerializationInfo info, StreamingContext context )
		{
			base.GetObjectData( info, context );
			info.AddValue( "RISResponse", this.RISResponse );
		}
	}
}
