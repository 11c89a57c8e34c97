/*
 * Tests ReadXML's typed readers with fallbacks and node selection, and what happens with text that
 * cannot be parsed. It also tests WriteXML's output format and round trip, and editing a file in
 * place with AddElement and RemoveAllOf. Each test writes its own randomly named temp file and
 * deletes it at the end.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using MyTools;
using Xunit;

namespace MyTools.Tests
{
	public class XmlTests
	{
		/// <summary>
		/// Latin-1 stores each character in one byte, so the file length can be compared with the
		/// text length and the umlauts read back correctly.
		/// </summary>
		static readonly Encoding latin1 = Encoding.GetEncoding("ISO-8859-1");

		static string NeueDatei()
		{
			return Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xml");
		}

		[Fact]
		public void ReadTypedSettingsWithFallbacks()
		{
			string datei = NeueDatei();
			// The floats are written with the current culture's number format, so the reader is
			// expected to accept that form.
			File.WriteAllText(datei, "<?xml version=\"1.0\"?><Datas><Name>Test</Name><Anzahl>42</Anzahl>"
				+ "<Gross>9000000000</Gross><Aktiv>True</Aktiv><Faktor>" + 2.5f + "</Faktor><Farbe>-65536</Farbe>"
				+ "<FONTSIZE_Titel>12</FONTSIZE_Titel><FONTSTYLE_Titel>Bold, Italic</FONTSTYLE_Titel>"
				+ "<Wert>1</Wert><Wert>2</Wert><Wert>3</Wert><Flag>true</Flag><Flag>false</Flag>"
				+ "<Fenster><Size>800,600</Size><Location>10,20</Location><Rahmen>1,2,3,4</Rahmen><Rahmen>5,6,7,8</Rahmen></Fenster></Datas>");
			ReadXML r = new ReadXML(datei);
			Assert.Equal("Test", r.ReadString("Name"));
			Assert.Equal(42, r.ReadInt("Anzahl", 0));
			Assert.Equal(9000000000L, r.ReadLong("Gross", 0));
			Assert.True(r.ReadBool("Aktiv", false));
			Assert.Equal(2.5f, r.ReadFloat("Faktor", 0));
			// -65536 is the ARGB value of opaque red.
			Assert.Equal(Color.Red.ToArgb(), r.ReadColor("Farbe").ToArgb());
			// ReadFont("Titel") takes its size and style from the FONTSIZE_Titel and
			// FONTSTYLE_Titel elements.
			Font f = r.ReadFont("Titel");
			Assert.Equal(12f, f.Size);
			Assert.Equal(FontStyle.Bold | FontStyle.Italic, f.Style);
			Assert.Equal(new[] { 1, 2, 3 }, r.ReadInts("Wert"));
			// The same three Wert elements are read back as longs, floats and strings.
			Assert.Equal(new[] { 1L, 2L, 3L }, r.ReadLongs("Wert", null));
			Assert.Equal(new[] { 1f, 2f, 3f }, r.ReadFloats("Wert"));
			Assert.Equal(new[] { "1", "2", "3" }, r.ReadStrings("Wert"));
			Assert.Equal(new[] { true, false }, r.ReadBools("Flag", null));
			// A slash path reaches a nested element without selecting its parent.
			Assert.Equal(new Size(800, 600), r.ReadSize("Fenster/Size"));

			// SelectNode makes later reads relative to Fenster, so the top-level Name is no longer
			// found.
			Assert.True(r.SelectNode("Fenster"));
			Assert.Equal(new Point(10, 20), r.ReadPoint("Location"));
			Assert.Equal(new Rectangle(1, 2, 3, 4), r.ReadRectangle("Rahmen"));
			// ReadRectangle returns the first of the two Rahmen elements, and ReadRectangles
			// returns both in document order.
			Assert.Equal(new[] { new Rectangle(1, 2, 3, 4), new Rectangle(5, 6, 7, 8) }, r.ReadRectangles("Rahmen"));
			Assert.Equal(new[] { new Size(800, 600) }, r.ReadSizes("Size"));
			Assert.Null(r.ReadString("Name"));

			// A failed SelectNode returns false and sends reads back to the whole document, since
			// Name is found again.
			Assert.False(r.SelectNode("Nirgends"));
			Assert.Equal("Test", r.ReadString("Name"));
			Assert.Equal(5, r.ReadInt("Fehlt", 5));
			Assert.Equal("x", r.ReadString("Fehlt", "x"));
			Assert.Equal(new Size(1, 2), r.ReadSize("Fehlt", new Size(1, 2)));
			Assert.Equal(new Point(3, 4), r.ReadPoint("Fehlt", new Point(3, 4)));
			Assert.Equal(new[] { 9 }, r.ReadInts("Fehlt", new[] { 9 }));
			// Without a fallback, ReadPoints gives null for a missing name, and ReadFont gives a
			// Regular font.
			Assert.Null(r.ReadPoints("Fehlt"));
			Assert.Equal(FontStyle.Regular, r.ReadFont("Fehlt").Style);
			Assert.False(r.Xml2Buffer(datei + ".fehlt"));
			File.Delete(datei);
		}

		[Fact]
		public void UnparsableValues()
		{
			string datei = NeueDatei();
			File.WriteAllText(datei, "<Datas><Zahl>abc</Zahl><Zahl>" + 1.5f + "</Zahl><Leer></Leer></Datas>");
			ReadXML r = new ReadXML(datei);
			// "abc" makes ReadFloat return 0 rather than the fallback 7, and ReadFloats puts a 0
			// in its place. ReadInt throws instead, and an empty element makes ReadInt use its
			// fallback.
			Assert.Equal(0f, r.ReadFloat("Zahl", 7f));
			Assert.Equal(new[] { 0f, 1.5f }, r.ReadFloats("Zahl", null));
			Assert.Throws<FormatException>(() => r.ReadInt("Zahl", 7));
			Assert.Equal(7, r.ReadInt("Leer", 7));
			File.Delete(datei);
		}

		static string SchreibeEinstellungen()
		{
			string datei = NeueDatei();
			WriteXML w = new WriteXML(datei);
			w.Comment("Einstellungen");
			w.Write("Name", "Größe");
			w.Write("Anzahl", 42);
			w.Write("Gross", 9000000000L);
			w.Write("Aktiv", true);
			w.Write("Faktor", 2.5f);
			w.Write("Farbe", Color.Red);
			w.Write("Titel", new Font(FontFamily.GenericSansSerif, 12, FontStyle.Bold));
			w.Write("Wert", new[] { 1, 2, 3 });
			// An empty string writes no element, as the DoesNotContain("Leer") check below
			// confirms.
			w.Write("Leer", "");
			w.BeginElement("Fenster");
			w.Write("Size", new Size(800, 600));
			w.Write("Location", new Point(10, 20));
			w.Write("Rahmen", new Rectangle(1, 2, 3, 4));
			w.EndElement();
			// Nothing reaches the disk until Close.
			Assert.False(File.Exists(datei));
			w.Close();
			return datei;
		}

		static ReadXML Lies(string datei)
		{
			ReadXML r = new ReadXML();
			// The encoding must be set before Xml2Buffer so that the Latin-1 file is decoded
			// correctly.
			r.encoding = latin1;
			Assert.True(r.Xml2Buffer(datei));
			return r;
		}

		[Fact]
		public void WriteTypedSettings()
		{
			string datei = SchreibeEinstellungen();
			string text = File.ReadAllText(datei, latin1);
			Assert.StartsWith("<?xml version=\"1.0\" encoding=\"iso-8859-1\"?>", text);
			Assert.Contains("<!--Einstellungen-->", text);
			Assert.DoesNotContain("Leer", text);
			// Equal lengths mean one byte per character and no byte-order mark.
			Assert.Equal(new FileInfo(datei).Length, text.Length);

			ReadXML r = Lies(datei);
			Assert.Equal("Größe", r.ReadString("Name"));
			Assert.Equal(42, r.ReadInt("Anzahl", 0));
			Assert.Equal(9000000000L, r.ReadLong("Gross", 0));
			Assert.True(r.ReadBool("Aktiv", false));
			Assert.Equal(2.5f, r.ReadFloat("Faktor", 0));
			Assert.Equal(Color.Red.ToArgb(), r.ReadColor("Farbe").ToArgb());
			Assert.Equal(FontStyle.Bold, r.ReadFont("Titel").Style);
			Assert.Equal(12f, r.ReadFont("Titel").Size);
			Assert.Equal(new[] { 1, 2, 3 }, r.ReadInts("Wert"));
			Assert.True(r.SelectNode("Fenster"));
			Assert.Equal(new Size(800, 600), r.ReadSize("Size"));
			Assert.Equal(new Point(10, 20), r.ReadPoint("Location"));
			Assert.Equal(new Rectangle(1, 2, 3, 4), r.ReadRectangle("Rahmen"));

			// Opening a WriteXML and closing it without writing leaves the existing file byte for
			// byte the same.
			new WriteXML(datei).Close();
			Assert.Equal(text, File.ReadAllText(datei, latin1));
			File.Delete(datei);
		}

		[Fact]
		public void EditSettingsInPlaceKeepsEncoding()
		{
			string datei = SchreibeEinstellungen();
			// AddElement appends to the existing file while keeping its Latin-1 encoding and its
			// earlier elements.
			WriteXML.AddElement(datei, "Extra", "Ä");
			WriteXML.AddElement(datei, "Zahl", new[] { 7, 8 });
			// An empty value adds nothing, so reading it gives null.
			WriteXML.AddElement(datei, "Nichts", "");
			ReadXML r = Lies(datei);
			Assert.Equal("Größe", r.ReadString("Name"));
			Assert.Equal("Ä", r.ReadString("Extra"));
			Assert.Equal(new[] { 7, 8 }, r.ReadInts("Zahl"));
			// At the document level a bare name also finds Size, which is nested inside Fenster.
			Assert.Equal(new Size(800, 600), r.ReadSize("Size"));
			Assert.Null(r.ReadString("Nichts"));

			// RemoveAllOf removes every Zahl element and keeps the Latin-1 header and the other
			// values.
			WriteXML.RemoveAllOf(datei, "Zahl");
			Assert.StartsWith("<?xml version=\"1.0\" encoding=\"iso-8859-1\"?>", File.ReadAllText(datei, latin1));
			r = Lies(datei);
			Assert.Null(r.ReadInts("Zahl"));
			Assert.Equal("Größe", r.ReadString("Name"));
			Assert.Equal("Ä", r.ReadString("Extra"));
			Assert.Equal(42, r.ReadInt("Anzahl", 0));

			string fehlt = NeueDatei();
			WriteXML.AddElement(fehlt, "Extra", "1");
			// AddElement does not create a missing file.
			Assert.False(File.Exists(fehlt));
			File.Delete(datei);
		}
	}
}
