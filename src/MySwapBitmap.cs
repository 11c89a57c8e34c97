using System.Drawing;
using System.Windows.Forms;

namespace MyTools
{
/// <summary>
/// The buffer takes the picture box size at construction. Later resizes are not followed.
/// </summary>
public class MySwapBitmap
    {
        private Graphics graphics;
        private Bitmap memoryBitmap;
        private int width;
        private int height;
        public MySwapBitmap(PictureBox pb)
        {
            width = pb.Width;
            height = pb.Height;
            CreateDoubleBuffer();
        }
        
        /// <summary>
        /// Creates the double buffer.
        /// </summary>
        /// <returns>True if the buffer was created. The graphics can then be got by the Graphics property.</returns>
        public bool CreateDoubleBuffer()
        {
            // Disposes the old bitmap and graphics first, so a repeated call leaves a blank buffer
            // of the same size.
            if (memoryBitmap != null)
            {
                memoryBitmap.Dispose();
                memoryBitmap = null;
            }
            if (graphics != null)
            {
                graphics.Dispose();
                graphics = null;
            }
            memoryBitmap = new Bitmap(width, height);
            graphics = Graphics.FromImage(memoryBitmap);
            return true;
        }

        public void SetPixel(int x, int y, Color col)
        {
            // Coordinates outside the bitmap are ignored instead of throwing.
            try { memoryBitmap.SetPixel(x, y, col); }
            catch { }
  }



        /// <summary>
        /// Renders the memory buffer into the given graphics object.
        /// </summary>
        /// <param name="g">The Graphics object to draw into.</param>
        public void Render(Graphics g)
        {
            if (memoryBitmap != null)
            {
                // Draws at 1:1 from the top-left corner with no scaling.
                g.DrawImage(memoryBitmap, new Rectangle(0, 0, width, height), 0, 0, width, height, GraphicsUnit.Pixel);
            }
        }


        public void Swap(Graphics g)
        {
            Render(g);

        }
        public bool DoubleBuffer()
        {
            return graphics != null;
        }



        //// Gets the graphics buffer
        public Graphics g
        {
            // Draws into the off-screen bitmap. Its content appears only after Render or Swap.
            get { return graphics; }
        }


 



    }
}
