/*
 * Stand-in for the Windows CE device library coredll.dll, so that MiveTo's
 * P/Invokes resolve when it runs under Mono on Linux (as libcoredll.so, and
 * libCoreDLL.so for the [DllImport("CoreDLL.dll")] spelling).
 *
 * Exports: GlobalMemoryStatus, FileTimeToLocalFileTime, FileTimeToSystemTime,
 * LocalAlloc, LocalFree, CeRunAppAtTime, ShellExecuteEx, PlaySound,
 * GetSystemPowerStatusEx, SystemParametersInfo, GetDeviceUniqueID,
 * FindWindow, ShowWindow.
 *
 * It never reboots, changes the clock or starts a program: CeRunAppAtTime,
 * ShellExecuteEx and ShowWindow only print what the device would do, and
 * PlaySound plays nothing. Plain C99 plus POSIX libc, nothing else.
 */
#define _GNU_SOURCE /* tm_gmtoff, localtime_r, gmtime_r */
#include <dirent.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/resource.h>
#include <sys/sysinfo.h>
#include <sys/utsname.h>
#include <time.h>
#include <unistd.h>

#define EXPORT __attribute__((visibility("default")))

/* 100ns ticks from 1601-01-01 to 1970-01-01 */
#define EPOCH_DIFF_TICKS 116444736000000000LL
#define TICKS_PER_SEC 10000000LL

#define FAKE_TASKBAR ((void *)(intptr_t)0x7A5B)

typedef struct {
    uint32_t dwLength, dwMemoryLoad, dwTotalPhys, dwAvailPhys,
             dwTotalPageFile, dwAvailPageFile, dwTotalVirtual, dwAvailVirtual;
} MEMORYSTATUS;

typedef struct {
    uint16_t wYear, wMonth, wDayOfWeek, wDay, wHour, wMinute, wSecond,
             wMilliseconds;
} SYSTEMTIME;

typedef struct {
    uint32_t cbSize;
    uint32_t fMask;
    void *hwnd;
    void *lpVerb;
    const uint16_t *lpFile;
    void *lpParameters;
    void *lpDirectory;
    int32_t nShow;
    void *hInstApp;
    void *lpIDList;
    void *lpClass;
    void *hkeyClass;
    uint32_t dwHotKey;
    void *hIcon;
    void *hProcess;
} SHELLEXECUTEINFO;

typedef struct {
    uint8_t ACLineStatus, BatteryFlag, BatteryLifePercent, Reserved1;
    uint32_t BatteryLifeTime, BatteryFullLifeTime;
    uint8_t Reserved2, BackupBatteryFlag, BackupBatteryLifePercent, Reserved3;
    uint32_t BackupBatteryLifeTime, BackupBatteryFullLifeTime;
} SYSTEM_POWER_STATUS_EX;

static uint32_t clamp32(unsigned long long v)
{
    return v > 0xFFFFFFFFULL ? 0xFFFFFFFFu : (uint32_t)v;
}

/* value in kB of a "Name:" line of /proc/meminfo, or -1 */
static long long meminfo_kb(const char *name)
{
    FILE *f = fopen("/proc/meminfo", "r");
    char line[256];
    long long v = -1;
    size_t n = strlen(name);
    if (!f)
        return -1;
    while (fgets(line, sizeof line, f))
        if (strncmp(line, name, n) == 0 && line[n] == ':') {
            v = strtoll(line + n + 1, NULL, 10);
            break;
        }
    fclose(f);
    return v;
}

EXPORT void GlobalMemoryStatus(MEMORYSTATUS *ms)
{
    struct sysinfo si;
    struct rlimit rl;
    unsigned long long unit, total, avail, swap, swapfree, vtotal, vused = 0;
    long long kb;
    FILE *f;

    if (!ms)
        return;
    memset(ms, 0, sizeof *ms);
    ms->dwLength = sizeof *ms;
    if (sysinfo(&si) != 0)
        return;
    unit = si.mem_unit ? si.mem_unit : 1;
    total = (unsigned long long)si.totalram * unit;
    avail = (unsigned long long)(si.freeram + si.bufferram) * unit;
    if ((kb = meminfo_kb("MemAvailable")) >= 0)
        avail = (unsigned long long)kb * 1024;
    swap = (unsigned long long)si.totalswap * unit;
    swapfree = (unsigned long long)si.freeswap * unit;

    vtotal = 0xFFFFFFFFULL;
    if (getrlimit(RLIMIT_AS, &rl) == 0 && rl.rlim_cur != RLIM_INFINITY &&
        rl.rlim_cur < vtotal)
        vtotal = rl.rlim_cur;
    if ((f = fopen("/proc/self/statm", "r"))) {
        if (fscanf(f, "%llu", &vused) != 1)
            vused = 0;
        fclose(f);
        vused *= (unsigned long long)sysconf(_SC_PAGESIZE);
    }

    ms->dwMemoryLoad = total ? (uint32_t)((total - avail) * 100 / total) : 0;
    ms->dwTotalPhys = clamp32(total);
    ms->dwAvailPhys = clamp32(avail);
    ms->dwTotalPageFile = clamp32(total + swap);
    ms->dwAvailPageFile = clamp32(avail + swapfree);
    ms->dwTotalVirtual = clamp32(vtotal);
    ms->dwAvailVirtual = clamp32(vused < vtotal ? vtotal - vused : 0);
}

EXPORT int FileTimeToLocalFileTime(const int64_t *ft, int64_t *local)
{
    struct tm tm;
    time_t t;
    if (!ft || !local || *ft < 0)
        return 0;
    t = (time_t)((*ft - EPOCH_DIFF_TICKS) / TICKS_PER_SEC);
    if (!localtime_r(&t, &tm))
        return 0;
    *local = *ft + (int64_t)tm.tm_gmtoff * TICKS_PER_SEC;
    return 1;
}

EXPORT int FileTimeToSystemTime(const int64_t *ft, SYSTEMTIME *st)
{
    struct tm tm;
    int64_t secs, rest;
    time_t t;
    if (!ft || !st || *ft < 0)
        return 0;
    secs = *ft / TICKS_PER_SEC;
    rest = *ft % TICKS_PER_SEC;
    t = (time_t)(secs - EPOCH_DIFF_TICKS / TICKS_PER_SEC);
    if (!gmtime_r(&t, &tm))
        return 0;
    st->wYear = (uint16_t)(tm.tm_year + 1900);
    st->wMonth = (uint16_t)(tm.tm_mon + 1);
    st->wDayOfWeek = (uint16_t)tm.tm_wday;
    st->wDay = (uint16_t)tm.tm_mday;
    st->wHour = (uint16_t)tm.tm_hour;
    st->wMinute = (uint16_t)tm.tm_min;
    st->wSecond = (uint16_t)tm.tm_sec;
    st->wMilliseconds = (uint16_t)(rest / 10000);
    return 1;
}

EXPORT void *LocalAlloc(int flags, int size)
{
    size_t n = size > 0 ? (size_t)size : 1;
    if (size < 0)
        return NULL;
    return (flags & 0x40) ? calloc(1, n) : malloc(n);
}

EXPORT void LocalFree(void *p)
{
    free(p);
}

EXPORT int CeRunAppAtTime(const char *app, const SYSTEMTIME *st)
{
    if (st)
        printf("coredll: CeRunAppAtTime would start %s at "
               "%04u-%02u-%02u %02u:%02u:%02u.%03u (nothing scheduled)\n",
               app ? app : "(null)", st->wYear, st->wMonth, st->wDay,
               st->wHour, st->wMinute, st->wSecond, st->wMilliseconds);
    else
        printf("coredll: CeRunAppAtTime would clear the start of %s\n",
               app ? app : "(null)");
    fflush(stdout);
    return 1;
}

/* zero-terminated UTF-16LE to a malloc'd UTF-8 string */
static char *utf16_to_utf8(const uint16_t *s)
{
    size_t n = 0, i, o = 0;
    char *out;
    while (s[n])
        n++;
    if (!(out = malloc(n * 3 + 1)))
        return NULL;
    for (i = 0; i < n; i++) {
        uint32_t c = s[i];
        if (c >= 0xD800 && c < 0xDC00 && s[i + 1] >= 0xDC00 && s[i + 1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00);
        else if (c >= 0xD800 && c < 0xE000)
            c = 0xFFFD;
        if (c < 0x80) {
            out[o++] = (char)c;
        } else if (c < 0x800) {
            out[o++] = (char)(0xC0 | c >> 6);
            out[o++] = (char)(0x80 | (c & 0x3F));
        } else if (c < 0x10000) {
            out[o++] = (char)(0xE0 | c >> 12);
            out[o++] = (char)(0x80 | ((c >> 6) & 0x3F));
            out[o++] = (char)(0x80 | (c & 0x3F));
        } else {
            out[o++] = (char)(0xF0 | c >> 18);
            out[o++] = (char)(0x80 | ((c >> 12) & 0x3F));
            out[o++] = (char)(0x80 | ((c >> 6) & 0x3F));
            out[o++] = (char)(0x80 | (c & 0x3F));
        }
    }
    out[o] = 0;
    return out;
}

EXPORT int ShellExecuteEx(SHELLEXECUTEINFO *ex)
{
    char *file;
    if (!ex || !ex->lpFile)
        return 0;
    file = utf16_to_utf8(ex->lpFile);
    printf("coredll: ShellExecuteEx would open %s (nothing started)\n",
           file ? file : "?");
    fflush(stdout);
    free(file);
    return 1;
}

EXPORT int PlaySound(const uint8_t *sound, void *hmod, int flags)
{
    (void)hmod;
    if (!sound)
        return 1; /* "stop playing": nothing plays */
    if (!(flags & 0x0004))
        return 0; /* only in-memory WAV data is understood */
    return memcmp(sound, "RIFF", 4) == 0 && memcmp(sound + 8, "WAVE", 4) == 0;
}

/* first line of dir/name into buf; 0 on success */
static int read_line(const char *dir, const char *name, char *buf, size_t size)
{
    char path[512];
    FILE *f;
    int ok;
    snprintf(path, sizeof path, "%s/%s", dir, name);
    if (!(f = fopen(path, "r")))
        return -1;
    ok = fgets(buf, (int)size, f) != NULL;
    fclose(f);
    if (!ok)
        return -1;
    buf[strcspn(buf, "\n")] = 0;
    return 0;
}

EXPORT int GetSystemPowerStatusEx(SYSTEM_POWER_STATUS_EX *ps, int update)
{
    const char *base = "/sys/class/power_supply";
    DIR *d;
    struct dirent *e;
    char dir[512], type[64], val[64];
    int ac = -1, pct = -1, charging = 0, discharging = 0;

    (void)update;
    if (!ps)
        return 0;
    if ((d = opendir(base))) {
        while ((e = readdir(d))) {
            if (e->d_name[0] == '.')
                continue;
            snprintf(dir, sizeof dir, "%s/%s", base, e->d_name);
            if (read_line(dir, "type", type, sizeof type) != 0)
                continue;
            if (strcmp(type, "Battery") == 0) {
                if (pct < 0 && read_line(dir, "capacity", val, sizeof val) == 0) {
                    pct = atoi(val);
                    if (read_line(dir, "status", val, sizeof val) == 0) {
                        charging = strcmp(val, "Charging") == 0;
                        discharging = strcmp(val, "Discharging") == 0;
                    }
                }
            } else if (read_line(dir, "online", val, sizeof val) == 0) {
                if (ac < 1)
                    ac = atoi(val) ? 1 : 0; /* any online supply counts */
            }
        }
        closedir(d);
    }

    memset(ps, 0, sizeof *ps);
    ps->ACLineStatus = ac >= 0 ? (uint8_t)ac : (discharging ? 0 : 1);
    if (pct >= 0) {
        if (pct > 100)
            pct = 100;
        ps->BatteryLifePercent = (uint8_t)pct;
        ps->BatteryFlag = pct > 66 ? 0x01 : pct < 5 ? 0x04 : pct < 33 ? 0x02 : 0;
        if (charging)
            ps->BatteryFlag |= 0x08;
    } else {
        ps->BatteryLifePercent = 255;
        ps->BatteryFlag = 128;
    }
    ps->BatteryLifeTime = ps->BatteryFullLifeTime = 0xFFFFFFFFu;
    ps->BackupBatteryFlag = 128;
    ps->BackupBatteryLifePercent = 255;
    ps->BackupBatteryLifeTime = ps->BackupBatteryFullLifeTime = 0xFFFFFFFFu;
    return 1;
}

EXPORT int SystemParametersInfo(int action, int size, uint16_t *buf, int winini)
{
    struct utsname u;
    char text[256];
    int i;

    (void)winini;
    if (action != 258 || !buf || size <= 0)
        return 0;
    if (uname(&u) != 0)
        strcpy(u.sysname, "?"), strcpy(u.machine, "?");
    snprintf(text, sizeof text, "MiveTo stand-in device (%s %s)",
             u.sysname, u.machine);
    for (i = 0; i < size - 1 && text[i]; i++)
        buf[i] = (unsigned char)text[i] < 0x80 ? (uint16_t)text[i] : '?';
    buf[i] = 0;
    return 1;
}

static uint64_t fnv1a(uint64_t h, const void *data, size_t n)
{
    const uint8_t *p = data;
    while (n--) {
        h ^= *p++;
        h *= 0x100000001B3ULL;
    }
    return h;
}

EXPORT int GetDeviceUniqueID(const uint8_t *appdata, int cbappdata, int version,
                             uint8_t *out, int *pcbout)
{
    char machine[256] = "";
    FILE *f;
    int i, j;

    (void)version;
    if (!pcbout || cbappdata < 0 || (cbappdata > 0 && !appdata))
        return (int)0x80070057; /* E_INVALIDARG */
    if (!out || *pcbout < 20) {
        *pcbout = 20;
        return (int)0x8007007A; /* ERROR_INSUFFICIENT_BUFFER */
    }
    if ((f = fopen("/etc/machine-id", "r"))) {
        if (!fgets(machine, sizeof machine, f))
            machine[0] = 0;
        fclose(f);
        machine[strcspn(machine, "\n")] = 0;
    }
    if (!machine[0] && gethostname(machine, sizeof machine - 1) != 0)
        machine[0] = 0;

    /* three FNV-1a 64 hashes (counter, machine id, 0, appData) give 24 bytes */
    for (i = 0; i < 3; i++) {
        uint8_t c = (uint8_t)i, zero = 0;
        uint64_t h = 0xCBF29CE484222325ULL;
        h = fnv1a(h, &c, 1);
        h = fnv1a(h, machine, strlen(machine));
        h = fnv1a(h, &zero, 1);
        h = fnv1a(h, appdata, (size_t)cbappdata);
        for (j = 0; j < 8 && i * 8 + j < 20; j++)
            out[i * 8 + j] = (uint8_t)(h >> (56 - 8 * j));
    }
    *pcbout = 20;
    return 0;
}

EXPORT void *FindWindow(const uint16_t *cls, const uint16_t *name)
{
    static const char want[] = "HHTaskBar";
    size_t i;
    (void)name;
    if (!cls)
        return NULL;
    for (i = 0; want[i]; i++) {
        uint16_t c = cls[i];
        if (c >= 'A' && c <= 'Z')
            c += 'a' - 'A'; /* class names ignore case */
        if (c != (uint16_t)(want[i] | 0x20)) /* want[] is all letters */
            return NULL;
    }
    return cls[i] == 0 ? FAKE_TASKBAR : NULL;
}

EXPORT int ShowWindow(void *hwnd, int cmd)
{
    const char *what = hwnd == FAKE_TASKBAR ? "the task bar" : "a window";
    if (cmd == 0)
        printf("coredll: ShowWindow would hide %s\n", what);
    else if (cmd == 1)
        printf("coredll: ShowWindow would show %s\n", what);
    else
        printf("coredll: ShowWindow would apply nCmdShow %d to %s\n", cmd, what);
    fflush(stdout);
    return 1;
}
