/*
 * Linux replacement for the Windows API and C runtime members that Module1 calls (KERNEL32.dll,
 * ucrtbase.dll, USER32.dll, msvcrt.dll), mapped from those names by Module1.dll.config. Called
 * members only. The module's wide strings are UTF-16, as Windows' wchar_t: they are converted to
 * UTF-8 for the system and back. Members that only forward to the C library (free, strrchr) are
 * found in libc through this library's dependencies.
 */
#define _GNU_SOURCE
#include <errno.h>
#include <fcntl.h>
#include <stdarg.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <time.h>
#include <unistd.h>

typedef uint16_t WCHAR;

/* UTF-16 to a new UTF-8 string (free it), or NULL for NULL. */
static char *to_utf8(const WCHAR *s)
{
    if (!s)
        return NULL;
    size_t n = 0;
    while (s[n])
        n++;
    char *out = malloc(n * 3 + 1), *o = out;
    for (size_t i = 0; i < n; i++) {
        uint32_t c = s[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < n && s[i + 1] >= 0xDC00 && s[i + 1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00);
        if (c < 0x80) {
            *o++ = c;
        } else if (c < 0x800) {
            *o++ = 0xC0 | c >> 6;
            *o++ = 0x80 | (c & 0x3F);
        } else if (c < 0x10000) {
            *o++ = 0xE0 | c >> 12;
            *o++ = 0x80 | (c >> 6 & 0x3F);
            *o++ = 0x80 | (c & 0x3F);
        } else {
            *o++ = 0xF0 | c >> 18;
            *o++ = 0x80 | (c >> 12 & 0x3F);
            *o++ = 0x80 | (c >> 6 & 0x3F);
            *o++ = 0x80 | (c & 0x3F);
        }
    }
    *o = 0;
    return out;
}

/* UTF-8 to UTF-16 in out (room for size units, terminator included when it fits); returns the
 * units the text needs, terminator excluded. */
static size_t to_utf16(const char *s, WCHAR *out, size_t size)
{
    const unsigned char *p = (const unsigned char *)s;
    size_t n = 0;
    while (*p) {
        uint32_t c = *p++;
        int more = c >= 0xF0 ? 3 : c >= 0xE0 ? 2 : c >= 0xC0 ? 1 : 0;
        if (more)
            c &= 0x3F >> more;
        while (more-- && (*p & 0xC0) == 0x80)
            c = c << 6 | (*p++ & 0x3F);
        if (c >= 0x10000) {
            if (n + 1 < size) {
                out[n] = 0xD800 + ((c - 0x10000) >> 10);
                out[n + 1] = 0xDC00 + ((c - 0x10000) & 0x3FF);
            }
            n += 2;
        } else {
            if (n < size)
                out[n] = c;
            n++;
        }
    }
    if (n < size)
        out[n] = 0;
    return n;
}

/* Windows' rule for a string handed back in a caller's buffer: the length copied, or the size
 * needed, terminator included, when the buffer is too small. */
static uint32_t give_back(const char *s, WCHAR *buf, uint32_t size)
{
    size_t n = to_utf16(s, buf, size);
    return n < size ? (uint32_t)n : (uint32_t)n + 1;
}

/* The process heap: each block keeps its size before it, so that a reallocation can zero-fill
 * what it adds. */
#define HEAP_ZERO_MEMORY 8
#define HEADER 16

static int process_heap;

void *GetProcessHeap(void)
{
    return &process_heap;
}

void *HeapAlloc(void *heap, uint32_t flags, size_t size)
{
    char *block = (flags & HEAP_ZERO_MEMORY) ? calloc(1, HEADER + size) : malloc(HEADER + size);
    if (!block)
        return NULL;
    *(size_t *)block = size;
    return block + HEADER;
}

void *HeapReAlloc(void *heap, uint32_t flags, void *mem, size_t size)
{
    if (!mem)
        return NULL;
    char *block = (char *)mem - HEADER;
    size_t old = *(size_t *)block;
    block = realloc(block, HEADER + size);
    if (!block)
        return NULL;
    if ((flags & HEAP_ZERO_MEMORY) && size > old)
        memset(block + HEADER + old, 0, size - old);
    *(size_t *)block = size;
    return block + HEADER;
}

int HeapFree(void *heap, uint32_t flags, void *mem)
{
    if (mem)
        free((char *)mem - HEADER);
    return 1;
}

void Sleep(uint32_t ms)
{
    struct timespec t = { ms / 1000, (long)(ms % 1000) * 1000000 };
    while (nanosleep(&t, &t) == -1 && errno == EINTR)
        ;
}

int CopyFileW(const WCHAR *existing, const WCHAR *target, int failIfExists)
{
    char *from = to_utf8(existing), *to = to_utf8(target);
    int ok = 0, in = open(from, O_RDONLY), out = -1;
    if (in >= 0) {
        struct stat st;
        fstat(in, &st);
        out = open(to, O_WRONLY | O_CREAT | O_TRUNC | (failIfExists ? O_EXCL : 0), st.st_mode & 0777);
    }
    if (out >= 0) {
        char buf[65536];
        ssize_t n;
        ok = 1;
        while ((n = read(in, buf, sizeof buf)) > 0)
            if (write(out, buf, n) != n)
                ok = 0;
        if (n < 0)
            ok = 0;
        close(out);
    }
    if (in >= 0)
        close(in);
    free(from);
    free(to);
    return ok;
}

int DeleteFileW(const WCHAR *name)
{
    char *path = to_utf8(name);
    int ok = unlink(path) == 0;
    free(path);
    return ok;
}

int _unlink(const char *path)
{
    return unlink(path);
}

uint32_t GetFileAttributesW(const WCHAR *name)
{
    char *path = to_utf8(name);
    struct stat st;
    int found = stat(path, &st) == 0;
    free(path);
    if (!found)
        return 0xFFFFFFFF;
    /* FILE_ATTRIBUTE_DIRECTORY, or FILE_ATTRIBUTE_NORMAL */
    return S_ISDIR(st.st_mode) ? 0x10 : 0x80;
}

int CreateDirectoryW(const WCHAR *name, void *security)
{
    char *path = to_utf8(name);
    int ok = mkdir(path, 0777) == 0;
    free(path);
    return ok;
}

uint32_t GetCurrentDirectoryW(uint32_t size, WCHAR *buf)
{
    char *dir = getcwd(NULL, 0);
    if (!dir)
        return 0;
    uint32_t n = give_back(dir, buf, size);
    free(dir);
    return n;
}

int SetCurrentDirectoryW(const WCHAR *name)
{
    char *path = to_utf8(name);
    int ok = chdir(path) == 0;
    free(path);
    return ok;
}

uint32_t GetEnvironmentVariableW(const WCHAR *name, WCHAR *buf, uint32_t size)
{
    char *key = to_utf8(name);
    const char *value = getenv(key);
    free(key);
    if (!value) {
        errno = ENOENT;
        return 0;
    }
    return give_back(value, buf, size);
}

int SetEnvironmentVariableW(const WCHAR *name, const WCHAR *value)
{
    char *key = to_utf8(name), *text = to_utf8(value);
    int ok = (text ? setenv(key, text, 1) : unsetenv(key)) == 0;
    free(key);
    free(text);
    return ok;
}

int64_t _time64(int64_t *out)
{
    int64_t now = time(NULL);
    if (out)
        *out = now;
    return now;
}

/* wcsstr on UTF-16 text (Linux's wchar_t is 32 bits). */
WCHAR *w16_wcsstr(const WCHAR *s, const WCHAR *sub)
{
    for (;; s++) {
        size_t i = 0;
        while (sub[i] && s[i] == sub[i])
            i++;
        if (!sub[i])
            return (WCHAR *)s;
        if (!*s)
            return NULL;
    }
}

/* The C runtime's _open, with Windows' flag values. */
int _open(const char *path, int flags)
{
    static const int map[][2] = {
        { 0x1, O_WRONLY }, { 0x2, O_RDWR }, { 0x8, O_APPEND }, { 0x100, O_CREAT }, { 0x200, O_TRUNC }, { 0x400, O_EXCL }
    };
    int native = 0;
    for (size_t i = 0; i < sizeof map / sizeof map[0]; i++)
        if (flags & map[i][0])
            native |= map[i][1];
    /* _O_BINARY (0x8000) has no meaning here: every file is binary. */
    return open(path, native, 0666);
}

int _close(int fd)
{
    return close(fd);
}

/* Windows error codes that have a POSIX counterpart. */
static int errno_of(uint32_t code)
{
    switch (code) {
    case 2: case 3: return ENOENT;
    case 4: return EMFILE;
    case 5: return EACCES;
    case 6: return EBADF;
    case 8: case 14: return ENOMEM;
    case 32: case 33: return EBUSY;
    case 80: case 183: return EEXIST;
    case 87: return EINVAL;
    case 112: return ENOSPC;
    case 145: return ENOTEMPTY;
    default: return 0;
    }
}

#define FORMAT_MESSAGE_FROM_STRING 0x400
#define FORMAT_MESSAGE_FROM_SYSTEM 0x1000

uint32_t FormatMessageW(uint32_t flags, const void *source, uint32_t id, uint32_t lang, WCHAR *buf, uint32_t size, va_list *args)
{
    char line[256];
    char *text = NULL;
    if (flags & FORMAT_MESSAGE_FROM_STRING) {
        text = to_utf8(source);
    } else if (flags & FORMAT_MESSAGE_FROM_SYSTEM) {
        int e = errno_of(id);
        if (e)
            snprintf(line, sizeof line, "%s.\r\n", strerror(e));
        else
            snprintf(line, sizeof line, "Windows error %u.\r\n", id);
        text = strdup(line);
    }
    if (!text)
        return 0;
    size_t n = to_utf16(text, buf, size);
    free(text);
    if (n >= size) {
        errno = ENOBUFS;
        return 0;
    }
    return (uint32_t)n;
}

/* No window system here: there is never a message to dispatch. */
intptr_t DispatchMessageW(void *msg)
{
    return 0;
}

/* A per-process secret, as on Windows: EncodePointer and DecodePointer are each other's inverse. */
static uintptr_t pointer_secret(void)
{
    static uintptr_t secret;
    if (!secret)
        secret = ((uintptr_t)&secret * 2654435761u) ^ (uintptr_t)getpid() ^ 0x5A5A5A5Au;
    return secret;
}

void *EncodePointer(void *p)
{
    return (void *)((uintptr_t)p ^ pointer_secret());
}

void *DecodePointer(void *p)
{
    return (void *)((uintptr_t)p ^ pointer_secret());
}

void _cexit(void)
{
    fflush(NULL);
}

/* C++ operator new and operator delete. */
void *cxx_new(size_t size)
{
    return malloc(size ? size : 1);
}

void cxx_delete(void *p)
{
    free(p);
}

/* File handles are the file descriptors; INVALID_HANDLE_VALUE is -1. */
#define GENERIC_READ 0x80000000u
#define GENERIC_WRITE 0x40000000u

void *CreateFileW(const WCHAR *name, uint32_t access, uint32_t share, void *security, uint32_t disposition, uint32_t attributes, void *template_file)
{
    /* CREATE_NEW 1, CREATE_ALWAYS 2, OPEN_EXISTING 3, OPEN_ALWAYS 4, TRUNCATE_EXISTING 5 */
    static const int dispositions[] = { 0, O_CREAT | O_EXCL, O_CREAT | O_TRUNC, 0, O_CREAT, O_TRUNC };
    int flags = (access & GENERIC_READ) && (access & GENERIC_WRITE) ? O_RDWR : (access & GENERIC_WRITE) ? O_WRONLY : O_RDONLY;
    if (disposition < 1 || disposition > 5) {
        errno = EINVAL;
        return (void *)(intptr_t)-1;
    }
    char *path = to_utf8(name);
    int fd = open(path, flags | dispositions[disposition], 0666);
    free(path);
    return (void *)(intptr_t)fd;
}

int WriteFile(void *handle, const void *buf, uint32_t size, uint32_t *written, void *overlapped)
{
    uint32_t done = 0;
    while (done < size) {
        ssize_t n = write((int)(intptr_t)handle, (const char *)buf + done, size - done);
        if (n < 0) {
            if (errno == EINTR)
                continue;
            break;
        }
        done += n;
    }
    if (written)
        *written = done;
    return done == size;
}

int CloseHandle(void *handle)
{
    return close((int)(intptr_t)handle) == 0;
}
