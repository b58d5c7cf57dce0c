/*
 * Windows API stand-in for Mono on Linux (not Windows itself: Windows is the host of this program).
 * Mono's dllmap entries in each assembly's .dll.config point "kernel32", "shell32" and "LinkMsg.dll"
 * at this library (libwinapi.so); the project's P/Invoke declarations stay as they are.
 *   kernel32  GetPrivateProfileStringA/W, GetPrivateProfileIntW: INI files as Windows reads them.
 *             LoadLibraryA, LoadLibraryExA, GetProcAddress, FreeLibrary: over dlopen/dlsym/dlclose,
 *             handing out small module handles that fit in 32 bits.
 *   shell32   SHGetFolderPathA, SHGetSpecialFolderPathA: the CSIDL folders under $WINAPI_STUB_ROOT
 *             (default $HOME/winapi-stub), laid out as on Windows and created when asked for.
 *   LinkMsg   DispMsgHWND, the host program's message box: writes the message to standard error
 *             and answers IDOK.
 * Mono marshals ANSI strings as UTF-8 and Unicode strings as UTF-16.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <iconv.h>
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <wctype.h>

#if defined(__i386__)
#define WINAPI __attribute__((stdcall))
#else
#define WINAPI
#endif
#define EXPORT __attribute__((visibility("default")))

typedef uint16_t WCHAR;

/* ---------------------------------------------------------------- INI files */

/* Opens a path, reading '\' as a separator when the path as written does not exist. */
static FILE *open_path(const char *path, const char *mode)
{
    FILE *f = fopen(path, mode);
    if (!f && strchr(path, '\\')) {
        char *p = strdup(path), *c;
        for (c = p; *c; c++) if (*c == '\\') *c = '/';
        f = fopen(p, mode);
        free(p);
    }
    return f;
}

static char *read_file(const char *path, size_t *len)
{
    FILE *f = path ? open_path(path, "rb") : NULL;
    char *buf = NULL;
    size_t cap = 0, n = 0, r;
    if (!f) return NULL;
    do {
        if (n == cap) buf = realloc(buf, cap = cap ? cap * 2 : 4096);
        r = fread(buf + n, 1, cap - n, f);
        n += r;
    } while (r > 0);
    fclose(f);
    *len = n;
    return buf;
}

static int is_blank(WCHAR c) { return c == ' ' || c == '\t'; }

/* Names compare case-insensitively: ASCII always, other characters in the Unicode form only. */
static int same_name(const WCHAR *a, size_t alen, const WCHAR *b, size_t blen, int wide)
{
    size_t i;
    if (alen != blen) return 0;
    for (i = 0; i < alen; i++) {
        WCHAR x = a[i], y = b[i];
        if (x < 0x80 || wide) x = (WCHAR)towlower(x);
        if (y < 0x80 || wide) y = (WCHAR)towlower(y);
        if (x != y) return 0;
    }
    return 1;
}

/* Finds key in section (the first of each); the value is trimmed and loses enclosing quotes. */
static int ini_find(const WCHAR *t, size_t n, const WCHAR *sec, size_t slen, const WCHAR *key,
                    size_t klen, int wide, const WCHAR **val, size_t *vlen)
{
    size_t i = 0, s, e, q, k, v;
    int in = 0;
    while (i < n) {
        s = i;
        while (i < n && t[i] != '\r' && t[i] != '\n') i++;
        e = i;
        while (i < n && (t[i] == '\r' || t[i] == '\n')) i++;
        while (s < e && is_blank(t[s])) s++;
        while (e > s && is_blank(t[e - 1])) e--;
        if (s == e || t[s] == ';') continue;
        if (t[s] == '[') {
            size_t ns = s + 1, ne = e;
            while (ne > ns && t[ne - 1] != ']') ne--;
            if (ne > ns) ne--; else ne = e;
            while (ns < ne && is_blank(t[ns])) ns++;
            while (ne > ns && is_blank(t[ne - 1])) ne--;
            if (in) return 0;
            in = same_name(t + ns, ne - ns, sec, slen, wide);
            continue;
        }
        if (!in) continue;
        for (q = s; q < e && t[q] != '='; q++) ;
        for (k = q; k > s && is_blank(t[k - 1]); k--) ;
        if (!same_name(t + s, k - s, key, klen, wide)) continue;
        for (v = q < e ? q + 1 : e; v < e && is_blank(t[v]); v++) ;
        if (e - v >= 2 && (t[v] == '"' || t[v] == '\'') && t[e - 1] == t[v]) { v++; e--; }
        *val = t + v;
        *vlen = e - v;
        return 1;
    }
    return 0;
}

/* Copies at most size-1 characters and a terminating zero; returns the characters copied. */
static uint32_t copy_out(const WCHAR *v, size_t vlen, WCHAR *out, uint32_t size)
{
    if (size == 0 || !out) return 0;
    if (vlen > size - 1) vlen = size - 1;
    memcpy(out, v, vlen * sizeof(WCHAR));
    out[vlen] = 0;
    return (uint32_t)vlen;
}

/* A file without a UTF-16 byte order mark is in the ANSI code page (932, Japanese Windows). */
static WCHAR *file_to_utf16(const char *raw, size_t len, size_t *n)
{
    WCHAR *w;
    if (len >= 2 && (unsigned char)raw[0] == 0xFF && (unsigned char)raw[1] == 0xFE) {
        *n = (len - 2) / 2;
        w = malloc((*n + 1) * sizeof(WCHAR));
        memcpy(w, raw + 2, *n * sizeof(WCHAR));
        return w;
    }
    iconv_t cd = iconv_open("UTF-16LE", "CP932");
    char *in = (char *)raw, *outp;
    size_t inleft = len, outleft = (len + 1) * sizeof(WCHAR);
    w = malloc(outleft);
    outp = (char *)w;
    if (cd == (iconv_t)-1) {
        for (*n = 0; *n < len; (*n)++) w[*n] = (unsigned char)raw[*n];
        return w;
    }
    while (inleft > 0 && iconv(cd, &in, &inleft, &outp, &outleft) == (size_t)-1) {
        *(WCHAR *)outp = 0xFFFD; /* an invalid byte: replace it and go on */
        outp += sizeof(WCHAR); outleft -= sizeof(WCHAR);
        in++; inleft--;
    }
    iconv_close(cd);
    *n = (WCHAR *)outp - w;
    return w;
}

static size_t wlen(const WCHAR *s) { size_t n = 0; while (s && s[n]) n++; return n; }

static char *utf16_to_utf8(const WCHAR *s)
{
    size_t n = wlen(s), inleft = n * sizeof(WCHAR), outleft = n * 3 + 1;
    char *out = calloc(outleft, 1), *in = (char *)s, *o = out;
    iconv_t cd = iconv_open("UTF-8", "UTF-16LE");
    if (cd != (iconv_t)-1) { iconv(cd, &in, &inleft, &o, &outleft); iconv_close(cd); }
    return out;
}

/* The default loses its trailing blanks, as Windows documents. */
static uint32_t copy_default(const WCHAR *def, WCHAR *out, uint32_t size)
{
    size_t n = wlen(def);
    while (n > 0 && is_blank(def[n - 1])) n--;
    return copy_out(def, n, out, size);
}

static int profile_w(const WCHAR *sec, const WCHAR *key, const WCHAR *file, const WCHAR **val,
                     size_t *vlen, WCHAR **text)
{
    char *path = utf16_to_utf8(file), *raw;
    size_t len, n;
    raw = read_file(path, &len);
    free(path);
    *text = NULL;
    if (!raw || !sec || !key) { free(raw); return 0; }
    *text = file_to_utf16(raw, len, &n);
    free(raw);
    return ini_find(*text, n, sec, wlen(sec), key, wlen(key), 1, val, vlen);
}

EXPORT uint32_t WINAPI GetPrivateProfileStringW(const WCHAR *sec, const WCHAR *key, const WCHAR *def,
                                                WCHAR *out, uint32_t size, const WCHAR *file)
{
    const WCHAR *val; size_t vlen; WCHAR *text; uint32_t r;
    if (profile_w(sec, key, file, &val, &vlen, &text)) r = copy_out(val, vlen, out, size);
    else r = copy_default(def, out, size);
    free(text);
    return r;
}

/* The ANSI form hands back the value's bytes as they stand in the file (the ANSI code page). */
EXPORT uint32_t WINAPI GetPrivateProfileStringA(const char *sec, const char *key, const char *def,
                                                char *out, uint32_t size, const char *file)
{
    size_t len = 0, i, slen = sec ? strlen(sec) : 0, klen = key ? strlen(key) : 0;
    size_t dlen = def ? strlen(def) : 0, vlen = 0;
    char *raw = read_file(file, &len);
    WCHAR *t = malloc((len + slen + klen + dlen + 4) * sizeof(WCHAR));
    WCHAR *ws = t + len, *wk = ws + slen + 1, *wd = wk + klen + 1, *wo;
    const WCHAR *val;
    uint32_t r;
    for (i = 0; i < len; i++) t[i] = (unsigned char)raw[i];
    for (i = 0; i <= slen; i++) ws[i] = sec ? (unsigned char)sec[i] : 0;
    for (i = 0; i <= klen; i++) wk[i] = key ? (unsigned char)key[i] : 0;
    for (i = 0; i <= dlen; i++) wd[i] = def ? (unsigned char)def[i] : 0;
    wo = malloc(((size_t)size + 1) * sizeof(WCHAR));
    if (raw && sec && key && ini_find(t, len, ws, slen, wk, klen, 0, &val, &vlen))
        r = copy_out(val, vlen, wo, size);
    else
        r = copy_default(wd, wo, size);
    if (size > 0 && out) for (i = 0; i <= r; i++) out[i] = (char)wo[i];
    free(wo); free(t); free(raw);
    return r;
}

/* A missing key or an empty value gives the default; a negative value gives 0. */
EXPORT uint32_t WINAPI GetPrivateProfileIntW(const WCHAR *sec, const WCHAR *key, int32_t def,
                                             const WCHAR *file)
{
    const WCHAR *val; size_t vlen, i = 0; WCHAR *text;
    int64_t r = 0; int neg = 0, base = 10;
    if (!profile_w(sec, key, file, &val, &vlen, &text) || vlen == 0) { free(text); return (uint32_t)def; }
    if (val[i] == '-' || val[i] == '+') neg = val[i++] == '-';
    if (i + 1 < vlen && val[i] == '0' && (val[i + 1] == 'x' || val[i + 1] == 'X')) { base = 16; i += 2; }
    for (; i < vlen && r <= 0xFFFFFFFFLL; i++) {
        WCHAR c = val[i];
        int d = c >= '0' && c <= '9' ? c - '0'
              : base == 16 && c >= 'a' && c <= 'f' ? c - 'a' + 10
              : base == 16 && c >= 'A' && c <= 'F' ? c - 'A' + 10 : -1;
        if (d < 0) break;
        r = r * base + d;
    }
    free(text);
    return neg ? 0 : (uint32_t)r;
}

/* ---------------------------------------------------------------- modules */

#define MAX_MODULES 256
static struct { void *dl; int refs; } modules[MAX_MODULES];
static pthread_mutex_t modules_lock = PTHREAD_MUTEX_INITIALIZER;

static void *try_open(const char *dir, const char *name)
{
    char path[4096];
    if (dir) snprintf(path, sizeof path, "%s/%s", dir, name);
    else snprintf(path, sizeof path, "%s", name);
    return dlopen(path, RTLD_NOW);
}

/* "X.dll" is looked for as X.dll, X.so and libX.so: in the application folder (the one this
 * library was copied to), in the current folder and on the system's library path. */
static void *open_module(const char *file)
{
    char *name = strdup(file), *c, *slash, *base, *dir = NULL, alt[3][1024], self[4096];
    void *dl = NULL;
    Dl_info info;
    size_t n;
    int i;
    for (c = name; *c; c++) if (*c == '\\') *c = '/';
    slash = strrchr(name, '/');
    base = slash ? slash + 1 : name;
    if (slash) { *slash = 0; dir = name; }
    n = strlen(base);
    if (n > 4 && strcasecmp(base + n - 4, ".dll") == 0) n -= 4;
    snprintf(alt[0], sizeof alt[0], "%s", base);
    snprintf(alt[1], sizeof alt[1], "%.*s.so", (int)n, base);
    snprintf(alt[2], sizeof alt[2], "lib%.*s.so", (int)n, base);
    if (dir) {
        for (i = 0; i < 3 && !dl; i++) dl = try_open(*dir ? dir : "/", alt[i]);
    } else {
        self[0] = 0;
        if (dladdr((void *)open_module, &info) && info.dli_fname) {
            snprintf(self, sizeof self, "%s", info.dli_fname);
            if ((c = strrchr(self, '/'))) *c = 0; else self[0] = 0;
        }
        for (i = 0; i < 3 && !dl; i++) if (self[0]) dl = try_open(self, alt[i]);
        for (i = 0; i < 3 && !dl; i++) dl = try_open(".", alt[i]);
        for (i = 0; i < 3 && !dl; i++) dl = try_open(NULL, alt[i]);
    }
    free(name);
    return dl;
}

EXPORT int32_t WINAPI LoadLibraryExA(const char *file, int32_t hfile, uint32_t flags)
{
    void *dl = file ? open_module(file) : NULL;
    int i, found = 0;
    (void)hfile; (void)flags;
    if (!dl) return 0;
    pthread_mutex_lock(&modules_lock);
    for (i = 0; i < MAX_MODULES && !found; i++)
        if (modules[i].dl == dl) { modules[i].refs++; found = i + 1; }
    for (i = 0; i < MAX_MODULES && !found; i++)
        if (!modules[i].dl) { modules[i].dl = dl; modules[i].refs = 1; found = i + 1; }
    pthread_mutex_unlock(&modules_lock);
    if (!found) { dlclose(dl); return 0; }
    if (modules[found - 1].refs > 1) dlclose(dl); /* dlopen counted it once more */
    return found;
}

EXPORT int32_t WINAPI LoadLibraryA(const char *file) { return LoadLibraryExA(file, 0, 0); }

EXPORT void *WINAPI GetProcAddress(int32_t module, const char *proc)
{
    void *dl = module > 0 && module <= MAX_MODULES ? modules[module - 1].dl : NULL;
    return dl && proc ? dlsym(dl, proc) : NULL;
}

EXPORT int32_t WINAPI FreeLibrary(int32_t module)
{
    void *dl = NULL;
    pthread_mutex_lock(&modules_lock);
    if (module > 0 && module <= MAX_MODULES && modules[module - 1].dl) {
        if (--modules[module - 1].refs == 0) { dl = modules[module - 1].dl; modules[module - 1].dl = NULL; }
        else module = -module;
    } else module = 0;
    pthread_mutex_unlock(&modules_lock);
    if (dl) dlclose(dl);
    return module != 0;
}

/* ---------------------------------------------------------------- shell32 */

static const struct { int csidl; const char *path; } folders[] = {
    { 0x00, "Users/%s/Desktop" },           /* CSIDL_DESKTOP */
    { 0x05, "Users/%s/Documents" },         /* CSIDL_PERSONAL */
    { 0x1a, "Users/%s/AppData/Roaming" },   /* CSIDL_APPDATA */
    { 0x1c, "Users/%s/AppData/Local" },     /* CSIDL_LOCAL_APPDATA */
    { 0x1f, "Users/%s/Favorites" },         /* CSIDL_COMMON_FAVORITES (as Windows maps it) */
    { 0x23, "ProgramData" },                /* CSIDL_COMMON_APPDATA */
    { 0x2e, "Users/Public/Documents" },     /* CSIDL_COMMON_DOCUMENTS */
    { 0x2f, "ProgramData/Microsoft/Windows/Start Menu/Programs/Administrative Tools" },
    { 0x35, "Users/Public/Music" },         /* CSIDL_COMMON_MUSIC */
    { 0x36, "Users/Public/Pictures" },      /* CSIDL_COMMON_PICTURES */
    { 0x37, "Users/Public/Videos" },        /* CSIDL_COMMON_VIDEO */
};

static int make_dirs(char *path)
{
    char *c;
    for (c = path + 1; *c; c++)
        if (*c == '/') { *c = 0; mkdir(path, 0777); *c = '/'; }
    mkdir(path, 0777);
    struct stat st;
    return stat(path, &st) == 0 && S_ISDIR(st.st_mode);
}

/* 0 when found and present; -1 for an unknown CSIDL; 1 when the folder cannot be made. */
static int folder_path(int csidl, char *out, size_t size)
{
    const char *root = getenv("WINAPI_STUB_ROOT"), *home = getenv("HOME"), *user = getenv("USER");
    char rel[512], path[4096];
    size_t i;
    for (i = 0; i < sizeof folders / sizeof folders[0]; i++)
        if (folders[i].csidl == (csidl & 0xFF)) break;
    if (i == sizeof folders / sizeof folders[0]) return -1;
    snprintf(rel, sizeof rel, folders[i].path, user && *user ? user : "User");
    if (root && *root) snprintf(path, sizeof path, "%s/%s", root, rel);
    else snprintf(path, sizeof path, "%s/winapi-stub/%s", home && *home ? home : "/tmp", rel);
    if (strlen(path) >= size) return 1;
    strcpy(out, path);
    return make_dirs(path) ? 0 : 1;
}

#define MAX_PATH 260
EXPORT int32_t WINAPI SHGetFolderPathA(void *hwnd, int32_t csidl, void *token, uint32_t flags, char *path)
{
    int r = path ? folder_path(csidl, path, MAX_PATH) : -1;
    (void)hwnd; (void)token; (void)flags;
    return r == 0 ? 0 /* S_OK */ : r < 0 ? (int32_t)0x80070057 /* E_INVALIDARG */ : 1 /* S_FALSE */;
}

EXPORT int32_t WINAPI SHGetSpecialFolderPathA(void *hwnd, char *path, int32_t csidl, int32_t create)
{
    (void)hwnd; (void)create;
    return path && folder_path(csidl, path, MAX_PATH) == 0;
}

/* ---------------------------------------------------------------- LinkMsg.dll */

EXPORT int64_t DispMsgHWND(void *parent, const char *caption, const char *msg, uint32_t style,
                           int32_t code, int32_t link, int32_t dispId, const char *serial,
                           const char *symbol)
{
    (void)parent; (void)style; (void)link; (void)dispId; (void)serial; (void)symbol;
    fprintf(stderr, "[%s] %s (%d)\n", caption ? caption : "", msg ? msg : "", code);
    fflush(stderr);
    return 1; /* IDOK */
}
