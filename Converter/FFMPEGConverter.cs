using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;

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

		private static readonly Regex durationRegex = new Regex(@"Duration: (\d+):(\d+):(\d+(?:\.\d+)?)");
		private static readonly Regex timeRegex = new Regex(@"time=(\d+):(\d+):(\d+(?:\.\d+)?)");

		private string input;
		private string output;
		private ConversionType type;
		private AudioBitrate bitrate;

		private Process process;
		private double duration;
		private string lastLine = "";
		private bool cancelled;

		private static readonly int[] kbps = { 64, 96, 128, 160, 192, 224, 256, 320 };

		public FFMPEGConverter(string input, string output, ConversionType type, AudioBitrate bitrate)
		{
			// The program joins paths with '\'. ffmpeg is a native program, so it gets the
			// machine's separator.
			this.input = input.Replace('\\', Path.DirectorySeparatorChar);
			this.output = output.Replace('\\', Path.DirectorySeparatorChar);
			this.type = type;
			this.bitrate = bitrate;
		}

		/// <summary>
		/// Starts ffmpeg and returns at once. Progress and the end are raised from a worker thread.
		/// </summary>
		public void Convert()
		{
			process = new Process();
			process.StartInfo = new ProcessStartInfo(FFMPEGPath(), Arguments())
			{
				UseShellExecute = false,
				RedirectStandardError = true,
				CreateNoWindow = true
			};
			process.Start();
			OnStatusChanged(FFMPEGStatusCode.Running, "");

			Thread thread = new Thread(ReadOutput) { IsBackground = true };
			thread.Start();
		}

		/// <summary>
		/// Stops ffmpeg and removes the unfinished output. No status is raised afterwards.
		/// </summary>
		public void Cancel()
		{
			cancelled = true;
			if (!process.HasExited)
				process.Kill();
			process.WaitForExit();

			if (File.Exists(output))
				FileUtils.Delete(output);
		}

		public static string FFMPEGPath()
		{
			// A copy in the program's folder comes first (Windows), else ffmpeg from the PATH.
			string local = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ffmpeg.exe");
			return File.Exists(local) ? local : "ffmpeg";
		}

		private string Arguments()
		{
			// ffmpeg picks the codecs that suit the output's extension (mp3, aac, vorbis, pcm,
			// h264). Audio targets drop the video; ac3 and eac3 keep it in an mp4 (the list items
			// tag them like mp4) and only change the audio codec.
			string codec = "";
			if (type == ConversionType.ac3 || type == ConversionType.eac3)
				codec = "-c:a " + type + " ";
			else if (type != ConversionType.mp4)
				codec = "-vn ";

			return "-nostdin -y -i " + Quote(input) + " " + codec + "-b:a " + kbps[(int)bitrate - 1] + "k " + Quote(output);
		}

		private static string Quote(string path)
		{
			return "\"" + path.Replace("\"", "\\\"") + "\"";
		}

		private void ReadOutput()
		{
			// ffmpeg writes its progress lines ending in '\r', which ReadLine also splits on.
			string line;
			while ((line = process.StandardError.ReadLine()) != null)
			{
				if (line.Trim().Length == 0)
					continue;
				lastLine = line.Trim();

				Match m;
				if (duration == 0 && (m = durationRegex.Match(line)).Success)
					duration = Seconds(m);
				else if (duration > 0 && (m = timeRegex.Match(line)).Success)
				{
					if (ProgressChanged != null)
						ProgressChanged(this, new FFMPEGProgressChangedEventArgs((int)Math.Min(100, Seconds(m) * 100 / duration)));
				}
			}
			process.WaitForExit();

			if (cancelled)
				return;

			if (process.ExitCode == 0)
				OnStatusChanged(FFMPEGStatusCode.Done, "");
			else
				OnStatusChanged(FFMPEGStatusCode.Failed, lastLine);
		}

		private static double Seconds(Match m)
		{
			return int.Parse(m.Groups[1].Value) * 3600 + int.Parse(m.Groups[2].Value) * 60 +
				double.Parse(m.Groups[3].Value, CultureInfo.InvariantCulture);
		}

		private void OnStatusChanged(FFMPEGStatusCode code, string message)
		{
			if (StatusChanged != null)
				StatusChanged(this, new FFMPEGStatusChangedEventArgs(code, message));
		}
	}
}
