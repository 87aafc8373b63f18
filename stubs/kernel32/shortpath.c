/* Stand-in for the Windows kernel32.dll GetShortPathName used by the core's Fortran engine set-up:
 * Unix file systems have no 8.3 short names, so the short name is the path itself. As on Windows,
 * it returns the length copied, or the size needed when the buffer is too small. */
#include <string.h>

int GetShortPathName(const char *longPath, char *shortPath, int bufferSize)
{
    int length = (int)strlen(longPath);
    if (length + 1 > bufferSize)
        return length + 1;
    memcpy(shortPath, longPath, length + 1);
    return length;
}
