namespace Telvitor.Parser
{
	/// <summary>
	/// The size of a list and the part of it to retrieve. StartIndex is 1-based.
	/// </summary>
	public class PlaylistInfo
	{
		public int TotalEntries { get; set; }

		public int StartIndex { get; set; }

		public int TotalToRetrieve { get; set; }
	}
}
