using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Telvitor.Converter;
using Xunit;

namespace Telvitor.Tests
{
    public class ConvertTests
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        private readonly List<FFMPEGStatusChangedEventArgs> statuses = new List<FFMPEGStatusChangedEventArgs>();
        private readonly List<int> percentages = new List<int>();

        public ConvertTests()
        {
            Directory.CreateDirectory(dir);
        }

        /// <summary>
        /// Runs a tool (ffmpeg, ffprobe) and returns what it printed on its standard output.
        /// </summary>
        private static string Run(string program, string arguments)
        {
            ProcessStartInfo info = new ProcessStartInfo(program, arguments) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            using (Process p = Process.Start(info))
            {
                p.StandardError.ReadToEndAsync();
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return output;
            }
        }

        /// <summary>
        /// A video with sound made by ffmpeg; the path is joined with '\' as the program does.
        /// </summary>
        private string MakeVideo(int seconds, string size)
        {
            Run("ffmpeg", "-nostdin -y -f lavfi -i testsrc=size=" + size + ":rate=25:duration=" + seconds + " -f lavfi -i sine=duration=" + seconds + " -c:v mpeg4 -shortest \"" + dir + "/in.mp4\"");
            return dir + "\\in.mp4";
        }

        private FFMPEGConverter Converter(string input, string output, ConversionType type, AudioBitrate bitrate)
        {
            FFMPEGConverter converter = new FFMPEGConverter(input, output, type, bitrate);
            converter.StatusChanged += (s, e) => { lock (statuses) statuses.Add(e); };
            converter.ProgressChanged += (s, e) => { lock (percentages) percentages.Add(e.Percentage); };
            return converter;
        }

        private bool Ended()
        {
            lock (statuses) return statuses.Count > 1;
        }

        [Fact]
        public void ConvertsToMp3AtTheBitrateWithProgressAndDone()
        {
            string input = MakeVideo(3, "160x90");
            FFMPEGConverter converter = Converter(input, dir + "\\Title.mp3", ConversionType.mp3, AudioBitrate.kbps128);

            converter.Convert();
            Assert.Equal(FFMPEGStatusCode.Running, statuses[0].ExceptionCode);
            Assert.True(UI.WaitFor(Ended));

            Assert.Equal(FFMPEGStatusCode.Done, statuses[1].ExceptionCode);
            Assert.NotEmpty(percentages);
            Assert.All(percentages, p => Assert.InRange(p, 0, 100));
            Assert.True(percentages[percentages.Count - 1] >= 90);
            Assert.Equal("mp3,128000", Run("ffprobe", "-v error -show_entries stream=codec_name,bit_rate -of csv=p=0 \"" + dir + "/Title.mp3\"").Trim());
        }

        [Fact]
        public void FailingConversionGivesFfmpegsLastErrorLine()
        {
            FFMPEGConverter converter = Converter(dir + "\\missing.mp4", dir + "\\Title.mp3", ConversionType.mp3, AudioBitrate.kbps256);

            converter.Convert();
            Assert.True(UI.WaitFor(Ended));

            Assert.Equal(FFMPEGStatusCode.Failed, statuses[1].ExceptionCode);
            Assert.Equal(dir + "/missing.mp4: No such file or directory", statuses[1].Message);
            Assert.False(File.Exists(dir + "/Title.mp3"));
        }

        [Fact]
        public void CancelStopsFfmpegAndRemovesTheUnfinishedOutput()
        {
            string input = MakeVideo(20, "640x360");
            FFMPEGConverter converter = Converter(input, dir + "\\Title.mp4", ConversionType.mp4, AudioBitrate.kbps128);

            converter.Convert();
            Assert.True(UI.WaitFor(() => { lock (percentages) return percentages.Count > 0; }));
            Assert.True(File.Exists(dir + "/Title.mp4"));

            converter.Cancel();
            Assert.True(UI.Field<Process>(converter, "process").HasExited);
            Assert.False(File.Exists(dir + "/Title.mp4"));
            Assert.True(File.Exists(input));
            UI.Pump(500);
            Assert.Single(statuses);
        }
    }
}
