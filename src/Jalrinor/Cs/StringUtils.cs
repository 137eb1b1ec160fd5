namespace Jalrinor.Cs
{
	public static class StringUtils
	{
		/// <summary>
		/// A short size text: 512 gives "512B", 1536 gives "1.5KB".
		/// </summary>
		public static string ToSize(long bytes)
		{
			if(bytes < 1024)
			{
				return bytes + "B";
			}
			if(bytes < 1024 * 1024)
			{
				return (bytes / 1024f).ToString("0.0") + "KB";
			}
			if(bytes < 1024L * 1024 * 1024)
			{
				return (bytes / 1048576f).ToString("0.0") + "MB";
			}
			return (bytes / 1073741824f).ToString("0.0") + "GB";
		}
	}
}
