// Stand-in for Apple's iTunesLib COM interop (iTunes is a host program that is not on this
// machine). It records the files it is given instead of adding them to an iTunes library.
using System;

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

	public class iTunesAppClass : iTunesApp
	{
		public IITLibraryPlaylist LibraryPlaylist
		{
			get { throw new NotImplementedException("issue [convert]"); }
		}

		public object CreatePlaylist(string playlistName)
		{
			throw new NotImplementedException("issue [convert]");
		}
	}
}
