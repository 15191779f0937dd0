/*
 * Defines the exception raised when required property values are not supplied.
 */
using System;
using System.Linq;

namespace DRARORO.Data.iLOConnector.Common
{
    /// <summary>
    /// <para> Exception thrown when a required parameter is not specified </para>
    /// </summary>
    [Serializable]
    public class MissingPropertyException : Exception
    {
        /// <summary>
        /// Joins the names with commas, so { "A", "B" } gives "Property value not supplied for A,
        /// B."; a null or empty array leaves the name blank.
        /// </summary>
        internal MissingPropertyException ( string[] PropertyName )
            : base( string.Format( "Property value not supplied for {0}.", ( PropertyName != null ) && ( PropertyName.Count() > 0 ) ? string.Join( ", ", PropertyName ) : string.Empty ) )
        {

        }
        internal MissingPropertyException ( string PropertyName )
            : base( string.Format( "Property value not supplied for {0}.", PropertyName ) )
        {
        }
    }
}
