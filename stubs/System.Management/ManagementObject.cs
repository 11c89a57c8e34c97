// Stand-in for Windows' System.Management (WMI), which Mono does not implement. It holds only
// what MyIO calls: a ManagementObject for a Win32_LogicalDisk path whose "Size" and "FreeSpace"
// come from the file system that holds the drive's root folder, on Linux the folder "X:\" in
// the working directory, the same one MyIO.getDiskSize checks with Directory.Exists.
using System.Collections.Generic;
using System.IO;

namespace System.Management
{
	public class PropertyData
	{
		internal PropertyData(object value)
		{
			Value = value;
		}

		public object Value { get; private set; }
	}

	public class PropertyDataCollection
	{
		readonly Dictionary<string, PropertyData> properties = new Dictionary<string, PropertyData>();

		internal void Add(string name, object value)
		{
			properties[name] = new PropertyData(value);
		}

		public PropertyData this[string propertyName]
		{
			get { return properties[propertyName]; }
		}
	}

	public class ManagementBaseObject : System.ComponentModel.Component
	{
		readonly PropertyDataCollection properties = new PropertyDataCollection();

		public PropertyDataCollection Properties
		{
			get { return properties; }
		}
	}

	public class ManagementObject : ManagementBaseObject
	{
		public ManagementObject(string path)
		{
			// Win32_LogicalDisk.DeviceID="D:" names the drive D:, whose root is the folder "D:\".
			const string prefix = "Win32_LogicalDisk.DeviceID=\"";
			if (!path.StartsWith(prefix) || !path.EndsWith("\""))
				throw new NotSupportedException("Only Win32_LogicalDisk.DeviceID paths are supported: " + path);
			string deviceId = path.Substring(prefix.Length, path.Length - prefix.Length - 1);
			DriveInfo drive = new DriveInfo(Path.GetFullPath(deviceId + "\\"));
			// WMI gives both as uint64, and MyIO unboxes them as ulong.
			Properties.Add("Size", (ulong)drive.TotalSize);
			Properties.Add("FreeSpace", (ulong)drive.TotalFreeSpace);
		}
	}
}
