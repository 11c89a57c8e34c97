/* Stand-in for kernel32's GetDiskFreeSpaceEx, which MyIO.FreeSpace2 calls and which Mono on
 * Linux looks up in the process itself. Built into a shared library and loaded with LD_PRELOAD,
 * it answers from statvfs: 1 when the path can be read, 0 when it can't. */
#include <sys/statvfs.h>

int GetDiskFreeSpaceEx(const char *directory, long long *freeBytesAvailable,
                       long long *totalNumberOfBytes, long long *totalNumberOfFreeBytes)
{
	struct statvfs fs;
	if (statvfs(directory, &fs) != 0)
		return 0;
	*freeBytesAvailable = (long long)fs.f_bavail * fs.f_frsize;
	*totalNumberOfBytes = (long long)fs.f_blocks * fs.f_frsize;
	*totalNumberOfFreeBytes = (long long)fs.f_bfree * fs.f_frsize;
	return 1;
}
