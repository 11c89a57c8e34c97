using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using MyTools;

namespace MyToolsExample
{
	/// <summary>
	/// A window that keeps its size and place in an XML settings file beside the program and
	/// shows a picture drawn off-screen through MySwapBitmap.
	/// </summary>
	public class BeispielForm : Form
	{
		string einstellungen = Path.Combine(Application.StartupPath, "MyToolsExample.xml");
		PictureBox bild = new PictureBox();
		MySwapBitmap swap;

		public BeispielForm()
		{
			Text = Config.Name;
			StartPosition = FormStartPosition.Manual;
			// On the first start there is no file yet, so the fallbacks apply.
			ReadXML r = new ReadXML(einstellungen);
			Size = r.ReadSize("Size", new Size(400, 300));
			Location = MyScreen.CheckPoint(r.ReadPoint("Location", new Point(100, 100)));
			MyScreen.SizeAnpassen(this);

			bild.Size = ClientSize;
			bild.Dock = DockStyle.Fill;
			Controls.Add(bild);
			swap = new MySwapBitmap(bild);
			Zeichnen();
			bild.Paint += (s, e) => swap.Swap(e.Graphics);
			FormClosing += (s, e) => Speichern();
		}

		void Zeichnen()
		{
			swap.g.Clear(Color.White);
			swap.g.FillEllipse(Brushes.SteelBlue, 20, 20, bild.Width - 40, bild.Height - 40);
			for (int x = 0; x < bild.Width; x++)
				swap.SetPixel(x, (int)(bild.Height / 2 + Math.Sin(x / 20.0) * bild.Height / 3), Color.Red);
		}

		void Speichern()
		{
			WriteXML w = new WriteXML(einstellungen);
			w.Write("Size", Size);
			w.Write("Location", Location);
			w.Close();
		}

		[STAThread]
		static void Main()
		{
			Application.Run(new BeispielForm());
		}
	}
}
