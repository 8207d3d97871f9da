// Stand-in for Apple's iTunesLib COM interop (iTunes is a host program that is not on this
// machine). It records the files it is given instead of adding them to an iTunes library.
using System;
using System.IO;

namespace iTunesLib
{
	public interface IITUserPlaylist
	{
		void AddFile(string filePath);
	}

	public interface IITLibraryPlaylist
	{
		void AddFile(string filePath);
	}

	public interface iTunesApp
	{
		IITLibraryPlaylist LibraryPlaylist { get; }
		object CreatePlaylist(string playlistName);
	}

	/// <summary>
	/// Records into "$HOME/iTunes stand-in/": Library.txt for the library and one
	/// "&lt;playlist name&gt;.txt" per created playlist, one added path (as given) per line.
	/// </summary>
	public class iTunesAppClass : iTunesApp
	{
		public static readonly string Folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "iTunes stand-in");

		public IITLibraryPlaylist LibraryPlaylist
		{
			get { return new RecordedPlaylist("Library"); }
		}

		public object CreatePlaylist(string playlistName)
		{
			return new RecordedPlaylist(playlistName);
		}

		private class RecordedPlaylist : IITUserPlaylist, IITLibraryPlaylist
		{
			private string file;

			public RecordedPlaylist(string name)
			{
				foreach (char c in Path.GetInvalidFileNameChars())
					name = name.Replace(c, '_');
				Directory.CreateDirectory(Folder);
				file = Path.Combine(Folder, name + ".txt");
				File.AppendAllText(file, "");
			}

			public void AddFile(string filePath)
			{
				File.AppendAllText(file, filePath + Environment.NewLine);
			}
		}
	}
}
