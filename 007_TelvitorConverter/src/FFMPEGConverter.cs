using System;

namespace Telvitor.Converter
{
	public enum FFMPEGStatusCode
	{
		Running,
		Done,
		Failed
	}

	public class FFMPEGStatusChangedEventArgs : EventArgs
	{
		public FFMPEGStatusCode ExceptionCode { get; private set; }
		public string Message { get; private set; }

		public FFMPEGStatusChangedEventArgs(FFMPEGStatusCode code, string message)
		{
			ExceptionCode = code;
			Message = message;
		}
	}

	public class FFMPEGProgressChangedEventArgs : EventArgs
	{
		public int Percentage { get; private set; }

		public FFMPEGProgressChangedEventArgs(int percentage)
		{
			Percentage = percentage;
		}
	}

	public class FFMPEGConverter
	{
		public event EventHandler<FFMPEGStatusChangedEventArgs> StatusChanged;
		public event EventHandler<FFMPEGProgressChangedEventArgs> ProgressChanged;

		public FFMPEGConverter(string input, string output, ConversionType type, AudioBitrate bitrate)
		{
		}

		public void Convert()
		{
			throw new NotImplementedException("issue [convert]");
		}

		public void Cancel()
		{
			throw new NotImplementedException("issue [convert]");
		}
	}
}
