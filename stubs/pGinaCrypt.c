/* Stand-in for pGinaCrypt.dll of the larger program: encryptString and decryptString (cdecl,
 * UTF-16 text in, a pointer to UTF-16 text out) with the EncryptionKey that the pGinaKey.dll in
 * this library's own folder exports. The text is XORed with a stream drawn from the key and
 * written as four hex digits a character. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

static uint16_t *result;

static uint64_t key_seed(void)
{
    Dl_info self;
    char path[4096];
    uint64_t seed = 14695981039346656037ULL;
    void *lib;
    const char *key;

    dladdr((void *)key_seed, &self);
    strncpy(path, self.dli_fname, sizeof path - 20);
    path[sizeof path - 20] = 0;
    strcpy(strrchr(path, '/') ? strrchr(path, '/') + 1 : path, "pGinaKey.dll");
    lib = dlopen(path, RTLD_NOW | RTLD_LOCAL);
    key = lib ? dlsym(lib, "EncryptionKey") : NULL;
    for (; key && *key; key++)
        seed = (seed ^ (unsigned char)*key) * 1099511628211ULL;
    if (lib) dlclose(lib);
    return seed;
}

static uint16_t next_mask(uint64_t *state)
{
    *state = *state * 6364136223846793005ULL + 1442695040888963407ULL;
    return (uint16_t)(*state >> 48);
}

static size_t length(const uint16_t *text)
{
    size_t n = 0;
    while (text[n]) n++;
    return n;
}

uint16_t *encryptString(const uint16_t *plain)
{
    static const char hex[] = "0123456789abcdef";
    uint64_t state = key_seed();
    size_t n = length(plain), i;
    int d;

    result = realloc(result, (n * 4 + 1) * sizeof *result);
    for (i = 0; i < n; i++) {
        uint16_t c = plain[i] ^ next_mask(&state);
        for (d = 0; d < 4; d++)
            result[i * 4 + d] = hex[(c >> (12 - 4 * d)) & 15];
    }
    result[n * 4] = 0;
    return result;
}

uint16_t *decryptString(const uint16_t *encrypted)
{
    uint64_t state = key_seed();
    size_t n = length(encrypted) / 4, i;
    int d;

    result = realloc(result, (n + 1) * sizeof *result);
    for (i = 0; i < n; i++) {
        uint16_t c = 0;
        for (d = 0; d < 4; d++) {
            uint16_t h = encrypted[i * 4 + d];
            c = (c << 4) | (h <= '9' ? h - '0' : h - 'a' + 10);
        }
        result[i] = c ^ next_mask(&state);
    }
    result[n] = 0;
    return result;
}
