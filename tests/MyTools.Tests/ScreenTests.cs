/*
 * Checks MyScreen against two monitors placed side by side. The desktop width is 1280 + 1024 =
 * 2304, and its height is the taller monitor's 1024. Points outside this area are sent to (10,
 * 10), and window sizes are capped to the primary screen.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MyTools;
using Xunit;

namespace MyTools.Tests
{
	// test.sh runs these on Xvfb with 1280x1024 as monitor 0 and 1024x768 right of it.
	public class ScreenTests
	{
		[Fact]
		public void TwoMonitorsSideBySide()
		{
			Assert.Equal(2, MyScreen.CntMonitors);
			Assert.Equal(new Size(1280, 1024), MyScreen.PrimayScreenSize());
			Assert.Equal(new Size(2304, 1024), MyScreen.AllSize);
			Assert.Equal(new Size(1024, 768), MyScreen.SizeMonitor(1));
			// Only the indices 0 and 1 exist.
			Assert.Throws<IndexOutOfRangeException>(() => MyScreen.SizeMonitor(2));
			Assert.Equal(new byte[] { 0, 1 }, MyScreen.Order);
			// With the primary monitor at the origin, both conversions leave a point unchanged,
			// here one that lies on monitor 1.
			Assert.Equal(new Point(1500, 20), MyScreen.ScreenPos2ActiveDesktop(new Point(1500, 20)));
			Assert.Equal(new Point(1500, 20), MyScreen.ActiveDesktopPos2Screen(new Point(1500, 20)));
		}

		[Fact]
		public void CheckPointMovesOffDesktopPointsHome()
		{
			// (2000, 700) lies on monitor 1, which covers x 1280–2303 and y 0–767, so it is kept.
			Assert.Equal(new Point(2000, 700), MyScreen.CheckPoint(new Point(2000, 700)));
			Assert.Equal(new Point(10, 10), MyScreen.CheckPoint(new Point(-5, 100)));
			Assert.Equal(new Point(10, 10), MyScreen.CheckPoint(new Point(100, -5)));
			// 2400 is past the 2304-wide desktop, and below 1100 is past the 1024 height.
			Assert.Equal(new Point(10, 10), MyScreen.CheckPoint(new Point(2400, 100)));
			Assert.Equal(new Point(10, 10), MyScreen.CheckPoint(new Point(100, 1100)));
		}

		[Fact]
		public void SizeAnpassenShrinksToPrimaryScreen()
		{
			using (Form f = new Form())
			{
				f.Size = new Size(2000, 500);
				MyScreen.SizeAnpassen(f);
				// Each dimension is capped separately: the width of 2000 becomes 1280, while the
				// height of 500 stays.
				Assert.Equal(new Size(1280, 500), f.Size);
				f.Size = new Size(600, 1500);
				MyScreen.SizeAnpassen(f);
				Assert.Equal(new Size(600, 1024), f.Size);
			}
		}
	}
}
