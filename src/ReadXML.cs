/*
 * Reads typed configuration values from an XML file. Xml2Buffer loads the file text through
 * MyIO.Load into stringbuffer, then SelectNode parses it and sets the root element and an optional
 * section node. Every read goes through Reads for single values or ReadsAll for repeated elements,
 * evaluating the element name as an XPath relative to the selected section, else to the root. The
 * typed readers convert the returned text: a missing or empty element yields the ersatz default or
 * null, while text that does not parse mostly lets the Convert exception propagate, except for
 * floats.
 */
using System;
using System.IO;
using System.Xml;
using System.Drawing;

namespace MyTools
{
	public class ReadXML
	{
		private XmlDocument xmlDoc;
        private XmlElement xmlRoot;

		/// <summary>
		/// Section chosen by SelectNode; null means reads are relative to the document element.
		/// </summary>
		private XmlNode xmlConfigNode;

		private string stringbuffer = string.Empty;
		private string xmlfilename="";
		
		/// <summary>
		/// Encoding used by Xml2Buffer; it must be set before that call, and the filename
		/// constructor always reads with Encoding.Default because it loads before any caller can
		/// change this field.
		/// </summary>
		public System.Text.Encoding encoding = System.Text.Encoding.Default;

		public ReadXML()
		{
		}

		public ReadXML(string filename)
		{
			Xml2Buffer(filename);
		}

		/// <summary>
		/// Returns false for a missing or unreadable file, otherwise the result of parsing; a
		/// successful load clears any section selection.
		/// </summary>
		public bool Xml2Buffer(string filename)
		{
			if (!System.IO.File.Exists(filename)) return false;
			xmlfilename=filename;
			if (!MyIO.Load(xmlfilename, out stringbuffer, encoding))
			{
				this.xmlfilename="";
				stringbuffer = string.Empty;
				return false;
			}
			return this.SelectNode(null);
		}

		public bool SelectNode(string nodename)
		{
			// Each call re-parses the whole buffered text. Passing null selects the root; a name
			// that matches nothing returns false and leaves the selection null, so later reads
			// fall back to the root.
			if (stringbuffer==string.Empty) return false;
			try
			{
				xmlDoc = new XmlDocument();
				// A null resolver keeps the parser from fetching external DTDs or entities.
				xmlDoc.XmlResolver = null;
				xmlDoc.LoadXml(stringbuffer);

				xmlRoot = xmlDoc.DocumentElement;
				
				xmlConfigNode=null;
				if (nodename != null)
				{
					this.xmlConfigNode = xmlRoot.SelectSingleNode(nodename);
					return (this.xmlConfigNode!=null);
				}
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Returns the inner text of the first match, or an empty string when nothing is loaded,
		/// nothing matches or the XPath is invalid; an element whose text is empty therefore looks
		/// the same as a missing one.
		/// </summary>
		private string Reads(string element)
		{
			string val = string.Empty;
			try
			{
				XmlNode xn;
				if (this.xmlConfigNode==null)
				{
					if(xmlRoot!=null)
						if((xn = xmlRoot.SelectSingleNode(element))!=null)
							val = xn.InnerText;
				}
				else
				{
					if (this.xmlConfigNode!=null) 
						if((xn = xmlConfigNode.SelectSingleNode(element))!=null)
							val = xn.InnerText;
				}
			}
			catch(Exception) {}
			return val;
		}

		/// <summary>
		/// Returns null when the lookup throws, for instance when no document has been loaded and
		/// xmlRoot is null, and an empty array when no element matches.
		/// </summary>
		private string[] ReadsAll(string element)
		{
			System.Collections.ArrayList al = new System.Collections.ArrayList();
			XmlNodeList xnl;
			try
			{
				if (this.xmlConfigNode==null)
				{
					xnl = xmlRoot.SelectNodes(element);
				} 
				else
				{
					xnl = xmlConfigNode.SelectNodes(element);
				}

				if (xnl.Count>0) 
					foreach (XmlNode xn in xnl)
						al.Add(xn.InnerText);

			}
			catch(Exception) 
			{
				return null;
			}
			string[] strings = (string[])al.ToArray(typeof(string));
            return strings;
		}

		/// <summary>
		/// Expects "width,height", e.g. "640,480" becomes Size(640,480); the default applies only
		/// when the element is missing or empty.
		/// </summary>
		public System.Drawing.Size ReadSize(string element, System.Drawing.Size ersatz)
		{
			System.Drawing.Size ret = ersatz;
			string st = this.ReadString(element);
			if (st!=null)
			{
				string[] lines=st.Split(',');
				ret = new Size(Convert.ToInt32(lines[0]), Convert.ToInt32(lines[1]));							
			}
			return ret;
		}

		public System.Drawing.Size ReadSize(string element)
		{
			System.Drawing.Size ret = new Size(0,0);
			string st = this.ReadString(element);
			if (st!=null)
			{
				string[] lines=st.Split(',');
				ret = new Size(Convert.ToInt32(lines[0]), Convert.ToInt32(lines[1]));							
			}
			return ret;
		}

		public System.Drawing.Size[] ReadSizes(string element)
		{
			string[] strings = ReadsAll(element);
			if (strings==null) return null;
			if (strings.Length==0) return null;
			Size[] werte = new Size[strings.Length];
			for (int i = 0; i < strings.Length; i++)
			{
				string[] lines=strings[i].Split(',');
				werte[i] = new Size(Convert.ToInt32(lines[0]), Convert.ToInt32(lines[1]));
			}
			return werte;
		}

		/// <summary>
		/// The element holds a signed decimal ARGB integer, e.g. -16777216 is opaque black; a
		/// missing element gives 0, fully transparent black.
		/// </summary>
		public System.Drawing.Color ReadColor(string element)
		{
			int argb = this.ReadInt(element, 0);
			return System.Drawing.Color.FromArgb(argb);
		}

		public System.Drawing.Point ReadPoint(string element)
		{
			System.Drawing.Point ret= new Point(0,0);
			string st = this.ReadString(element);
			if (st!=null)
			{
				string[] lines=st.Split(',');
				ret = new Point(Convert.ToInt32(lines[0]), Convert.ToInt32(lines[1]));							
			}
			return ret;
		}

		public System.Drawing.Point ReadPoint(string element, Point ersatz)
		{
			System.Drawing.Point ret=ersatz;
			string st = this.ReadString(element);
			if (st!=null)
			{
				string[] lines=st.Split(',');
				ret = new Point(Convert.ToInt32(lines[0]), Convert.ToInt32(lines[1]));							
			}
			return ret;
		}

		public System.Drawing.Point[] ReadPoints(string element)
		{
			string[] strings = ReadsAll(element);
			if (strings==null) return null;
			if (strings.Length==0) return null;
			Point[] werte = new Point[strings.Length];
			for (int i = 0; i < strings.Length; i++)
			{
				string[] lines=strings[i].Split(',');
				werte[i] = new Point(Convert.ToInt32(lines[0]), Convert.ToInt32(lines[1]));
			}
			return werte;
		}

		public System.Drawing.Rectangle ReadRectangle(string element)
		{
			System.Drawing.Rectangle ret = new Rectangle(0,0,0,0);
			string st = this.ReadString(element);
			if (st!=null)
			{
				string[] lines=st.Split(',');
				// Field order is x,y,width,height, e.g. "10,20,300,200".
				ret = new Rectangle(Convert.ToInt32(lines[0]), Convert.ToInt32(lines[1]), Convert.ToInt32(lines[2]), Convert.ToInt32(lines[3]));							
			}
			return ret;
		}

		public Rectangle ReadRectangle(string element, Rectangle r)
		{
			System.Drawing.Rectangle ret = r;
			string st = this.ReadString(element);
			if (st!=null)
			{
				string[] lines=st.Split(',');
				ret = new Rectangle(Convert.ToInt32(lines[0]), Convert.ToInt32(lines[1]), Convert.ToInt32(lines[2]), Convert.ToInt32(lines[3]));							
			}
			return ret;
		}

		public System.Drawing.Rectangle[] ReadRectangles(string element)
		{
			string[] strings = ReadsAll(element);
			if (strings==null) return null;
			if (strings.Length==0) return null;
			Rectangle[] werte = new Rectangle[strings.Length];
			for (int i = 0; i < strings.Length; i++)
			{
				string[] lines=strings[i].Split(',');
				werte[i] = new Rectangle(Convert.ToInt32(lines[0]), Convert.ToInt32(lines[1]), Convert.ToInt32(lines[2]), Convert.ToInt32(lines[3]));
			}
			return werte;
		}

		public string ReadString(string element, string ersatz)
		{
			string ret = this.Reads(element);
			if (ret==string.Empty) ret = ersatz;
			return(ret);
		}

		public int ReadInt(string element, int ersatz)
		{
			int ret;
			string st = this.Reads(element);
			// Only empty text selects the default; non-numeric text throws from Convert.
			if (st==string.Empty) ret = ersatz; else ret = Convert.ToInt32(st);
			return(ret);
		}

		public long ReadLong(string element, long ersatz)
		{
			long ret;
			string st = this.Reads(element);
			if (st==string.Empty) ret = ersatz; else ret = Convert.ToInt64(st);
			return(ret);
		}
		//string false true
		public bool ReadBool(string element, bool ersatz)
		{
			bool ret;
			string st = this.Reads(element);
			// Convert.ToBoolean accepts only true or false text in any letter case, ignoring
			// surrounding whitespace; "1" throws.
			if (st==string.Empty) ret = ersatz; else ret = (Convert.ToBoolean(st));
			return(ret);
		}

		public float ReadFloat(string element,float ersatz)
		{
			float ret=0;
			string st = this.Reads(element);
			// Unlike the integer readers, unparsable text returns 0 rather than the default or an
			// exception; parsing follows the current culture, so "1.5" reads as 15 under a culture
			// that uses a comma as decimal separator.
			if (st==string.Empty) return ersatz; 
			try
			{
				ret = (float) Convert.ToDouble(st);
			}
			catch
			{
			}
			return ret;
		}

		public string ReadString(string element)
		{
			string ret = this.Reads(element);
			// Maps empty to null so the Size, Point and Rectangle readers can test for a missing
			// element.
			if (ret==string.Empty) ret = null;
			return(ret);
		}

		public string[] ReadStrings(string element, string[] ersatz)
		{
			string[] strings = ReadsAll(element);
			if (strings==null) return ersatz;
			if (strings.Length==0) return ersatz;
			return strings;
		}

		


		// bool Array
		public bool[] ReadBools(string element, bool[] ersatz)
		{
			string[] strings = ReadsAll(element);
			if (strings==null) return ersatz;
			if (strings.Length==0) return ersatz;
			bool[] werte = new bool[strings.Length];
			for (int i = 0; i < strings.Length; i++) werte[i] = Convert.ToBoolean(strings[i]);
			return werte;
		}

		// int Array
		public int[] ReadInts(string element, int[] ersatz)
		{
			string[] strings = ReadsAll(element);
			if (strings==null) return ersatz;
			if (strings.Length==0) return ersatz;
			int[] werte = new int[strings.Length];
			for (int i = 0; i < strings.Length; i++) werte[i] = Convert.ToInt32(strings[i]);
			return werte;
		}

		public System.Drawing.Font ReadFont(string element)
		{
			// Reads three sibling elements named with FONTNAME_, FONTSIZE_ and FONTSTYLE_
			// prefixes, defaulting to Arial, size 10 and regular style.
			string name=this.ReadString("FONTNAME_"+element, "Arial");
			int size = this.ReadInt("FONTSIZE_"+element, 10);
			string styles = this.ReadString("FONTSTYLE_"+element, " ");
			styles = styles.ToLower();
			System.Drawing.FontStyle fontstyles = System.Drawing.FontStyle.Regular;
			// Styles are found by case-insensitive substring search, so "Bold, Underline" gives
			// Bold|Underline and the separators do not matter.
			int idx = styles.IndexOf("bold",0);
			if (idx!=-1) fontstyles|=System.Drawing.FontStyle.Bold;
			idx = styles.IndexOf("italic",0);
			if (idx!=-1) fontstyles|=System.Drawing.FontStyle.Italic;
			idx = styles.IndexOf("regular",0);
			if (idx!=-1) fontstyles|=System.Drawing.FontStyle.Regular;
			idx = styles.IndexOf("strikeout",0);
			if (idx!=-1) fontstyles|=System.Drawing.FontStyle.Strikeout;
			idx = styles.IndexOf("underline",0);
			if (idx!=-1) fontstyles|=System.Drawing.FontStyle.Underline;
			System.Drawing.Font f= new Font(name, size, fontstyles);
			return f;
		}

		public long[] ReadLongs(string element, long[] ersatz)
		{
			string[] strings = ReadsAll(element);
			if (strings==null) return ersatz;
			if (strings.Length==0) return ersatz;
			long[] werte = new long[strings.Length];
			for (int i = 0; i < strings.Length; i++) werte[i] = Convert.ToInt64(strings[i]);
			return werte;
		}

		public float[] ReadFloats(string element, float[] ersatz)
		{
			string[] strings = ReadsAll(element);
			if (strings==null) return ersatz;
			if (strings.Length==0) return ersatz;
			float[] werte = new float[strings.Length];
			for (int i = 0; i < strings.Length; i++)
			{
				// Each entry that fails to parse becomes 0 while the rest of the array is still
				// filled.
				werte[i] = 0;
				try
				{
					werte[i] = (float) Convert.ToDouble(strings[i]);
				}
				catch
				{
				}
			}
			return werte;
		}

		public string[] ReadStrings(string element)
		{
			string[] strings = ReadsAll(element);
			if (strings==null) return null;
			if (strings.Length==0) return null;
			return strings;
		}

		/// <summary>
		/// The overloads without a default return null instead when nothing matches or the lookup
		/// fails.
		/// </summary>
		public int[] ReadInts(string element)
		{
			string[] strings = ReadsAll(element);
			if (strings==null) return null;
			if (strings.Length==0) return null;
			int[] werte = new int[strings.Length];
			for (int i = 0; i < strings.Length; i++) werte[i] = Convert.ToInt32(strings[i]);
			return werte;
		}

		public long[] ReadLongs(string element)
		{
			string[] strings = ReadsAll(element);
			if (strings==null) return null;
			if (strings.Length==0) return null;
			long[] werte = new long[strings.Length];
			for (int i = 0; i < strings.Length; i++)
				werte[i] = Convert.ToInt64(strings[i]);
			return werte;
		}

		public float[] ReadFloats(string element)
		{
			string[] strings = ReadsAll(element);
			if (strings==null) return null;
			if (strings.Length==0) return null;
			float[] werte = new float[strings.Length];
			for (int i = 0; i < strings.Length; i++)
			{
				werte[i] = 0;
				try
				{
					werte[i] = (float) Convert.ToDouble(strings[i]);					
				}
				catch
				{
				}
			}
			return werte;
		}
	}
}
