/*
 * Writes, appends and reads a text and a binary file in a fresh temp folder. It then checks that
 * every loader reports a missing file with false and a null out value.
 */
using System;
using System.IO;
using MyTools;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MyTools.Tests
{
	public class FileTests
	{
		[Fact]
		public void SaveAppendLoadAndMissingFile()
		{
			string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(dir);
			string txt = Path.Combine(dir, "a.txt");
			Assert.True(MyIO.Save(txt, "alt"));
			// The second Save replaces "alt" rather than appending to it, as the line list below
			// shows.
			Assert.True(MyIO.Save(txt, "Zeile 1\nZeile 2\n"));
			Assert.True(MyIO.Append(txt, "Zeile 3"));

			string[] zeilen;
			Assert.True(MyIO.LoadZeilenWeise(txt, out zeilen));
			Assert.Equal(new[] { "Zeile 1", "Zeile 2", "Zeile 3" }, zeilen);
			string text;
			Assert.True(MyIO.Load(txt, out text));
			// The \n characters written by Save stay as they are, while Append adds the platform
			// line ending after "Zeile 3".
			Assert.Equal("Zeile 1\nZeile 2\nZeile 3" + Environment.NewLine, text);
			Assert.True(MyIO.Load(txt, out text, System.Text.Encoding.ASCII));
			Assert.StartsWith("Zeile 1\n", text);
			Assert.True(MyIO.Vorhanden(txt));
			// The three 7-character lines plus two \n make 23 bytes in this ASCII text, and the
			// final line ending adds the rest.
			Assert.Equal((ulong)(23 + Environment.NewLine.Length), MyIO.GetFileSize(txt));

			string bin = Path.Combine(dir, "b.bin");
			Assert.True(MyIO.Save(bin, new byte[] { 0, 1, 255 }));
			byte[] bytes;
			Assert.True(MyIO.Load(bin, out bytes));
			Assert.Equal(new byte[] { 0, 1, 255 }, bytes);

			string fehlt = Path.Combine(dir, "fehlt.txt");
			Assert.False(MyIO.Vorhanden(fehlt));
			Assert.Equal(0UL, MyIO.GetFileSize(fehlt));
			Assert.False(MyIO.Load(fehlt, out bytes));
			Assert.Null(bytes);
			Assert.False(MyIO.Load(fehlt, out text));
			Assert.Null(text);
			Assert.False(MyIO.LoadZeilenWeise(fehlt, out zeilen));
			Assert.Null(zeilen);
			// Save into a missing subfolder returns false instead of creating the folder.
			Assert.False(MyIO.Save(Path.Combine(dir, "nix", "c.txt"), "x"));
			Directory.Delete(dir, true);
		}
	}
}
