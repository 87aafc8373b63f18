/* Stands in for CalculatePathlossElements of the native dialogs library ALLATIADialogs.dll,
 * which the frame uses to write the mesh path-loss element files from its own transmitter data.
 * Without the frame there is nothing to compute: it says so in the message and fails. */
#include <string.h>

int CalculatePathlossElements(char *message1)
{
    strcpy(message1, "no host frame");
    return -1;
}
