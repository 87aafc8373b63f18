/* Stand-in for the ALLATIAFrame.dll calls of the SignalPro service (ALLATIA.Util.Comm.SPCommService,
 * SignalProService.cs) on the Earth-viewer link: the frame's project holds sites and links in
 * memory; AddNewSite and AddNewLink (a link adds its two end sites) fill it, NumOfSites,
 * GetSiteList, GetNumLinks and GetLinkList read it back. Views are not modelled. */
#include <stdio.h>
#include <string.h>

#define MAX_ITEMS 64

typedef struct
{
    char name[100];
    double latitude;
    double longitude;
    double elevation;
    char id[100];
    char description[100];
} SiteInfo;

typedef struct
{
    char name[100];
    SiteInfo tx;
    SiteInfo rx;
} LinkInfoGE;

static SiteInfo sites[MAX_ITEMS];
static int numSites;
static LinkInfoGE links[MAX_ITEMS];
static int numLinks;

static SiteInfo make_site(const char *name, double latitude, double longitude, double elevation)
{
    SiteInfo site;
    memset(&site, 0, sizeof site);
    snprintf(site.name, sizeof site.name, "%s", name);
    snprintf(site.id, sizeof site.id, "%d", numSites + 1);
    snprintf(site.description, sizeof site.description, "Site %s", name);
    site.latitude = latitude;
    site.longitude = longitude;
    site.elevation = elevation;
    return site;
}

char AddNewSite(const char *siteName, int siteTemplate, double latitude, double longitude, double elevation)
{
    if (numSites == MAX_ITEMS)
        return 0;
    sites[numSites] = make_site(siteName, latitude, longitude, elevation);
    numSites++;
    return 1;
}

char AddNewLink(const char *txName, const char *rxName, int linkTemplate, double txLatitude, double txLongitude, double txElevation,
                double rxLatitude, double rxLongitude, double rxElevation)
{
    LinkInfoGE *link;
    if (numLinks == MAX_ITEMS || !AddNewSite(txName, 0, txLatitude, txLongitude, txElevation) || !AddNewSite(rxName, 0, rxLatitude, rxLongitude, rxElevation))
        return 0;
    link = &links[numLinks++];
    snprintf(link->name, sizeof link->name, "%s-%s", txName, rxName);
    link->tx = sites[numSites - 2];
    link->rx = sites[numSites - 1];
    return 1;
}

int NumOfSites(void)
{
    return numSites;
}

void GetSiteList(SiteInfo *siteList)
{
    memcpy(siteList, sites, numSites * sizeof(SiteInfo));
}

int GetNumLinks(const char *viewName)
{
    return numLinks;
}

void GetLinkList(const char *viewName, LinkInfoGE *linkInfos)
{
    memcpy(linkInfos, links, numLinks * sizeof(LinkInfoGE));
}
