/* Stand-in for the kernel32 calls that the app makes (GetPrivateProfileString, LoadLibrary,
 * GetProcAddress, FreeLibrary), for Mono off Windows; App.config maps kernel32.dll here.
 * Windows paths with backslashes are taken. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

static char *unix_path(const char *path)
{
    char *p = strdup(path), *c;
    for (c = p; *c; c++)
        if (*c == '\\') *c = '/';
    return p;
}

static char *trim(char *s)
{
    char *end = s + strlen(s);
    while (*s == ' ' || *s == '\t') s++;
    while (end > s && strchr(" \t\r\n", end[-1])) *--end = 0;
    return s;
}

unsigned int GetPrivateProfileString(const char *app, const char *key, const char *def,
                                     char *ret, unsigned int size, const char *file)
{
    char line[4096], *path = unix_path(file);
    const char *found = def;
    int in_app = 0;
    FILE *f = fopen(path, "r");
    free(path);
    while (f && fgets(line, sizeof line, f)) {
        char *s = trim(line), *eq;
        if (*s == '[') {
            char *close = strchr(s, ']');
            if (close) *close = 0;
            in_app = strcasecmp(s + 1, app) == 0;
        } else if (in_app && *s != ';' && (eq = strchr(s, '='))) {
            *eq = 0;
            if (strcasecmp(trim(s), key) == 0) {
                found = trim(eq + 1);
                break;
            }
        }
    }
    if (f) fclose(f);
    if (size == 0) return 0;
    strncpy(ret, found ? found : "", size - 1);
    ret[size - 1] = 0;
    return strlen(ret);
}

void *LoadLibrary(const char *file)
{
    char *path = unix_path(file);
    void *lib = dlopen(path, RTLD_NOW | RTLD_LOCAL);
    free(path);
    return lib;
}

void *GetProcAddress(void *lib, const char *name)
{
    return dlsym(lib, name);
}

int FreeLibrary(void *lib)
{
    return lib && dlclose(lib) == 0;
}
