/*
 * Stand-in for the Windows kernel32.dll entries that the programs call through [DllImport]
 * (GetPrivateProfileString: 001 Checker, 013 ElreviaStarter, 016 ElreviaRemoteStarter;
 * QueryFullProcessImageName: 013 ProcessHelper). Mono on Linux has neither; the build
 * compiles this file into libkernel32stub.so beside each calling assembly, and a <dllmap>
 * in that assembly's .config points kernel32.dll here. Strings are UTF-16 (CharSet.Unicode).
 */
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/types.h>
#include <unistd.h>

typedef uint16_t wchar16;

static size_t wlen(const wchar16 *s)
{
    size_t n = 0;
    while (s && s[n])
        n++;
    return n;
}

/* UTF-16 to UTF-8, for the file name. */
static char *to_utf8(const wchar16 *s)
{
    size_t n = wlen(s), o = 0;
    char *out = malloc(n * 3 + 1);
    for (size_t i = 0; i < n; i++) {
        uint32_t c = s[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < n)
            c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00);
        if (c < 0x80) out[o++] = (char)c;
        else if (c < 0x800) { out[o++] = 0xC0 | (c >> 6); out[o++] = 0x80 | (c & 0x3F); }
        else if (c < 0x10000) { out[o++] = 0xE0 | (c >> 12); out[o++] = 0x80 | ((c >> 6) & 0x3F); out[o++] = 0x80 | (c & 0x3F); }
        else { out[o++] = 0xF0 | (c >> 18); out[o++] = 0x80 | ((c >> 12) & 0x3F); out[o++] = 0x80 | ((c >> 6) & 0x3F); out[o++] = 0x80 | (c & 0x3F); }
    }
    out[o] = 0;
    return out;
}

/* UTF-8 to UTF-16 into out (room for max units); returns the units written. */
static size_t from_utf8(const char *s, size_t len, wchar16 *out, size_t max)
{
    size_t o = 0;
    for (size_t i = 0; i < len && o < max;) {
        unsigned char b = (unsigned char)s[i];
        uint32_t c;
        int extra = b >= 0xF0 ? 3 : b >= 0xE0 ? 2 : b >= 0xC0 ? 1 : 0;
        c = extra == 0 ? b : b & (0x3F >> extra);
        for (i++; extra > 0 && i < len; extra--, i++)
            c = (c << 6) | ((unsigned char)s[i] & 0x3F);
        if (c >= 0x10000) {
            if (o + 1 >= max) break;
            c -= 0x10000;
            out[o++] = 0xD800 + (c >> 10);
            out[o++] = 0xDC00 + (c & 0x3FF);
        } else {
            out[o++] = (wchar16)c;
        }
    }
    return o;
}

/* Case-insensitive (ASCII) comparison of a UTF-8 run with a UTF-16 name. */
static int same_name(const char *s, size_t len, const wchar16 *name)
{
    wchar16 buf[1024];
    size_t n = from_utf8(s, len, buf, 1024);
    if (n != wlen(name))
        return 0;
    for (size_t i = 0; i < n; i++) {
        wchar16 a = buf[i], b = name[i];
        if (a >= 'A' && a <= 'Z') a += 32;
        if (b >= 'A' && b <= 'Z') b += 32;
        if (a != b)
            return 0;
    }
    return 1;
}

static void trim(const char **s, size_t *len)
{
    while (*len && (**s == ' ' || **s == '\t')) { (*s)++; (*len)--; }
    while (*len && ((*s)[*len - 1] == ' ' || (*s)[*len - 1] == '\t' || (*s)[*len - 1] == '\r')) (*len)--;
}

static uint32_t copy_out(const char *value, size_t len, wchar16 *ret, uint32_t size)
{
    if (size == 0)
        return 0;
    size_t n = from_utf8(value, len, ret, size - 1);
    ret[n] = 0;
    return (uint32_t)n;
}

/* Reads the value of key in section of an INI file; the default where either is missing. */
uint32_t GetPrivateProfileString(const wchar16 *app, const wchar16 *key, const wchar16 *def,
                                 wchar16 *ret, uint32_t size, const wchar16 *file)
{
    char *path = to_utf8(file);
    FILE *f = fopen(path, "rb");
    free(path);
    if (f) {
        char line[4096];
        int in_section = 0;
        while (fgets(line, sizeof line, f)) {
            const char *s = line;
            size_t len = strcspn(line, "\n");
            if (len >= 3 && memcmp(s, "\xEF\xBB\xBF", 3) == 0) { s += 3; len -= 3; }
            trim(&s, &len);
            if (len == 0 || *s == ';')
                continue;
            if (*s == '[') {
                const char *end = memchr(s, ']', len);
                in_section = end && same_name(s + 1, (size_t)(end - s - 1), app);
                continue;
            }
            const char *eq = memchr(s, '=', len);
            if (!in_section || !eq)
                continue;
            const char *name = s, *value = eq + 1;
            size_t name_len = (size_t)(eq - s), value_len = len - name_len - 1;
            trim(&name, &name_len);
            if (!same_name(name, name_len, key))
                continue;
            trim(&value, &value_len);
            if (value_len >= 2 && (*value == '"' || *value == '\'') && value[value_len - 1] == *value) {
                value++;
                value_len -= 2;
            }
            fclose(f);
            return copy_out(value, value_len, ret, size);
        }
        fclose(f);
    }
    size_t n = wlen(def);
    while (n && def[n - 1] == ' ')
        n--;
    if (size == 0)
        return 0;
    if (n > size - 1)
        n = size - 1;
    memcpy(ret, def, n * sizeof(wchar16));
    ret[n] = 0;
    return (uint32_t)n;
}

uint32_t GetPrivateProfileStringW(const wchar16 *app, const wchar16 *key, const wchar16 *def,
                                  wchar16 *ret, uint32_t size, const wchar16 *file)
{
    return GetPrivateProfileString(app, key, def, ret, size, file);
}

/*
 * Under Mono a Process.Handle is a pointer to the runtime's handle record (MonoW32Handle):
 * type, ref count, signalled, in use, a mutex, a condition, then a pointer to the process
 * data, whose first field is the process id. The image path is then /proc/<pid>/exe.
 */
typedef struct {
    int type;
    unsigned int ref;
    int signalled;
    int in_use;
    pthread_mutex_t signal_mutex;
    pthread_cond_t signal_cond;
    void *specific;
} mono_handle;

enum { MONO_W32TYPE_PROCESS = 4 };

int QueryFullProcessImageName(void *process, uint32_t flags, wchar16 *name, uint32_t *size)
{
    const mono_handle *handle = process;
    (void)flags;
    if (!handle || handle->type != MONO_W32TYPE_PROCESS || !handle->specific || !size)
        return 0;
    char link[64], target[4096];
    snprintf(link, sizeof link, "/proc/%d/exe", *(const pid_t *)handle->specific);
    ssize_t len = readlink(link, target, sizeof target - 1);
    if (len <= 0)
        return 0;
    if ((uint32_t)len + 1 > *size)
        return 0;
    *size = copy_out(target, (size_t)len, name, *size);
    return 1;
}

int QueryFullProcessImageNameW(void *process, uint32_t flags, wchar16 *name, uint32_t *size)
{
    return QueryFullProcessImageName(process, flags, name, size);
}
