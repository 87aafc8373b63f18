/* Stand-in for the Windows kernel32.dll profile-string calls (GetPrivateProfileString,
 * WritePrivateProfileString) used by SyleRa's ColumnPersist and ALLATIA.NetworkUtil's
 * LocalOperations: reads and writes an INI file ("[section]" lines, "key=value" lines). Backslashes
 * in the file name are taken as slashes. Write: a NULL key deletes the section, a NULL value
 * deletes the key. Get: a missing key gives the default; a NULL section or key is not supported
 * here and gives the default. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

#define MAX_LINES 4096
#define MAX_LINE 2048

static void unix_path(const char *in, char *out, size_t size)
{
    size_t i;
    for (i = 0; in[i] && i + 1 < size; i++)
        out[i] = in[i] == '\\' ? '/' : in[i];
    out[i] = 0;
}

static int read_lines(const char *file, char lines[][MAX_LINE])
{
    char path[1024];
    FILE *f;
    int n = 0;
    unix_path(file, path, sizeof path);
    f = fopen(path, "r");
    if (!f)
        return 0;
    while (n < MAX_LINES && fgets(lines[n], MAX_LINE, f)) {
        lines[n][strcspn(lines[n], "\r\n")] = 0;
        n++;
    }
    fclose(f);
    return n;
}

static void trim_copy(const char *from, size_t len, char *to, size_t size)
{
    while (len && (*from == ' ' || *from == '\t')) { from++; len--; }
    while (len && (from[len - 1] == ' ' || from[len - 1] == '\t')) len--;
    if (len >= size) len = size - 1;
    memcpy(to, from, len);
    to[len] = 0;
}

/* Section header name of a line, or 0 when the line is no header. */
static int section_of(const char *line, char *name, size_t size)
{
    const char *end;
    if (line[0] != '[' || !(end = strchr(line, ']')))
        return 0;
    trim_copy(line + 1, end - line - 1, name, size);
    return 1;
}

/* Key of a "key=value" line, with the value's start, or 0. */
static int key_of(const char *line, char *key, size_t size, const char **value)
{
    const char *eq = strchr(line, '=');
    if (!eq || line[0] == ';')
        return 0;
    trim_copy(line, eq - line, key, size);
    *value = eq + 1;
    return 1;
}

unsigned int GetPrivateProfileString(const char *app, const char *key, const char *def, char *ret, unsigned int size, const char *file)
{
    static char lines[MAX_LINES][MAX_LINE];
    char name[MAX_LINE];
    const char *value;
    int n, i, in_section = 0;
    const char *found = def ? def : "";
    if (!ret || size == 0)
        return 0;
    n = (app && key && file) ? read_lines(file, lines) : 0;
    for (i = 0; i < n; i++) {
        if (section_of(lines[i], name, sizeof name))
            in_section = strcasecmp(name, app) == 0;
        else if (in_section && key_of(lines[i], name, sizeof name, &value) && strcasecmp(name, key) == 0) {
            found = value;
            break;
        }
    }
    trim_copy(found, strlen(found), ret, size);
    return (unsigned int)strlen(ret);
}

int WritePrivateProfileString(const char *app, const char *key, const char *val, const char *file)
{
    static char lines[MAX_LINES][MAX_LINE];
    char name[MAX_LINE], path[1024];
    const char *value;
    int n, i, in_section = 0, done = 0;
    FILE *f;
    if (!app || !file)
        return 0;
    n = read_lines(file, lines);
    unix_path(file, path, sizeof path);
    f = fopen(path, "w");
    if (!f)
        return 0;
    for (i = 0; i < n; i++) {
        if (section_of(lines[i], name, sizeof name)) {
            if (in_section && !done && key && val) {
                fprintf(f, "%s=%s\n", key, val);
                done = 1;
            }
            in_section = strcasecmp(name, app) == 0;
            if (in_section && !key)
                continue;
        } else if (in_section) {
            if (!key)
                continue;
            if (key_of(lines[i], name, sizeof name, &value) && strcasecmp(name, key) == 0) {
                if (val && !done)
                    fprintf(f, "%s=%s\n", key, val);
                done = 1;
                continue;
            }
        }
        fprintf(f, "%s\n", lines[i]);
    }
    if (key && val && !done) {
        if (!in_section)
            fprintf(f, "[%s]\n", app);
        fprintf(f, "%s=%s\n", key, val);
    }
    fclose(f);
    return 1;
}
