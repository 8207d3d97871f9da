/*
 * Holds the base web address to which Reporter appends its report script.
 */
namespace Telvitor.Logger
{
	public static class Statics
	{
		public static readonly string WebsiteURL = "http://reports.example/";
	}
}
