namespace Telvitor.Parser
{
	/// <summary>
	/// The site a link belongs to; frmMain.Parse hands each kind to its item parser.
	/// </summary>
	public enum MediaType
	{
		YouTube,
		SoundCloud,
		Facebook,
		Mixcloud
	}

	public delegate void OnItemInfoHandler(MediaItem item);

	public delegate void OnNonFatalExceptionHandler(TelvitorException ex);
}
