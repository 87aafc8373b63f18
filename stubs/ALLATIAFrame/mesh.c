/* Stands in for the exports of the native MFC frame ALLATIAFrame.dll that the mesh planner
 * (AMeshModel) calls: transmitter lookups and creation, Tx groups, the area-study
 * run, map redraw, the simple propagation set-up and the terrain/building/prop-model queries.
 * The frame's project holds no transmitters here: sites the planner creates are kept in memory
 * (one sector each, named after the site) with a single plain template (900 MHz, 10 m, 30 dBm);
 * strings are returned as comma-separated lists the way the callers split them. */
#include <string.h>
#include <stdio.h>
#include <stdlib.h>

#define MAX_SITES 4096
#define NAME_LEN 100
static char site_names[MAX_SITES][NAME_LEN];
static char site_group[MAX_SITES][NAME_LEN];
static double site_lat[MAX_SITES], site_lng[MAX_SITES], site_h[MAX_SITES];
static int site_count;

static int find_site(const char *name)
{
    int i;
    for (i = 0; i < site_count; i++)
        if (strcmp(site_names[i], name) == 0) return i;
    return -1;
}

/* Copies a string into a caller buffer of *size characters; 0 and the needed size when short. */
static int put_string(char *buf, int *size, const char *s)
{
    int n = (int)strlen(s);
    if (n + 1 > *size) { *size = n + 1; return 0; }
    strcpy(buf, s);
    *size = n;
    return 1;
}

static void plain_template(double *frequency, double *height, double *power_dbm, double *rec_noise,
    double *rec_gain, double *azimuth, double *beam_tilt, double *beam_tilt_az, int *propMethod,
    double *spacing, double *rangeKM, double *xLoss, double *requiredCin, double *cost)
{
    *frequency = 900; *height = 10; *power_dbm = 30; *rec_noise = -110; *rec_gain = 6;
    *azimuth = 0; *beam_tilt = 0; *beam_tilt_az = 0; *propMethod = 0; *spacing = 30;
    *rangeKM = 2; *xLoss = 0; *requiredCin = 10; *cost = 0;
}

int GetSectorEssentials(char *sector, char *antPat, double *frequency, double *latitude, double *longitude,
    double *height, double *power_dbm, double *rec_noise, double *rec_gain, double *azimuth, double *beam_tilt,
    double *beam_tilt_az, int *propMethod, double *spacing, double *rangeKM, double *xLoss,
    double *requiredCin, double *cost)
{
    int i = find_site(sector);
    if (i < 0) return -1;
    plain_template(frequency, height, power_dbm, rec_noise, rec_gain, azimuth, beam_tilt, beam_tilt_az,
        propMethod, spacing, rangeKM, xLoss, requiredCin, cost);
    *latitude = site_lat[i]; *longitude = site_lng[i]; *height = site_h[i];
    antPat[0] = 0;
    return 0;
}

/* One template with one sector; 0 for a sector that exists, -1 past the last. */
int GetTemplateSectorEssentials(int templateIndex, int sectorIndex, char *antPat, double *frequency,
    double *height, double *power_dbm, double *rec_noise, double *rec_gain, double *azimuth, double *beam_tilt,
    double *beam_tilt_az, int *propMethod, double *spacing, double *rangeKM, double *xLoss,
    double *requiredCin, double *cost, int *addBuildingHeight)
{
    (void)templateIndex;
    if (sectorIndex != 0) return -1;
    plain_template(frequency, height, power_dbm, rec_noise, rec_gain, azimuth, beam_tilt, beam_tilt_az,
        propMethod, spacing, rangeKM, xLoss, requiredCin, cost);
    antPat[0] = 0;
    *addBuildingHeight = 0;
    return 0;
}

int GetAllSectorsInGroup(char *groupname, int activeOnly, char *buf, int *bufSize)
{
    char list[MAX_SITES * 8] = "";
    int i;
    (void)activeOnly;
    for (i = 0; i < site_count; i++)
    {
        if (strcmp(site_group[i], groupname) != 0) continue;
        if (strlen(list) + strlen(site_names[i]) + 2 >= sizeof(list)) break;
        if (list[0]) strcat(list, ",");
        strcat(list, site_names[i]);
    }
    return put_string(buf, bufSize, list);
}

int GetAllTxGroupNames(char *buf, int *bufSize)
{
    char list[MAX_SITES * 8] = "";
    int i, j;
    for (i = 0; i < site_count; i++)
    {
        if (!site_group[i][0]) continue;
        for (j = 0; j < i; j++) if (strcmp(site_group[j], site_group[i]) == 0) break;
        if (j < i) continue;
        if (strlen(list) + strlen(site_group[i]) + 2 >= sizeof(list)) break;
        if (list[0]) strcat(list, ",");
        strcat(list, site_group[i]);
    }
    return put_string(buf, bufSize, list);
}

int GetAllTxSiteNames(char *buf, int *bufSize)
{
    char list[MAX_SITES * 8] = "";
    int i;
    for (i = 0; i < site_count; i++)
    {
        if (strlen(list) + strlen(site_names[i]) + 2 >= sizeof(list)) break;
        if (list[0]) strcat(list, ",");
        strcat(list, site_names[i]);
    }
    return put_string(buf, bufSize, list);
}

static void add_site(double lat, double lng, double h, const char *name);

/* Makes a site for each line of the candidates file (longitude, latitude, height, then the
 * label in the fourth or fifth field, as the planner writes it) and puts them in the new group.
 * Snapping the candidates to streets needs the frame's map data: no group is made then. */
int CreateNewTxGroupFromPoly(char *streetDir, char *bna_poly, char *nu_group, int templateIndex, double rad,
    double pc_extension, int snap_to, int only_keep_snapers)
{
    char line[512], *f[6];
    int n, made = 0;
    FILE *in;
    (void)streetDir; (void)templateIndex; (void)rad; (void)pc_extension; (void)only_keep_snapers;
    if (snap_to || (in = fopen(bna_poly, "r")) == NULL) return -1;
    while (fgets(line, sizeof(line), in))
    {
        char *lbl, *end;
        double lng, lat, h;
        line[strcspn(line, "\r\n")] = 0;
        for (n = 0, f[0] = strtok(line, ","); f[n] && n < 5; f[++n] = strtok(NULL, ",")) ;
        if (n < 3) continue;
        lng = strtod(f[0], &end); if (end == f[0]) continue;
        lat = strtod(f[1], &end); if (end == f[1]) continue;
        h = strtod(f[2], NULL);
        lbl = (n > 3 && (strtod(f[3], &end), end == f[3])) ? f[3] : n > 4 ? f[4] : "";
        while (*lbl == ' ' || *lbl == '"') lbl++;
        for (n = (int)strlen(lbl); n > 0 && (lbl[n - 1] == ' ' || lbl[n - 1] == '"'); ) lbl[--n] = 0;
        if (!*lbl) continue;
        add_site(lat, lng, h, lbl);
        strncpy(site_group[find_site(lbl)], nu_group, NAME_LEN - 1);
        made++;
    }
    fclose(in);
    return made > 0 ? 0 : -1;
}

/* Puts the comma-separated members (each may be in double quotes) into the group; existing
 * members stay unless inactivated. */
int SetTxGroupMembership(char *the_group, char *group_members, int inactivateExisting, int groupMembersActive,
    int addGroupMembers)
{
    char copy[MAX_SITES * 8];
    char *tok;
    int i;
    (void)groupMembersActive; (void)addGroupMembers;
    if (inactivateExisting)
        for (i = 0; i < site_count; i++) if (strcmp(site_group[i], the_group) == 0) site_group[i][0] = 0;
    strncpy(copy, group_members, sizeof(copy) - 1);
    copy[sizeof(copy) - 1] = 0;
    for (tok = strtok(copy, ","); tok; tok = strtok(NULL, ","))
    {
        size_t n;
        while (*tok == ' ' || *tok == '"') tok++;
        n = strlen(tok);
        while (n > 0 && (tok[n - 1] == ' ' || tok[n - 1] == '"')) tok[--n] = 0;
        i = find_site(tok);

        if (i >= 0) { strncpy(site_group[i], the_group, NAME_LEN - 1); site_group[i][NAME_LEN - 1] = 0; }
    }
    return 0;
}

static void add_site(double lat, double lng, double h, const char *name)
{
    int i = find_site(name);
    if (i < 0)
    {
        if (site_count >= MAX_SITES) return;
        i = site_count++;
    }
    strncpy(site_names[i], name, NAME_LEN - 1);
    site_names[i][NAME_LEN - 1] = 0;
    site_group[i][0] = 0;
    site_lat[i] = lat; site_lng[i] = lng; site_h[i] = h;
}

int CreateTxSites(double *lats, double *lngs, char **names, int size, int templateIndex)
{
    int i;
    (void)templateIndex;
    for (i = 0; i < size; i++) add_site(lats[i], lngs[i], 10, names[i]);
    return 0;
}

int CreateTxSitesWithHeightsCosts(double *lats, double *lngs, double *heights, double *costs, char **names,
    int size, int templateIndex)
{
    int i;
    (void)costs; (void)templateIndex;
    for (i = 0; i < size; i++) add_site(lats[i], lngs[i], heights[i], names[i]);
    return 0;
}

int GetNumSectorsForSite(char *siteName)
{
    return find_site(siteName) < 0 ? 0 : 1;
}

/* The one sector of a site carries the site's name; fields are sectorNameLength characters. */
int GetAllSectorsForSite(char *siteName, char *sectorNames, int sectorNameLength)
{
    if (find_site(siteName) < 0) return 0;
    strncpy(sectorNames, siteName, sectorNameLength - 1);
    sectorNames[sectorNameLength - 1] = 0;
    return 1;
}

/* No area studies can run without the frame: reports failure. */
int RunAllAreaStudies(void) { return 0; }

void RedrawMapWindow(void) { }

int InitializeFortranforSimplePropCalculations(void) { return 0; }

int GetPropModelCRC(int propIndex, char *crcString)
{
    sprintf(crcString, "propmodel%d", propIndex);
    return (int)strlen(crcString);
}

/* No terrain database: flat ground at sea level. */
double GetTerrainElevation(double latitude, double longitude, int includeBuildingLookup)
{
    (void)latitude; (void)longitude; (void)includeBuildingLookup;
    return 0.0;
}

int GetPropModelNames(char *buf, int *bufSize)
{
    return put_string(buf, bufSize, "Free Space");
}

int GetBuildingDatabaseDirectory(char *buf, int *bufSize)
{
    return put_string(buf, bufSize, "");
}
