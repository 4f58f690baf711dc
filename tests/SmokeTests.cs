using NUnit.Framework;

namespace D2P.Tests
{
	public class SmokeTests
	{
		[Test]
		public void Runs() { Assert.AreEqual(2, 1 + 1); }
	}
}
