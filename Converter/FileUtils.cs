using System.IO;

namespace Telvitor.Converter
{
	public static class FileUtils
	{
		public static void Delete(string path)
		{
			File.Delete(path);
		}
	}
}
