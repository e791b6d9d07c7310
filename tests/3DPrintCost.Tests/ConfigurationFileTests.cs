/*
 * Checks that deleteLastSlash strips every trailing slash or backslash, and passes empty and null
 * paths through unchanged.
 */
using Xunit;

namespace _3DPrintCost.Tests
{
	public class ConfigurationFileTests
	{
		[Theory]
		[InlineData("C:/out\\/", "C:/out")]
		[InlineData("C:/out", "C:/out")]
		[InlineData("", "")]
		[InlineData(null, null)]
		public void DeleteLastSlashStripsEveryTrailingSeparator(string path, string expected)
		{
			Assert.Equal(expected, ConfigurationFile.deleteLastSlash(path));
		}
	}
}
