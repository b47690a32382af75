/* Stand-in for the vendor's native QDll.dll, the Windows volume/disk helper 019_ZENRATECSnapAgent
 * calls through DllImport: written from its callers, with only the functions they call. This
 * machine has no Windows volumes, so the host's volumes on the vendor's LUNs are kept in a
 * tab-separated file that the QDLL_VOLUMES environment variable names (none when unset), one
 * volume a line: deviceNumber, venderId, productId, serialNumber, lunNaa, volPath, nasIp,
 * uniqueVolumeName. The iSCSI initiator name is the host's own (/etc/iscsi/initiatorname.iscsi).
 * Build: gcc -shared -fPIC -o /usr/local/lib/libQDll.so qdll.c && ldconfig
 * Strings and arrays handed back are malloc'ed; Mono frees returned strings itself. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

typedef struct { int deviceNumber; char *legacyName, *venderId, *productId, *serialNumber, *lunNaa, *volPath, *nasIp; } VolumeInfo;
typedef struct { char *initiatorIqn; } HostIscsiInfo;
typedef struct { char *volumePath, *volumeUniqueVolumeName; } VolumePathUUID;
typedef struct { VolumeInfo info; char *unique; } Volume;

/* Reads the volume file; returns the number of volumes in *out. */
static int load(Volume **out)
{
    const char *path = getenv("QDLL_VOLUMES");
    FILE *f = path ? fopen(path, "r") : NULL;
    int n = 0;
    char line[2048];
    *out = NULL;
    if (!f) return 0;
    while (fgets(line, sizeof line, f)) {
        char *field[8], *save = NULL, *s = line;
        int k = 0;
        line[strcspn(line, "\r\n")] = 0;
        if (line[0] == 0 || line[0] == '#') continue;
        for (; k < 8 && (field[k] = strtok_r(s, "\t", &save)); k++) s = NULL;
        if (k < 8) continue;
        *out = realloc(*out, (n + 1) * sizeof(Volume));
        Volume *v = &(*out)[n++];
        char legacy[64];
        v->info.deviceNumber = atoi(field[0]);
        snprintf(legacy, sizeof legacy, "\\\\.\\PhysicalDrive%d", v->info.deviceNumber);
        v->info.legacyName = strdup(legacy);
        v->info.venderId = strdup(field[1]);
        v->info.productId = strdup(field[2]);
        v->info.serialNumber = strdup(field[3]);
        v->info.lunNaa = strdup(field[4]);
        v->info.volPath = strdup(field[5]);
        v->info.nasIp = strdup(field[6]);
        v->unique = strdup(field[7]);
    }
    fclose(f);
    return n;
}

char *GetVolumePathByLunNaa(const char *lunNaa)
{
    Volume *v;
    int n = load(&v);
    for (int i = 0; i < n; i++)
        if (strcasecmp(v[i].info.lunNaa, lunNaa) == 0) return strdup(v[i].info.volPath);
    return strdup("");
}

int GetVolumesByVenderId(const char *venderId, VolumeInfo **volInfos)
{
    Volume *v;
    int n = load(&v), count = 0;
    *volInfos = malloc((n ? n : 1) * sizeof(VolumeInfo));
    for (int i = 0; i < n; i++)
        if (strcmp(v[i].info.venderId, venderId) == 0) (*volInfos)[count++] = v[i].info;
    return count;
}

char *GetVolumePathBydeviceNumber(int deviceNumber)
{
    Volume *v;
    int n = load(&v);
    for (int i = 0; i < n; i++)
        if (v[i].info.deviceNumber == deviceNumber) return strdup(v[i].info.volPath);
    return strdup("");
}

int GetHostIscsiInitiatorIqns(HostIscsiInfo **infos)
{
    FILE *f = fopen("/etc/iscsi/initiatorname.iscsi", "r");
    char line[512];
    int count = 0;
    *infos = malloc(sizeof(HostIscsiInfo));
    while (f && fgets(line, sizeof line, f))
        if (count == 0 && strncmp(line, "InitiatorName=", 14) == 0) {
            line[strcspn(line, "\r\n")] = 0;
            (*infos)[count++].initiatorIqn = strdup(line + 14);
        }
    if (f) fclose(f);
    return count;
}

int GetHostVolumePathAndUUID(VolumePathUUID **volInfos)
{
    Volume *v;
    int n = load(&v);
    *volInfos = malloc((n ? n : 1) * sizeof(VolumePathUUID));
    for (int i = 0; i < n; i++) {
        (*volInfos)[i].volumePath = v[i].info.volPath;
        (*volInfos)[i].volumeUniqueVolumeName = v[i].unique;
    }
    return n;
}

/* The unique name of the volume that holds path (the longest volume path that starts it). */
char *GetUniqueVolumeNameByPath(const char *path)
{
    Volume *v;
    int n = load(&v), best = -1;
    for (int i = 0; i < n; i++)
        if (strncasecmp(path, v[i].info.volPath, strlen(v[i].info.volPath)) == 0
            && (best < 0 || strlen(v[i].info.volPath) > strlen(v[best].info.volPath))) best = i;
    return strdup(best < 0 ? "" : v[best].unique);
}
