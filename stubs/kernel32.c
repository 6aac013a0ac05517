/*
 * Stand-in for kernel32.dll's GetPrivateProfileStringW, the one Windows call that BlackIce makes,
 * so that it reads the driver's group file under Mono on Linux, where there is no kernel32.
 * Strings and the result are UTF-16 as on Windows; the file is read as UTF-8.
 * Build: gcc -shared -fPIC -o stubs/libkernel32.so stubs/kernel32.c; load it with LD_PRELOAD.
 */
#include <ctype.h>
#include <iconv.h>
#include <stdint.h>
#include <stdio.h>
#include <string.h>
#include <strings.h>

/* Returns the number of bytes written to out, which gets no terminator. */
static size_t convert(const char *to, const char *from, char *in, size_t inLength, char *out, size_t outLength)
{
    iconv_t cd = iconv_open(to, from);
    size_t left = outLength;
    iconv(cd, &in, &inLength, &out, &left);
    iconv_close(cd);
    return outLength - left;
}

static void toUtf8(const uint16_t *s, char *out, size_t size)
{
    size_t length = 0;
    while (s && s[length])
        length++;
    out[convert("UTF-8", "UTF-16LE", (char *) s, length * 2, out, size - 1)] = 0;
}

static char *trim(char *s)
{
    char *end = s + strlen(s);
    while (isspace((unsigned char) *s))
        s++;
    while (end > s && isspace((unsigned char) end[-1]))
        *--end = 0;
    return s;
}

int GetPrivateProfileStringW(const uint16_t *section, const uint16_t *key, const uint16_t *defaultValue,
                             uint16_t *result, int size, const uint16_t *filePath)
{
    char wantedSection[1024], wantedKey[1024], path[4096], line[8192], value[8192];
    toUtf8(section, wantedSection, sizeof wantedSection);
    toUtf8(key, wantedKey, sizeof wantedKey);
    toUtf8(defaultValue, value, sizeof value);
    toUtf8(filePath, path, sizeof path);
    char *sectionName = trim(wantedSection), *keyName = trim(wantedKey);

    FILE *file = fopen(path, "r");
    int inSection = 0;
    while (file && fgets(line, sizeof line, file)) {
        char *text = trim(line), *mark;
        if (*text == '[' && (mark = strchr(text, ']'))) {
            *mark = 0;
            inSection = strcasecmp(trim(text + 1), sectionName) == 0;
        } else if (inSection && (mark = strchr(text, '='))) {
            *mark = 0;
            if (strcasecmp(trim(text), keyName) == 0) {
                strcpy(value, trim(mark + 1));
                break;
            }
        }
    }
    if (file)
        fclose(file);

    if (size < 1)
        return 0;
    size_t copied = convert("UTF-16LE", "UTF-8", value, strlen(value), (char *) result, (size_t) (size - 1) * 2) / 2;
    result[copied] = 0;
    return (int) copied;
}
