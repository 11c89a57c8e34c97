/*
 * Reads monitor sizes and their left-to-right order from Screen. It uses them to map points for a
 * two-monitor layout, to replace points that fail range checks with a fixed one, and to shrink
 * forms to the primary working area. Every member is static and queries Screen afresh on each
 * call.
 */
using System.Drawing;
using System.Windows.Forms;

namespace MyTools
{
	/// <summary>
	/// Description of MyScreen.
	/// </summary>
	public class MyScreen
	{
		public MyScreen()
		{
		}
		public static Size PrimayScreenSize()
		{Rectangle r=Screen.PrimaryScreen.WorkingArea;
			return new Size(r.Width,r.Height);
		}
		
		
		/// <summary>
		/// Treats the monitors as side by side: widths add and the tallest height wins, so
		/// 1920x1080 beside 1280x1024 gives 3200x1080.
		/// </summary>
		public  static Size AllSize
		{get{int w=0,h=0;
				foreach(Screen s in Screen.AllScreens)
				{w+=s.Bounds.Width;
					if (s.Bounds.Height>h)
						h=s.Bounds.Height;
				}
				return new Size(w,h); 
			}
		}	
		
		public static Size SizeMonitor(int nr)
		{Rectangle r=Screen.AllScreens[nr].Bounds;
			return new Size(r.Width,r.Height);
		}
		
		public static int CntMonitors
		{get{return Screen.AllScreens.Length;}
		}
		
		/// <summary>
		/// liefert die Anordnung der Monitore als Reihenfolge von links nach rechts
		/// byte[]
		/// </summary>
		public static byte[] Order
		{get{byte[] o=new byte[CntMonitors];
		// Starts from the identity order and bubble-sorts the indices by working-area left edge;
		// with screen 1 left of screen 0 the result is {1,0}.
		for(byte i=0;i<CntMonitors;i++)
                     o[i]=i;
                                       for(int i1=0;i1<CntMonitors;i1++)
                     {for(int i2=1;i2<CntMonitors;i2++)
                      {byte temp;
                       if (Screen.AllScreens[o[i2]].WorkingArea.Left<Screen.AllScreens[o[i2-1]].WorkingArea.Left)
                       {temp=o[i2-1];
                        o[i2-1]=o[i2];
                        o[i2]=temp;}
                      }
                     }
                    return o;

            }
		}
		/// <summary>
		/// wandelt eine Positionsangabe auf dem Virtuellen Desktop in eine
		/// der Monitorposition um 
		/// </summary>
		/// <param name="p">Position auf einem Arbeitsdesktop</param>
		public static Point ActiveDesktopPos2Screen(Point p)
		{if (CntMonitors==2 && Order[0]!=0)
				{int x=p.X-Screen.AllScreens[1].Bounds.Width;
					// Subtracting the width of monitor 1 undoes ScreenPos2ActiveDesktop: X 1380
					// with a 1280-wide monitor 1 gives 100.
					return new Point(x,p.Y);}
			return p;
		}
		
		/// <summary>
		/// Ermittelt die Position einer Monitorposition auf dem virtuellen Desktop
		/// </summary>
                           /// <returns>Point</returns>
		public static Point ScreenPos2ActiveDesktop(Point p)
		{if (CntMonitors==1)
			 return p;
		if (CntMonitors==2)
		{byte[] o=Order; 
			// X is shifted only when there are two monitors and monitor 0 is not leftmost, e.g. X
			// 100 becomes 1380 for a 1280-wide monitor 1.
			if (o[0]==0)
				return p;
			else
				{int x=p.X+Screen.AllScreens[1].Bounds.Width;
					return new Point(x,p.Y);}
		}
		
		 return p;
		}
		
		static bool MonitoreGehenvon_LinksNRechts
		{get{if (Order[0]==0 && Order[1]==1)
					return true;
			else
				return false;
			}
		}
		
		static bool MonitoreGehenvon_RechtsNLinks
		{get{if (Order[0]==1 && Order[1]==0)
					return true;
			else
				return false;
			}
		}
		
		public static Point CheckPoint(Point p)
		{ Point f=p;
		 // Each failing test replaces the point with (10,10), and later tests see that
		 // replacement; more than two monitors pass every point through.
		 if (CntMonitors==1)
		{
			if (f.X<0 || f.Y<0)
				f=new Point(10,10); 
		} 
		if (CntMonitors==1)
		{
			if (f.X>AllSize.Width  || f.Y>AllSize.Height)
				f=new Point(10,10); 
		} 
		if (CntMonitors==2 && MonitoreGehenvon_LinksNRechts)
		{
			if (f.X>AllSize.Width  || f.Y>AllSize.Height) 
				f=new Point(10,10); 
		}
		
		if (CntMonitors==2)
		{
			if (f.X<0 || f.Y<0) 
				if (MonitoreGehenvon_LinksNRechts)
						 f=new Point(10,10);
		}
		
		// With monitor 1 on the left, a negative X is allowed, but anything beyond the size of
		// monitor 0 is reset.
		if (CntMonitors==2)
		{ if (f.X>SizeMonitor(0).Width  || f.Y>SizeMonitor(0).Height) 
				if (MonitoreGehenvon_RechtsNLinks)
			  f=new Point(10,10); }
		
		
			 return f;}
		
		/// <summary>
		/// passt die Componente an den Sichtbaren Bildschirmbereich an 
		/// </summary>
		/// <param name="f">betroffene componente</param>
		public static void SizeAnpassen(Form f)
		{
			// Each dimension is clamped on its own, e.g. a 2000x900 form on a 1920x1040 area
			// becomes 1920x900.
			if (PrimayScreenSize().Width<f.Size.Width)
				f.Size=new Size(PrimayScreenSize().Width,f.Size.Height);
			if (PrimayScreenSize().Height<f.Size.Height)
				f.Size=new Size(f.Size.Width,PrimayScreenSize().Height);
		}
	}
}
