/* Stand-in for Windows kernel32.dll's profile-string functions GetPrivateProfileStringW and
   WritePrivateProfileStringW, which 022_My's IniFile calls for its INI reports: the same INI text
   file handling ("[section]" lines, "key=value" lines, names matched without regard to case),
   with the strings as Mono passes VBByRefStr parameters: UTF-8 buffers of the managed string's
   length, copied back into the string after the call.
   Also GetCurrentProcessId, which Microsoft.Data.SqlClient calls before it connects (005's SMO
   backup; 005's Microsoft.Data.SqlClient.dll.config maps its "kernel32.dll" imports here).
   Build: gcc -shared -fPIC -o /usr/local/lib/libkernel32.so stubs/kernel32/kernel32.c && ldconfig */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <unistd.h>

static char *read_file(const char *path)
{
    FILE *f = fopen(path, "rb");
    long len;
    char *text;
    if (!f) return strdup("");
    fseek(f, 0, SEEK_END);
    len = ftell(f);
    fseek(f, 0, SEEK_SET);
    text = malloc(len + 1);
    len = (long)fread(text, 1, len, f);
    text[len] = 0;
    fclose(f);
    return text;
}

static char *trim(char *s)
{
    char *e;
    while (*s == ' ' || *s == '\t') s++;
    e = s + strlen(s);
    while (e > s && (e[-1] == ' ' || e[-1] == '\t' || e[-1] == '\r' || e[-1] == '\n')) *--e = 0;
    return s;
}

/* Finds the line of key in section: line_start and line_end give the key's line (-1 when absent), and
   section_end the offset where a new key of the section goes (-1 when there is no section). */
static void find_key(const char *text, const char *section, const char *key,
                     long *line_start, long *line_end, long *section_end)
{
    long pos = 0, len = (long)strlen(text);
    int in_section = 0;
    *line_start = *line_end = *section_end = -1;
    while (pos < len) {
        long end = pos;
        char *line, *t;
        while (end < len && text[end] != '\n') end++;
        line = strndup(text + pos, end - pos);
        t = trim(line);
        if (*t == '[') {
            char *close = strrchr(t, ']');
            if (close) *close = 0;
            in_section = strcasecmp(trim(t + 1), section) == 0;
        } else if (in_section && *t) {
            char *eq = strchr(t, '=');
            if (eq) {
                *eq = 0;
                if (strcasecmp(trim(t), key) == 0 && *line_start < 0) { *line_start = pos; *line_end = end; }
            }
        }
        if (in_section) *section_end = end < len ? end + 1 : len;
        free(line);
        pos = end + 1;
    }
}

/* Copies the value into the buffer of size bytes, leaving the rest of the buffer as it was. */
static int copy_value(const char *value, char *returned, unsigned size)
{
    unsigned n = (unsigned)strlen(value);
    if (size == 0) return 0;
    if (n > size - 1) n = size - 1;
    memcpy(returned, value, n);
    returned[n] = 0;
    return (int)n;
}

int GetPrivateProfileStringW(const char *section, const char *key, const char *def,
                             char *returned, unsigned size, const char *file)
{
    char *text = read_file(file);
    long start, end, section_end;
    int n;
    find_key(text, section, key, &start, &end, &section_end);
    if (start >= 0) {
        char *line = strndup(text + start, end - start);
        n = copy_value(trim(strchr(line, '=') + 1), returned, size);
        free(line);
    } else {
        char *d = strdup(def);
        n = copy_value(trim(d), returned, size);
        free(d);
    }
    free(text);
    return n;
}

int WritePrivateProfileStringW(const char *s, const char *k, const char *v, const char *f)
{
    char *text = read_file(f);
    long start, end, section_end, len = (long)strlen(text);
    FILE *out;
    find_key(text, s, k, &start, &end, &section_end);
    out = fopen(f, "wb");
    if (out) {
        if (start >= 0) {
            fwrite(text, 1, start, out);
            fprintf(out, "%s=%s\r", k, v);
            fputs(text + end, out);
        } else if (section_end >= 0) {
            fwrite(text, 1, section_end, out);
            if (section_end > 0 && text[section_end - 1] != '\n') fputs("\r\n", out);
            fprintf(out, "%s=%s\r\n", k, v);
            fputs(text + section_end, out);
        } else {
            fputs(text, out);
            if (len > 0 && text[len - 1] != '\n') fputs("\r\n", out);
            fprintf(out, "[%s]\r\n%s=%s\r\n", s, k, v);
        }
        fclose(out);
    }
    free(text);
    return out != NULL;
}

unsigned GetCurrentProcessId(void)
{
    return (unsigned)getpid();
}
