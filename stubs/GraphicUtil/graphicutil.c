/* Stand-in for GraphicUtil.dll: reads the shape the map wrote into a MapInfo .mif file
 * ("Ellipse x1 y1 x2 y2" or "Rect x1 y1 x2 y2", x = longitude, y = latitude) and returns its
 * two corners; all zero when the file or the shape is missing. */
#include <stdio.h>
#include <string.h>

typedef struct { double latitude1, longitude1, radius, latitude2, longitude2; } QueryEllipse;
typedef struct { double latitude1, longitude1, latitude2, longitude2; } QueryRectangle;

static int read_shape(const char *filename, const char *keyword, double v[4])
{
    char line[512];
    FILE *f = fopen(filename, "r");
    int found = 0;
    memset(v, 0, 4 * sizeof(double));
    if (!f)
        return 0;
    while (!found && fgets(line, sizeof line, f))
    {
        char *p = line;
        while (*p == ' ' || *p == '\t')
            p++;
        if (strncmp(p, keyword, strlen(keyword)) == 0)
            found = sscanf(p + strlen(keyword), "%lf %lf %lf %lf", &v[0], &v[1], &v[2], &v[3]) == 4;
    }
    fclose(f);
    return found;
}

QueryEllipse ParseMapInfoFmtEllipse(const char *filename)
{
    double v[4];
    QueryEllipse e;
    memset(&e, 0, sizeof e);
    if (read_shape(filename, "Ellipse", v))
    {
        e.longitude1 = v[0]; e.latitude1 = v[1];
        e.longitude2 = v[2]; e.latitude2 = v[3];
    }
    return e;
}

QueryRectangle ParseMapInfoFmtRectangle(const char *filename)
{
    double v[4];
    QueryRectangle r;
    memset(&r, 0, sizeof r);
    if (read_shape(filename, "Rect", v))
    {
        r.longitude1 = v[0] < v[2] ? v[0] : v[2]; r.latitude1 = v[1] > v[3] ? v[1] : v[3];
        r.longitude2 = v[0] < v[2] ? v[2] : v[0]; r.latitude2 = v[1] > v[3] ? v[3] : v[1];
    }
    return r;
}
