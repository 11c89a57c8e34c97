/*
 * Draws into the off-screen buffer of a 40x30 PictureBox and copies it onto a larger black bitmap.
 * It checks that the drawn pixels arrive and that the area outside the buffer stays black.
 */
using System.Drawing;
using System.Windows.Forms;
using MyTools;
using Xunit;

namespace MyTools.Tests
{
	public class SwapBitmapTests
	{
		[Fact]
		public void DrawOffScreenThenSwap()
		{
			PictureBox pb = new PictureBox();
			pb.Size = new Size(40, 30);
			MySwapBitmap swap = new MySwapBitmap(pb);
			Assert.True(swap.DoubleBuffer());
			swap.g.Clear(Color.White);
			swap.g.FillRectangle(Brushes.Red, 0, 0, 10, 10);
			swap.SetPixel(39, 29, Color.Blue);
			// (40, 30) is one past the last pixel, and the call must not throw.
			swap.SetPixel(40, 30, Color.Blue);

			using (Bitmap ziel = new Bitmap(50, 50))
			{
				using (Graphics g = Graphics.FromImage(ziel))
				{
					g.Clear(Color.Black);
					swap.Swap(g);
				}
				Assert.Equal(Color.Red.ToArgb(), ziel.GetPixel(5, 5).ToArgb());
				Assert.Equal(Color.White.ToArgb(), ziel.GetPixel(20, 20).ToArgb());
				Assert.Equal(Color.Blue.ToArgb(), ziel.GetPixel(39, 29).ToArgb());
				// (45, 45) lies outside the 40x30 buffer, so the black background shows.
				Assert.Equal(Color.Black.ToArgb(), ziel.GetPixel(45, 45).ToArgb());

				// Render shows no red after CreateDoubleBuffer, so the new buffer does not hold
				// the earlier drawing.
				Assert.True(swap.CreateDoubleBuffer());
				using (Graphics g = Graphics.FromImage(ziel))
				{
					g.Clear(Color.Black);
					swap.Render(g);
				}
				Assert.Equal(Color.Black.ToArgb(), ziel.GetPixel(5, 5).ToArgb());
			}
		}
	}
}
