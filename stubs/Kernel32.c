/* Stand-in for the two INI calls of Windows' Kernel32 that IniFileNs.IniFile makes
 * (GetPrivateProfileString, WritePrivateProfileString), built as libKernel32.so next to SrLov.exe.
 * It keeps a real INI file in UTF-8: [sections], key=value lines, names compared without case.
 * Strings come and go as UTF-16 (CharSet.Unicode). */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <stdint.h>

typedef uint16_t wchar16;

static char *to_utf8(const wchar16 *s) {
    if (!s) return NULL;
    size_t n = 0;
    while (s[n]) n++;
    char *out = malloc(n * 3 + 1), *p = out;
    for (size_t i = 0; i < n; i++) {
        uint32_t c = s[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < n) c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00);
        if (c < 0x80) *p++ = c;
        else if (c < 0x800) { *p++ = 0xC0 | c >> 6; *p++ = 0x80 | (c & 0x3F); }
        else if (c < 0x10000) { *p++ = 0xE0 | c >> 12; *p++ = 0x80 | (c >> 6 & 0x3F); *p++ = 0x80 | (c & 0x3F); }
        else { *p++ = 0xF0 | c >> 18; *p++ = 0x80 | (c >> 12 & 0x3F); *p++ = 0x80 | (c >> 6 & 0x3F); *p++ = 0x80 | (c & 0x3F); }
    }
    *p = 0;
    return out;
}

/* Copies UTF-8 text into a UTF-16 buffer of size characters; returns the characters written. */
static int from_utf8(const char *s, wchar16 *buf, int size) {
    int n = 0;
    const unsigned char *p = (const unsigned char *)s;
    if (size <= 0) return 0;
    while (*p && n < size - 1) {
        uint32_t c = *p++;
        if (c >= 0xF0) { c = (c & 7) << 18; c |= (*p++ & 0x3F) << 12; c |= (*p++ & 0x3F) << 6; c |= *p++ & 0x3F; }
        else if (c >= 0xE0) { c = (c & 0xF) << 12; c |= (*p++ & 0x3F) << 6; c |= *p++ & 0x3F; }
        else if (c >= 0xC0) { c = (c & 0x1F) << 6; c |= *p++ & 0x3F; }
        if (c >= 0x10000) {
            if (n + 2 > size - 1) break;
            c -= 0x10000;
            buf[n++] = 0xD800 + (c >> 10);
            buf[n++] = 0xDC00 + (c & 0x3FF);
        } else buf[n++] = c;
    }
    buf[n] = 0;
    return n;
}

typedef struct { char **line; int count; } Lines;

static Lines read_lines(const char *file) {
    Lines l = { NULL, 0 };
    FILE *f = fopen(file, "r");
    if (!f) return l;
    char buf[4096];
    while (fgets(buf, sizeof buf, f)) {
        buf[strcspn(buf, "\r\n")] = 0;
        l.line = realloc(l.line, sizeof(char *) * (l.count + 1));
        l.line[l.count++] = strdup(buf);
    }
    fclose(f);
    return l;
}

static void free_lines(Lines *l) {
    for (int i = 0; i < l->count; i++) free(l->line[i]);
    free(l->line);
}

static const char *skip_blank(const char *s) { while (*s == ' ' || *s == '\t') s++; return s; }

/* Is the line the header of the section? */
static int is_section(const char *line, const char *section) {
    line = skip_blank(line);
    if (*line != '[') return 0;
    const char *end = strchr(line, ']');
    size_t n = strlen(section);
    return end && (size_t)(end - line - 1) == n && strncasecmp(line + 1, section, n) == 0;
}

/* Returns the value if the line holds the key, else NULL. */
static const char *key_value(const char *line, const char *key) {
    line = skip_blank(line);
    size_t n = strlen(key);
    if (strncasecmp(line, key, n) != 0) return NULL;
    const char *p = skip_blank(line + n);
    return *p == '=' ? skip_blank(p + 1) : NULL;
}

/* Finds the section: sets its first line and the line after its last. */
static int find_section(Lines *l, const char *section, int *first, int *end) {
    for (int i = 0; i < l->count; i++) {
        if (is_section(l->line[i], section)) {
            int j = i + 1;
            while (j < l->count && *skip_blank(l->line[j]) != '[') j++;
            *first = i; *end = j;
            return 1;
        }
    }
    return 0;
}

/* A new "key=value" line. */
static char *entry(const char *k, const char *v) {
    char *line = malloc(strlen(k) + strlen(v) + 2);
    sprintf(line, "%s=%s", k, v);
    return line;
}

static int write_lines(const char *file, Lines *l) {
    FILE *f = fopen(file, "w");
    if (!f) return 0;
    for (int i = 0; i < l->count; i++) if (l->line[i]) fprintf(f, "%s\n", l->line[i]);
    fclose(f);
    return 1;
}

int GetPrivateProfileStringW(const wchar16 *app, const wchar16 *key, const wchar16 *def, wchar16 *buf, int size, const wchar16 *file) {
    char *a = to_utf8(app), *k = to_utf8(key), *d = to_utf8(def), *fn = to_utf8(file);
    const char *value = d ? d : "";
    Lines l = read_lines(fn);
    int first, end;
    if (a && k && find_section(&l, a, &first, &end)) {
        for (int i = first + 1; i < end; i++) {
            const char *v = key_value(l.line[i], k);
            if (v) { value = v; break; }
        }
    }
    int n = from_utf8(value, buf, size);
    free_lines(&l);
    free(a); free(k); free(d); free(fn);
    return n;
}

/* A NULL key removes the section, a NULL value removes the key. */
int WritePrivateProfileStringW(const wchar16 *app, const wchar16 *key, const wchar16 *value, const wchar16 *file) {
    char *a = to_utf8(app), *k = to_utf8(key), *v = to_utf8(value), *fn = to_utf8(file);
    Lines l = read_lines(fn);
    int first, end, ok = 1;
    if (!a) ok = 0;
    else if (!find_section(&l, a, &first, &end)) {
        if (k && v) {
            l.line = realloc(l.line, sizeof(char *) * (l.count + 2));
            l.line[l.count] = malloc(strlen(a) + 3);
            sprintf(l.line[l.count++], "[%s]", a);
            l.line[l.count++] = entry(k, v);
        }
    } else if (!k) {
        for (int i = first; i < end; i++) { free(l.line[i]); l.line[i] = NULL; }
    } else {
        int found = 0;
        for (int i = first + 1; i < end; i++) {
            if (l.line[i] && key_value(l.line[i], k)) {
                free(l.line[i]);
                l.line[i] = NULL;
                if (v && !found) l.line[i] = entry(k, v);
                found = 1;
            }
        }
        if (!found && v) {
            l.line = realloc(l.line, sizeof(char *) * (l.count + 1));
            memmove(l.line + end + 1, l.line + end, sizeof(char *) * (l.count - end));
            l.line[end] = entry(k, v);
            l.count++;
        }
    }
    if (ok) ok = write_lines(fn, &l);
    free_lines(&l);
    free(a); free(k); free(v); free(fn);
    return ok;
}

/* The plain names, for a runtime that looks them up without the W suffix. */
int GetPrivateProfileString(const wchar16 *app, const wchar16 *key, const wchar16 *def, wchar16 *buf, int size, const wchar16 *file) {
    return GetPrivateProfileStringW(app, key, def, buf, size, file);
}

int WritePrivateProfileString(const wchar16 *app, const wchar16 *key, const wchar16 *value, const wchar16 *file) {
    return WritePrivateProfileStringW(app, key, value, file);
}
