/*
 * Checks disk-space queries for a drive letter backed by a folder, for a letter with no folder,
 * and for a plain path. The Q:\ folder is created first and deleted in finally, so a failed assert
 * leaves nothing behind.
 */
using System.IO;
using MyTools;
using Xunit;

namespace MyTools.Tests
{
	public class DiskTests
	{
		[Fact]
		public void FreeSpaceOfDriveFolderAndPath()
		{
			Directory.CreateDirectory("Q:\\");
			try
			{
				ulong size = 0, used = 0, avail = 0;
				MyIO.getDiskSize("Q", ref size, ref used, ref avail);
				DriveInfo fs = new DriveInfo(Path.GetFullPath("Q:\\"));
				Assert.Equal((ulong)fs.TotalSize, size);
				// Used and available space add up to the total size.
				Assert.Equal(size, used + avail);
				Assert.True(avail > 0);
				ulong free = MyIO.FreeSpace("Q:\\some\\path");
				// The 100 MB tolerance allows for other writes between the two readings.
				Assert.InRange((long)free, (long)avail - 100000000, (long)avail + 100000000);
			}
			finally
			{
				Directory.Delete("Q:\\");
			}

			// Seeded with 7, 8 and 9 to show that the ref values stay untouched when the drive
			// folder is missing.
			ulong s = 7, u = 8, a = 9;
			MyIO.getDiskSize("J", ref s, ref u, ref a);
			Assert.Equal(new ulong[] { 7, 8, 9 }, new[] { s, u, a });
			Assert.Equal(0UL, MyIO.FreeSpace("J:\\data"));

			string tmp = Path.GetTempPath();
			long real = new DriveInfo(tmp).AvailableFreeSpace;
			Assert.InRange((long)MyIO.FreeSpace2(tmp), real - 100000000, real + 100000000);
			Assert.Equal(0UL, MyIO.FreeSpace2("/no/such/folder"));
		}
	}
}
