/* Native stand-in for the Windows DLLs the code P/Invokes (wininet.dll and
 * shell32.dll) when it runs under Mono on Linux. Built by win32.targets into
 * every project's output folder as libwininet.so and libshell32.so, which
 * Mono finds by file name for DllImport("wininet.dll") / ("shell32.dll"). */
#define _GNU_SOURCE
#include <errno.h>
#include <ifaddrs.h>
#include <net/if.h>
#include <spawn.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <sys/wait.h>

extern char **environ;

#define INTERNET_CONNECTION_LAN 0x02
#define E_FAIL ((int)0x80004005)

/* wininet: connected while a network interface other than loopback is up. */
int InternetGetConnectedState(int *flags, int reserved)
{
    struct ifaddrs *list, *a;
    int up = 0;
    (void)reserved;
    if (flags) *flags = 0;
    if (getifaddrs(&list) != 0) return 0;
    for (a = list; a; a = a->ifa_next)
        if ((a->ifa_flags & IFF_UP) && (a->ifa_flags & IFF_RUNNING) && !(a->ifa_flags & IFF_LOOPBACK))
            up = 1;
    freeifaddrs(list);
    if (up && flags) *flags = INTERNET_CONNECTION_LAN;
    return up;
}

/* shell32: no shell to notify. */
void SHChangeNotify(int event, unsigned flags, void *item1, void *item2)
{
    (void)event; (void)flags; (void)item1; (void)item2;
}

/* shell32: the "item id list" is an allocated copy of the UTF-16 path. */
void *ILCreateFromPathW(const uint16_t *path)
{
    size_t n = 0;
    uint16_t *copy;
    if (!path) return NULL;
    while (path[n]) n++;
    copy = malloc((n + 1) * sizeof(uint16_t));
    if (copy) memcpy(copy, path, (n + 1) * sizeof(uint16_t));
    return copy;
}

void ILFree(void *pidl)
{
    free(pidl);
}

/* UTF-16 to UTF-8, appended to out (which has room for 4 bytes per unit). */
static char *utf8(const uint16_t *s, char *out)
{
    for (; *s; s++) {
        uint32_t c = *s;
        if (c >= 0xD800 && c < 0xDC00 && s[1] >= 0xDC00 && s[1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (*++s - 0xDC00);
        if (c < 0x80) *out++ = (char)c;
        else if (c < 0x800) { *out++ = 0xC0 | (c >> 6); *out++ = 0x80 | (c & 0x3F); }
        else if (c < 0x10000) { *out++ = 0xE0 | (c >> 12); *out++ = 0x80 | ((c >> 6) & 0x3F); *out++ = 0x80 | (c & 0x3F); }
        else { *out++ = 0xF0 | (c >> 18); *out++ = 0x80 | ((c >> 12) & 0x3F); *out++ = 0x80 | ((c >> 6) & 0x3F); *out++ = 0x80 | (c & 0x3F); }
    }
    *out = 0;
    return out;
}

/* shell32: runs the explorer.exe found on PATH with /select,<path>. */
int SHOpenFolderAndSelectItems(const uint16_t *pidl, unsigned cidl, void *apidl, unsigned flags)
{
    size_t n = 0;
    char *arg;
    char *argv[3];
    pid_t pid;
    int status, rc;
    (void)cidl; (void)apidl; (void)flags;
    if (!pidl) return E_FAIL;
    while (pidl[n]) n++;
    arg = malloc(8 + 4 * n + 1);
    if (!arg) return E_FAIL;
    strcpy(arg, "/select,");
    utf8(pidl, arg + 8);
    argv[0] = "explorer.exe"; argv[1] = arg; argv[2] = NULL;
    rc = posix_spawnp(&pid, "explorer.exe", NULL, NULL, argv, environ);
    free(arg);
    if (rc != 0) return E_FAIL;
    while (waitpid(pid, &status, 0) < 0 && errno == EINTR) ;
    return 0;
}

/* shell32: there are no shell icons here, so this fails and callers fall back. */
void *SHGetFileInfo(const char *path, unsigned attributes, void *info, unsigned size, unsigned flags)
{
    (void)path; (void)attributes; (void)info; (void)size; (void)flags;
    return NULL;
}
