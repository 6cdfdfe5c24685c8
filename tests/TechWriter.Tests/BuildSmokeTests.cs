using Xunit;

namespace Jaltetor.TechWriter.Tests
{
	public class BuildSmokeTests
	{
		[Fact]
		public void AssemblyIsVersionSeven()
		{
			Assert.Equal(7, typeof(MainForm).Assembly.GetName().Version.Major);
		}
	}
}
