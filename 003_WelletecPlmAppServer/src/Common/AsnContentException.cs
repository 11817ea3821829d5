using System;

namespace Welletec.Plm.AppServer.Common
{
	/// <summary>
	/// Thrown by AsnDecoder when the input cannot be read as a primitive octet string.
	/// </summary>
	[Serializable]
	public class AsnContentException : Exception
	{
		//
		// Summary:
		//     Initializes a new instance of the AsnContentException class.
		public AsnContentException()
		{
		}

		//
		// Summary:
		//     Initializes a new instance of the AsnContentException class
		//     with a specified error message.
		//
		// Parameters:
		//   message:
		//     The message that describes the error.
		public AsnContentException( string? message ) : base( message )
		{
		}
	}
}
