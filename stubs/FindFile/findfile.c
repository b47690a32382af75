/* Stand-in for Windows kernel32.dll's FindFirstFile, FindNextFile and FindClose, which
   007_DiskMonitor's diskInfoClass calls to add up folder and file sizes: the entries of one
   directory ("." first and ".." second, as NTFS lists them, then the rest), with the directory
   (16) and reparse point (1024, here: a symbolic link) attributes and the size split into high
   and low halves. The pattern is "DIR\*.*"; backslashes count as "/". Strings are UTF-8, as Mono
   passes CharSet.Auto strings on Linux.
   Build: gcc -shared -fPIC -o /usr/local/lib/libfindfile.so stubs/FindFile/findfile.c && ldconfig
   (007's DiskMonitor.exe.config maps "kernel32" to libfindfile.so). */
#include <dirent.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>

typedef struct {
    uint32_t dwFileAttributes;
    uint32_t times[6];
    uint32_t nFileSizeHigh;
    uint32_t nFileSizeLow;
    uint32_t dwReserved0;
    uint32_t dwReserved1;
    char cFileName[260];
    char cAlternateFileName[14];
} FIND_DATA;

typedef struct {
    DIR *dir;
    char path[4096];
    int next; /* 0: "..", then readdir */
} FIND_HANDLE;

#define INVALID_HANDLE ((FIND_HANDLE *)(intptr_t)-1)

static void fill(FIND_HANDLE *h, const char *name, FIND_DATA *data)
{
    char full[8192];
    struct stat st;
    memset(data, 0, sizeof(*data));
    snprintf(data->cFileName, sizeof(data->cFileName), "%s", name);
    snprintf(full, sizeof(full), "%s/%s", h->path, name);
    if (lstat(full, &st) != 0) {
        return;
    }
    if (S_ISLNK(st.st_mode)) {
        data->dwFileAttributes |= 1024;
        stat(full, &st);
    }
    data->dwFileAttributes |= S_ISDIR(st.st_mode) ? 16 : 128;
    if (!S_ISDIR(st.st_mode)) {
        data->nFileSizeHigh = (uint32_t)((uint64_t)st.st_size >> 32);
        data->nFileSizeLow = (uint32_t)((uint64_t)st.st_size & 0xffffffffu);
    }
}

FIND_HANDLE *FindFirstFile(const char *pattern, FIND_DATA *data)
{
    FIND_HANDLE *h = calloc(1, sizeof(FIND_HANDLE));
    char *p, *slash;
    snprintf(h->path, sizeof(h->path), "%s", pattern);
    for (p = h->path; *p; p++) {
        if (*p == '\\') *p = '/';
    }
    slash = strrchr(h->path, '/');
    if (slash && strchr(slash, '*')) {
        *slash = 0;
    }
    h->dir = opendir(h->path[0] ? h->path : "/");
    if (!h->dir) {
        free(h);
        return INVALID_HANDLE;
    }
    fill(h, ".", data);
    return h;
}

int FindNextFile(FIND_HANDLE *h, FIND_DATA *data)
{
    struct dirent *e;
    if (h == INVALID_HANDLE || !h) return 0;
    if (h->next == 0) {
        h->next = 1;
        fill(h, "..", data);
        return 1;
    }
    while ((e = readdir(h->dir)) != NULL) {
        if (strcmp(e->d_name, ".") && strcmp(e->d_name, "..")) {
            fill(h, e->d_name, data);
            return 1;
        }
    }
    return 0;
}

int FindClose(FIND_HANDLE *h)
{
    if (h == INVALID_HANDLE || !h) return 0;
    closedir(h->dir);
    free(h);
    return 1;
}
