/* Stand-in for Windows' kernel32 on Linux, built by the test build into libkernel32.so: only
   the two profile-string calls that INI11 declares. Strings arrive as UTF-16 (CharSet.Unicode);
   the INI file is plain UTF-8 text, one [section] or key=value per line. */
#include <iconv.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <uchar.h>

/* Converts len bytes from one encoding to the other; the result ends in two NUL bytes. */
static char *convert(const char *to, const char *from, const char *in, size_t len, size_t *out_len)
{
    size_t cap = len * 2 + 2, left = cap - 2;
    char *out = calloc(cap, 1), *o = out, *i = (char *)in;
    iconv_t cd = iconv_open(to, from);
    iconv(cd, &i, &len, &o, &left);
    iconv_close(cd);
    *out_len = cap - 2 - left;
    return out;
}

static char *utf8(const char16_t *s)
{
    size_t n = 0, len;
    while (s[n])
        n++;
    return convert("UTF-8", "UTF-16LE", (const char *)s, n * 2, &len);
}

static char *read_file(const char *path)
{
    FILE *f = fopen(path, "rb");
    if (!f)
        return calloc(1, 1);
    fseek(f, 0, SEEK_END);
    long n = ftell(f);
    rewind(f);
    char *buf = calloc(n + 1, 1);
    fread(buf, 1, n, f);
    fclose(f);
    return buf;
}

static void trim(const char **s, const char **e)
{
    while (*s < *e && (**s == ' ' || **s == '\t'))
        (*s)++;
    while (*e > *s && ((*e)[-1] == ' ' || (*e)[-1] == '\t' || (*e)[-1] == '\r'))
        (*e)--;
}

/* Text [s, e), trimmed, is name, ignoring ASCII case as Windows does. */
static int same(const char *s, const char *e, const char *name)
{
    trim(&s, &e);
    return (size_t)(e - s) == strlen(name) && strncasecmp(s, name, e - s) == 0;
}

/* Finds the key in the section: *line is its line, *eol that line's end and *value the text
   after '=', or all NULL. *after_header is where the section's header line ends, NULL when the
   section is absent. */
static void find(const char *buf, const char *section, const char *key, const char **after_header,
                 const char **line, const char **eol, const char **value)
{
    int in_section = 0;
    const char *e;
    *after_header = *line = *eol = *value = NULL;
    for (const char *p = buf; *p; p = *e ? e + 1 : e) {
        const char *t = p, *t_end;
        e = strchr(p, '\n');
        if (!e)
            e = p + strlen(p);
        t_end = e;
        trim(&t, &t_end);
        if (*t == '[') {
            const char *close = memchr(t, ']', e - t);
            in_section = close && same(t + 1, close, section);
            if (in_section && !*after_header)
                *after_header = *e ? e + 1 : e;
        } else if (in_section) {
            const char *eq = memchr(p, '=', e - p);
            if (eq && same(p, eq, key)) {
                *line = p, *eol = e, *value = eq + 1;
                return;
            }
        }
    }
}

/* Sets the key's value in the section, adding the file, the section and the key as needed. */
int WritePrivateProfileString(const char16_t *app_name, const char16_t *key_name, const char16_t *string,
                              const char16_t *file_name)
{
    char *section = utf8(app_name), *key = utf8(key_name), *text = utf8(string), *path = utf8(file_name);
    char *buf = read_file(path);
    const char *after_header, *line, *eol, *value;
    find(buf, section, key, &after_header, &line, &eol, &value);
    FILE *f = fopen(path, "wb");
    int written = f != NULL;
    if (written) {
        if (line)
            fprintf(f, "%.*s%s=%s%s", (int)(line - buf), buf, key, text, eol);
        else if (after_header)
            fprintf(f, "%.*s%s%s=%s\n%s", (int)(after_header - buf), buf, after_header[-1] == '\n' ? "" : "\n",
                    key, text, after_header);
        else
            fprintf(f, "%s%s[%s]\n%s=%s\n", buf, *buf && buf[strlen(buf) - 1] != '\n' ? "\n" : "", section, key,
                    text);
        fclose(f);
    }
    free(section), free(key), free(text), free(path), free(buf);
    return written;
}

/* Copies the key's value, or the default when the section or the key is absent, into the buffer:
   at most size - 1 characters and a NUL. Returns the number of characters copied. */
int GetPrivateProfileString(const char16_t *app_name, const char16_t *key_name, const char16_t *default_value,
                            char16_t *returned, int size, const char16_t *file_name)
{
    char *section = utf8(app_name), *key = utf8(key_name), *fallback = utf8(default_value), *path = utf8(file_name);
    char *buf = read_file(path);
    const char *after_header, *line, *eol, *value, *end;
    find(buf, section, key, &after_header, &line, &eol, &value);
    if (value)
        end = eol, trim(&value, &end);
    else
        value = fallback, end = fallback + strlen(fallback);
    size_t len;
    char16_t *wide = (char16_t *)convert("UTF-16LE", "UTF-8", value, end - value, &len);
    int n = len / 2 < (size_t)size ? (int)(len / 2) : size - 1;
    memcpy(returned, wide, n * 2);
    returned[n] = 0;
    free(section), free(key), free(fallback), free(path), free(buf), free(wide);
    return n;
}
