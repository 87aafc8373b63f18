/* Stand-in for the link-study entry points of ALLATIAFrame.dll, the suite's native MFC frame
 * (not in this repository): LinkSetFocus, ShowLink, GE_IsAvailable (LinkStudyDialog.cs) and
 * GetPathLossToPoint (LinkStudyUtils.cs), and GetDasFloorBaseElevation (Global.cs: the link's
 * reliability asks it; the frame has no distributed-antenna floor open, so 0 m). There is no map window and no Earth viewer behind them,
 * and no engine for the propagation models the managed kernel does not compute: those report no
 * loss and no obstacle. */
#include <string.h>

typedef struct { double obstructionDistance, obstructionHeight, obstructionLoss; } ClutterPathInfo;

void LinkSetFocus(const char *linkID, int bForward) { (void)linkID; (void)bForward; }

void ShowLink(int bShowPrompt, const char *linkID) { (void)bShowPrompt; (void)linkID; }

int GE_IsAvailable(void) { return 0; }

double GetDasFloorBaseElevation(void) { return 0.0; }

void GetPathLossToPoint(int link_focus, float tx_rx_distance, int no_points,
    const double *distances, const double *elevations, const int *clutter_codes, const int *clutter_heights,
    float frequency, int polarization, int group_no,
    float *excess_path_loss, int *no_of_obstacles, ClutterPathInfo *clutterPath,
    float *atm_abs_loss, float *clutter_loss, float *net_tx_erp, float *rx_signal_lvl,
    float *c_data_rate, char *amodLabel, float *fresnelZoneClearance, float *requiredCIN, int *error_code)
{
    (void)link_focus; (void)tx_rx_distance; (void)no_points; (void)distances; (void)elevations;
    (void)clutter_codes; (void)clutter_heights; (void)frequency; (void)polarization; (void)group_no;
    (void)clutterPath;
    *excess_path_loss = *atm_abs_loss = *clutter_loss = *net_tx_erp = *rx_signal_lvl = 0.0f;
    *c_data_rate = *fresnelZoneClearance = *requiredCIN = 0.0f;
    *no_of_obstacles = 0;
    if (amodLabel) amodLabel[0] = '\0';
    *error_code = 0;
}
