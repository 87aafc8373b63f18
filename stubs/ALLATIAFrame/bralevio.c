/* Stand-in for the native frame ALLATIAFrame.dll: the entry points that the BraleVio query
 * definition dialog and the LTE static Monte-Carlo dialog call back into. There is no map
 * window to draw on, so no shape is ever drawn, waiting for the query ends at once, and the
 * Monte-Carlo engine is not run. */
#include <stdbool.h>
#include <string.h>

typedef struct { double latitude1, longitude1, radius, latitude2, longitude2; } QueryEllipse;
typedef struct { double latitude1, longitude1, latitude2, longitude2; } QueryRectangle;

QueryEllipse CreateEllipse(bool bPrecise)
{
    QueryEllipse e;
    memset(&e, 0, sizeof e);
    return e;
}

QueryRectangle CreateRectangle(bool bPrecise)
{
    QueryRectangle r;
    memset(&r, 0, sizeof r);
    return r;
}

bool CreateQueryPolygon(void) { return false; }

bool CheckForQueryDone(void) { return true; }

bool QueryDrawBoundary(int boundaryType, char *sabFile) { return true; }

bool LTE_StaticMonteCarlo(char *xmlString) { return false; }
