/*
 * Stand-in for TzCryptLib.dll, the maker's native file encryption library that
 * Evnevo.Security.SrTzCrypt loads through SrLibLoader (kernel32 LoadLibraryEx/GetProcAddress).
 * The real library cannot be had. This one exports the two functions SrTzCrypt calls, with the
 * signatures of its delegates (three ANSI paths/keys in, a SrTzCrypt.ResultCode out), and does a
 * plain reversible transform: a 4-byte mark, then each byte XORed with the key repeated.
 */
#include <stdint.h>
#include <stdio.h>
#include <string.h>

#if defined(__i386__)
#define WINAPI __attribute__((stdcall))
#else
#define WINAPI
#endif
#define EXPORT __attribute__((visibility("default")))

enum { Success, Fail, FileError, MemoryError, EncryptFailed, DecryptFailed };
static const char mark[4] = { 'T', 'Z', 'C', '1' };

static intptr_t transform(const char *src, const char *dst, const char *pwd, int encrypt)
{
    FILE *in, *out;
    char head[4];
    size_t klen, i = 0;
    int c, ok = 1;
    if (!src || !dst || !pwd || !*pwd) return Fail;
    if (!(in = fopen(src, "rb"))) return FileError;
    if (!encrypt && (fread(head, 1, 4, in) != 4 || memcmp(head, mark, 4) != 0)) {
        fclose(in);
        return DecryptFailed;
    }
    if (!(out = fopen(dst, "wb"))) { fclose(in); return FileError; }
    if (encrypt) ok = fwrite(mark, 1, 4, out) == 4;
    klen = strlen(pwd);
    while (ok && (c = fgetc(in)) != EOF)
        ok = fputc(c ^ (unsigned char)pwd[i++ % klen], out) != EOF;
    ok = !ferror(in) && fclose(out) == 0 && ok;
    fclose(in);
    if (!ok) remove(dst);
    return ok ? Success : encrypt ? EncryptFailed : DecryptFailed;
}

EXPORT intptr_t WINAPI TzCryptEncryptFileToFile(const char *src, const char *dst, const char *pwd)
{
    return transform(src, dst, pwd, 1);
}

EXPORT intptr_t WINAPI TzCryptDecryptFileToFile(const char *src, const char *dst, const char *pwd)
{
    return transform(src, dst, pwd, 0);
}
