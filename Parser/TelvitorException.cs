using System;

namespace Telvitor.Parser
{
	public enum TelvitorExceptionCode
	{
		NoSCClientID,
		PrivateSong,
		AccessDenied,
		VideoUnavailable,
		NoUserInformation,
		PrivateItem,
		TextPostsNotSupported,
		NoQualities,
		NoServerResponse,
		InvalidResponse
	}

	public class TelvitorException : Exception
	{
		public TelvitorExceptionCode ErrorCode { get; private set; }

		/// <summary>
		/// The message is the code's name, for example "PrivateSong".
		/// </summary>
		public TelvitorException(TelvitorExceptionCode errorCode)
			: this(errorCode, errorCode.ToString(), null)
		{
		}

		public TelvitorException(TelvitorExceptionCode errorCode, string message)
			: this(errorCode, message, null)
		{
		}

		public TelvitorException(TelvitorExceptionCode errorCode, string message, Exception innerException)
			: base(message, innerException)
		{
			ErrorCode = errorCode;
		}
	}
}
