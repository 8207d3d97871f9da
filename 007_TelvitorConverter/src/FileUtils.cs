using System;

namespace Telvitor.Converter
{
	public static class FileUtils
	{
		public static void Delete(string path)
		{
			throw new NotImplementedException("issue [convert]");
		}
	}
}
