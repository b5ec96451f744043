/*
 * Stand-in for the Windows DLL calls of 007_HexSimDomain/src/Interop.cs when run under Mono on
 * Linux:
 *   kernel32.dll!GetShortPathName  - Linux has no 8.3 short names, so the path is returned as it is.
 *   shell32.dll!SHFileOperation    - only FO_DELETE is used (Interop.Recycle); there is no recycle
 *                                    bin, so the file or directory (with its contents) is deleted.
 * "HexSim nongui.dll.config" maps kernel32.dll and shell32.dll to this library (libhexsimnative.so).
 * Also for 010_HexSimCommandLine/src/MyComparer.cs (its App.config maps shlwapi.dll here):
 *   shlwapi.dll!StrCmpLogicalW     - Explorer's name order: letters without regard to case, digit
 *                                    runs by their numeric value ("map2" before "map10").
 */
#define _XOPEN_SOURCE 700
#include <ftw.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

/* Mono marshals string/StringBuilder with CharSet.Auto as UTF-8 on Linux. */
int GetShortPathName(const char *longPath, char *shortPath, int shortPathLength)
{
    int n = (int)strlen(longPath);
    /* Like Windows: a buffer too small gives the size needed, null included. */
    if (shortPath == NULL || n + 1 > shortPathLength)
        return n + 1;
    memcpy(shortPath, longPath, (size_t)n + 1);
    return n;
}
int GetShortPathNameA(const char *l, char *s, int n) { return GetShortPathName(l, s, n); }

/* The 64-bit SHFILEOPSTRUCT of Interop.cs (Pack = 8, strings as UTF-16). */
typedef struct
{
    void *hwnd;
    unsigned int wFunc;
    const unsigned short *pFrom;
    const unsigned short *pTo;
    short fFlags;
    int fAnyOperationsAborted;
    void *hNameMappings;
    const unsigned short *lpszProgressTitle;
} SHFILEOPSTRUCT64;

#define FO_DELETE 3

/* UTF-16 (one name of the list) to UTF-8; returns the number of UTF-16 units read. */
static size_t utf16_to_utf8(const unsigned short *src, char *dst, size_t dstSize)
{
    size_t i = 0, o = 0;
    while (src[i] != 0)
    {
        unsigned int c = src[i++];
        if (c >= 0xD800 && c < 0xDC00 && src[i] >= 0xDC00 && src[i] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (src[i++] - 0xDC00);
        if (o + 5 >= dstSize)
            break;
        if (c < 0x80) dst[o++] = (char)c;
        else if (c < 0x800) { dst[o++] = (char)(0xC0 | (c >> 6)); dst[o++] = (char)(0x80 | (c & 0x3F)); }
        else if (c < 0x10000) { dst[o++] = (char)(0xE0 | (c >> 12)); dst[o++] = (char)(0x80 | ((c >> 6) & 0x3F)); dst[o++] = (char)(0x80 | (c & 0x3F)); }
        else { dst[o++] = (char)(0xF0 | (c >> 18)); dst[o++] = (char)(0x80 | ((c >> 12) & 0x3F)); dst[o++] = (char)(0x80 | ((c >> 6) & 0x3F)); dst[o++] = (char)(0x80 | (c & 0x3F)); }
    }
    dst[o] = 0;
    return i;
}

static int remove_entry(const char *path, const struct stat *sb, int flag, struct FTW *ftw)
{
    (void)sb; (void)flag; (void)ftw;
    return remove(path);
}

int SHFileOperation(SHFILEOPSTRUCT64 *op)
{
    char path[4096];
    const unsigned short *p;
    if (op == NULL || op->pFrom == NULL)
        return 1;
    if (op->wFunc != FO_DELETE)
        return 1;   /* only deletion is stood in for */
    /* pFrom is a list of names, each ended by a null, the list by a second null. */
    for (p = op->pFrom; *p != 0; p++)
    {
        p += utf16_to_utf8(p, path, sizeof path);
        if (nftw(path, remove_entry, 16, FTW_DEPTH | FTW_PHYS) != 0)
            return 2;   /* Windows returns a nonzero error code too */
    }
    op->fAnyOperationsAborted = 0;
    return 0;
}
int SHFileOperationW(SHFILEOPSTRUCT64 *op) { return SHFileOperation(op); }

/* Strings come as UTF-16 (CharSet.Unicode). Returns -1, 0 or 1 like StrCmpLogicalW. */
static unsigned int fold(unsigned short c) { return (c >= 'A' && c <= 'Z') ? c + ('a' - 'A') : c; }
static int is_digit16(unsigned short c) { return c >= '0' && c <= '9'; }

int StrCmpLogicalW(const unsigned short *x, const unsigned short *y)
{
    while (*x != 0 && *y != 0)
    {
        if (is_digit16(*x) && is_digit16(*y))
        {
            const unsigned short *xs, *ys;
            size_t xn = 0, yn = 0, i;
            while (*x == '0') x++;
            while (*y == '0') y++;
            xs = x; ys = y;
            while (is_digit16(x[xn])) xn++;
            while (is_digit16(y[yn])) yn++;
            /* Without leading zeros the longer run is the bigger number. */
            if (xn != yn)
                return xn < yn ? -1 : 1;
            for (i = 0; i < xn; i++)
                if (xs[i] != ys[i])
                    return xs[i] < ys[i] ? -1 : 1;
            x += xn; y += yn;
            continue;
        }
        if (fold(*x) != fold(*y))
            return fold(*x) < fold(*y) ? -1 : 1;
        x++; y++;
    }
    if (*x == *y) return 0;
    return *x == 0 ? -1 : 1;
}
