/*
 * Draws 600 values to check that iRandom includes both of its bounds and that fRandom stays within
 * [-1.5, 2.5), which excludes the upper end.
 */
using MyTools;
using Xunit;

namespace MyTools.Tests
{
	public class RandomTests
	{
		[Fact]
		public void BothEndsOfIntRangeAndFloatRange()
		{
			MyRandom r = new MyRandom();
			bool[] gesehen = new bool[7];
			for (int i = 0; i < 600; i++)
			{
				long w = r.iRandom(1, 6);
				Assert.InRange(w, 1, 6);
				gesehen[w] = true;
				float f = r.fRandom(-1.5f, 2.5f);
				Assert.True(f >= -1.5f && f < 2.5f);
			}
			Assert.True(gesehen[1] && gesehen[6]);
			// Equal bounds return that bound.
			Assert.Equal(5, r.iRandom(5, 5));
		}
	}
}
