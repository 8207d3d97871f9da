namespace Telvitor.Parser
{
	/// <summary>
	/// One item a parser found. ID tells duplicates apart on the download list.
	/// </summary>
	public abstract class MediaItem
	{
		public event OnNonFatalExceptionHandler OnNonFatalException;

		public string Link { get; protected set; }

		public string ID { get; protected set; }

		protected void RaiseNonFatalException(TelvitorException ex)
		{
			if (OnNonFatalException != null)
				OnNonFatalException(ex);
		}
	}
}
