/*
 * Wraps file and disk access in static helpers that report failure through a bool result or a zero
 * value instead of exceptions. Disk figures come from two sources: getDiskSize and FreeSpace query
 * WMI by drive letter, while FreeSpace2 calls the Win32 GetDiskFreeSpaceEx function with a path.
 * The Load and Save overloads pair up for whole-file text and byte transfers, and ReadXML uses the
 * encoding overload of Load to fetch its XML text.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Text;
using System.Management;

namespace MyTools
{
	//MyIO.cs
	////Zugriff auf Dateien
	////Verwendungzweck:
	//MyIO.Vorhanden(pfad);
	//MyIO.GetFileSize(pfad);
	//MyIO.getDiskSize(laufwerksbuchstabe, ref size ref used ref avail);
	public class MyIO
	{
		[DllImport("kernel32.dll", CharSet=CharSet.Auto, SetLastError=true)]
		static extern bool GetDiskFreeSpaceEx(
			string lpDirectoryName,            // directory name
			out long lpFreeBytesAvailable,     // *bytes available to caller
			out long lpTotalNumberOfBytes,     // *bytes on disk
			out long lpTotalNumberOfFreeBytes  // *free bytes on disk
		);

		/// <summary>
		/// Expects a bare drive letter such as "C"; if that drive's root directory does not exist
		/// the ref arguments keep their incoming values. Used space is derived, e.g. Size 500 and
		/// FreeSpace 120 give o_used 380.
		/// </summary>
		public static void getDiskSize(string drive, 
				ref ulong o_size, 
				ref ulong o_used, 
				ref ulong o_avail)
		{
			if (!Directory.Exists(drive+":\\" )) return;

			ManagementObject disk = new ManagementObject("Win32_LogicalDisk.DeviceID=\"" + drive + ":\"");
			ulong available = (ulong)disk.Properties["FreeSpace"].Value;
			ulong size = (ulong)disk.Properties["Size"].Value;
			disk.Dispose();
			o_size = size;
			o_used = size-available;
			o_avail = available;
		}
		
		public static ulong FreeSpace(string laufwerk)
		{
			// Anything not starting with a letter and colon, including a single character, is
			// replaced by the application's startup path so a drive letter can still be taken;
			// "D:\data" yields "D".
			if (laufwerk.Length < 2 || laufwerk[1] != ':') laufwerk = Application.StartupPath;

			string drive = laufwerk.Substring(0,1);

			ulong o_size = 0;
			ulong o_used = 0;
			ulong ret = 0;

			getDiskSize(drive, ref o_size, ref o_used, ref ret);

			return ret;
		}

		/// <summary>
		/// Takes a directory path rather than a drive letter and returns the bytes available to the
		/// calling user, which can be less than the disk's total free bytes when quotas apply.
		/// </summary>
		public static ulong FreeSpace2(string laufwerk)
		{
			long FreeBytesAvailable=0;

			long TotalNumberOfBytes,TotalNumberOfFreeBytes;
			GetDiskFreeSpaceEx(laufwerk, 
				out FreeBytesAvailable, 
				out TotalNumberOfBytes, 
				out TotalNumberOfFreeBytes );

			return (ulong)FreeBytesAvailable;
		}
		
		/// <summary>
		/// Returns 0 for a missing file, an empty file or any error while reading its length, so
		/// callers cannot tell these cases apart.
		/// </summary>
		public static ulong GetFileSize(string name)
		{
			if (Vorhanden(name))
			{
				try
				{
					FileInfo f=new FileInfo(name);
					return (ulong)f.Length;
				}
				catch {}
			}
			return 0;
		}

		public static bool Vorhanden(string name)
		{
			return System.IO.File.Exists(name);
		}
		
		public static bool Append(string filename, string buffer)
		{
			try
			{
				// Opens for appending and creates the file if absent; WriteLine adds a line
				// terminator after each buffer, encoded with Encoding.Default.
				FileStream fs = new FileStream(filename, FileMode.Append, FileAccess.Write);
				StreamWriter sw = new StreamWriter(fs, System.Text.Encoding.Default);
				try { sw.WriteLine(buffer); }
				finally { sw.Close(); }
			}
			catch
			{
				return false;
			}
			return true;
		}
		
		public static bool Save(string filename, string buffer)
		{
			try
			{
				// The old file is deleted before the new one is created; CreateText writes UTF-8.
				if (System.IO.File.Exists(filename)) System.IO.File.Delete(filename);
				StreamWriter fs = System.IO.File.CreateText(filename);
				try { fs.Write(buffer); }
				finally { fs.Close(); }
			}
			catch
			{
				return false;
			}
			return true;
		}

		
		public static bool Save(string filename, byte[] buffer)
		{
			try
			{
				if (System.IO.File.Exists(filename)) System.IO.File.Delete(filename);
				System.IO.File.WriteAllBytes(filename, buffer);
			}
			catch
			{
				return false;
			}
			return true;
		}

		public static bool Load(string filename, out byte[] buffer)
		{
			try 
			{
				buffer = System.IO.File.ReadAllBytes(filename);
			}
			catch
			{
				buffer = null;
				return false;
			}
			return true;
		}
		
		public static bool Load(string filename, out string buffer, System.Text.Encoding enc)
		{
			try
			{
				FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read);
				StreamReader sr = new StreamReader(fs, enc);
				buffer = sr.ReadToEnd();
				sr.Close();
			}
			catch
			{
				buffer = null;
				return false;
			}
			return true;
		}

		public static bool Load(string filename, out string buffer)
		{
			try
			{
				// Without an explicit encoding the reader detects a byte order mark and otherwise
				// reads UTF-8, unlike LoadZeilenWeise which uses Encoding.Default.
				StreamReader sr = new StreamReader(filename);
				buffer = sr.ReadToEnd();
				sr.Close();
			}
			catch
			{
				buffer = null;
				return false;
			}
			return true;
		}
		
		public static bool LoadZeilenWeise(string filename, out string[] buffer)
		{
			try
			{
				FileStream fss = new FileStream(filename, FileMode.Open, FileAccess.Read);
				List<string> buf=new List<string>();
				StreamReader sr = new StreamReader(fss, System.Text.Encoding.Default);
				// Collects lines until ReadLine returns null at end of stream; line terminators
				// are dropped and an empty file yields an empty array, not null.
				while (true)
				{
					string line = sr.ReadLine();
					if (line==null) break;
					buf.Add(line);
				}
				sr.Close();
				buffer=buf.ToArray();
			}
			catch
			{
				buffer = null;
				return false;
			}
			return true;
			
		}
	}
}
