/* Stand-in for GetPrivateProfileString of the Windows kernel32.dll, as the link details dialog
 * calls it (LinkDetailsDlg.5.cs) to read a folder path from an INI file: it reads "key=value"
 * lines of the named [section] of a plain-text INI file and otherwise returns the default. */
#include <stdio.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>

static char *trim(char *s)
{
    char *e;
    while (isspace((unsigned char)*s)) s++;
    e = s + strlen(s);
    while (e > s && isspace((unsigned char)e[-1])) *--e = '\0';
    return s;
}

unsigned int GetPrivateProfileString(const char *appName, const char *keyName, const char *defaultVal,
    char *returnedString, unsigned int size, const char *fileName)
{
    char line[1024], path[1024];
    const char *result = defaultVal ? defaultVal : "";
    static char value[1024];
    int inSection = 0;
    FILE *f;
    size_t i;

    if (size == 0) return 0;
    strncpy(path, fileName ? fileName : "", sizeof(path) - 1);
    path[sizeof(path) - 1] = '\0';
    for (i = 0; path[i]; i++) if (path[i] == '\\') path[i] = '/';
    f = fopen(path, "r");
    if (f && appName && keyName) {
        while (fgets(line, sizeof(line), f)) {
            char *s = trim(line), *eq;
            if (*s == '[') {
                char *end = strchr(s, ']');
                if (end) *end = '\0';
                inSection = strcasecmp(trim(s + 1), appName) == 0;
            } else if (inSection && (eq = strchr(s, '=')) != NULL) {
                *eq = '\0';
                if (strcasecmp(trim(s), keyName) == 0) {
                    strncpy(value, trim(eq + 1), sizeof(value) - 1);
                    value[sizeof(value) - 1] = '\0';
                    result = value;
                    break;
                }
            }
        }
    }
    if (f) fclose(f);
    strncpy(returnedString, result, size - 1);
    returnedString[size - 1] = '\0';
    return (unsigned int)strlen(returnedString);
}
