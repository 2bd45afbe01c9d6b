/*
 * Stand-in for the DSP device and its driver SelsaVikDSPToolDll.dll. No device can be had here, so this
 * plain C library plays both: it holds the device's settings and answers the program the way the driver
 * does. Written only from the program's callers (src/SelsaVikDSPToolAPI.cs, src/CommonData.cs and the
 * windows that call them); it exports the driver functions the program reaches, with the same C types,
 * plus three test-only hooks (StubWaitIdle, StubReset, StubInject).
 *
 * Replies: one worker thread takes them from a FIFO queue, stages the reply's record, then calls the
 * registered callback with the command id; the getters copy the staged record out (a preset getter, only
 * its own reply's). A Set call only stores and queues, it never calls back itself. Built by
 * tests/TorbeLio.Tests with gcc -shared -fPIC -pthread into SelsaVikDSPToolDll.dll.so.
 */
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define NCH 8
#define NBAND 31 /* bands 0-20 input EQ (reply 17, band 1-21), 21-30 output EQ (reply 16, band 1-10) */

/* Layouts of CommonData.cs: byte fields only, so no padding. */
typedef struct { uint8_t ChSelected, b1, b2; } SV_Ch3;
typedef SV_Ch3 SV_HighLowPassMode, SV_HighSlope, SV_HighFreq, SV_LowSlope, SV_LowFreq, SV_ChMuteState,
    SV_ChPhase180, SV_ChDelay, SV_ChDistance, SV_CopyParameter;
typedef struct { uint8_t AreaType[16]; } SV_SpeakerAssign; /* CH1SpeakerArea, CH1SpeakerType, ... */
typedef struct { uint8_t ChSelected, Pct[6]; } SV_AnalogInputChannelPercentage;
typedef struct { uint8_t ChSelected, Pct[2]; } SV_DigitalInputChannelPercentage;
typedef struct { uint8_t ChSelected, Band, FreqH, FreqL, GainH, GainL, Shelf_Q, Peaking_Q, DataType; } SV_InChEqState;
typedef struct { uint8_t ChSelected, ByteEqType; } SV_CurEqParameter;
typedef struct { uint8_t Reserve, ChSelected; } SV_CurChFilter;
typedef struct { uint8_t ampVoltage, ampOutput; int8_t ampTemperature; } SV_Struct_AMPStatus;
typedef struct { uint8_t H, L; } SV_Struct_PowerOnTime, SV_Struct_PowerOffTime;
typedef struct { uint8_t reserved, reserved1; } SV_Struct_ResetToFactory;
_Static_assert(sizeof(SV_Ch3) == 3 && sizeof(SV_SpeakerAssign) == 16 && sizeof(SV_InChEqState) == 9 &&
               sizeof(SV_AnalogInputChannelPercentage) == 7 && sizeof(SV_CurChFilter) == 2, "layouts");
typedef void (*UIDataReceived)(uint16_t cmdId);

/* One preset's settings. xo: HiSlope, HiFreq, LoSlope, LoFreq (replies 20-23); chs: mute, phase, delay (24-26). */
typedef struct {
    uint8_t mainVol, mute, subLevel, inputSrc, level[NCH], inputOn[6];
    SV_SpeakerAssign spk;
    SV_CopyParameter copy;
    SV_InChEqState eq[NCH][NBAND], eqOff[NCH][NBAND];
    uint8_t eqBypassed[NCH];
    SV_Ch3 xo[4][NCH], chs[3][NCH];
    SV_AnalogInputChannelPercentage mix[NCH];
} scene_t;

static struct {
    scene_t sc, slot[10];
    uint8_t used[10], link, mcuVer, mcuType;
    uint16_t curScene;
    char name[10][11];
    SV_Struct_PowerOnTime on, off;
    char upgFile[4096];
} dev;

typedef struct item { struct item *next; uint16_t cmd; uint8_t d[16]; } item_t;
static pthread_mutex_t mu = PTHREAD_MUTEX_INITIALIZER;
static pthread_cond_t cv = PTHREAD_COND_INITIALIZER;
static item_t *head, *tail;
static int busy, started;
static UIDataReceived cb;
static uint8_t rec[16]; /* staged record of the reply being delivered */
static uint16_t recCmd;

static const uint16_t eqHz[NBAND] = {20, 25, 31, 40, 50, 63, 80, 100, 125, 160, 200, 250, 315, 400, 500, 630,
    800, 1000, 1250, 1600, 2000, 2500, 3150, 4000, 5000, 6300, 8000, 10000, 12500, 16000, 20000};
/* Crossover per speaker type (MainWindow.SendHiLoFreqDivider): HP Hz, HP slope, LP Hz, LP slope. */
static const uint16_t xoType[10][4] = {{20, 0, 20000, 0}, {200, 4, 800, 4}, {800, 4, 5000, 4}, {5000, 4, 20000, 0},
    {20, 0, 20000, 0}, {20, 0, 20000, 0}, {20, 0, 200, 4}, {200, 4, 20000, 0}, {200, 4, 20000, 0}, {20, 0, 20000, 0}};
/* Default speaker layout (area, type) of this device type, the output reset's mode 1 (MainWindow.OnBtnClicked). */
static const uint8_t defLayout[16] = {2, 3, 3, 3, 2, 1, 3, 1, 4, 4, 5, 4, 7, 6, 8, 6};

#define LOCKED(...) do { pthread_mutex_lock(&mu); __VA_ARGS__; pthread_mutex_unlock(&mu); } while (0)
#define EACH(mask) for (int ch = 0; ch < NCH; ch++) if (((mask) >> ch) & 1)

static void put(uint16_t cmd, const void *d, size_t len) /* mu held */
{
    item_t *it = calloc(1, sizeof *it);
    it->cmd = cmd;
    if (len) memcpy(it->d, d, len);
    if (tail) tail->next = it; else head = it;
    tail = it;
    pthread_cond_broadcast(&cv);
}

static void *worker(void *arg)
{
    for (;;) {
        pthread_mutex_lock(&mu);
        while (!head) pthread_cond_wait(&cv, &mu);
        item_t *it = head;
        if (!(head = it->next)) tail = NULL;
        busy = 1;
        UIDataReceived f = cb;
        pthread_mutex_unlock(&mu);
        memcpy(rec, it->d, sizeof rec);
        recCmd = it->cmd;
        if (f) f(it->cmd);
        free(it);
        LOCKED(busy = 0; pthread_cond_broadcast(&cv));
    }
    return arg;
}

static void set_xo(int ch, int type)
{
    const uint16_t *t = xoType[type < 10 ? type : 0];
    dev.sc.xo[0][ch] = (SV_Ch3){0, 0, (uint8_t)t[1]};
    dev.sc.xo[1][ch] = (SV_Ch3){0, (uint8_t)(t[0] >> 8), (uint8_t)t[0]};
    dev.sc.xo[2][ch] = (SV_Ch3){0, 0, (uint8_t)t[3]};
    dev.sc.xo[3][ch] = (SV_Ch3){0, (uint8_t)(t[2] >> 8), (uint8_t)t[2]};
}

static void eq_default(SV_InChEqState *e, int b)
{
    *e = (SV_InChEqState){0, (uint8_t)(b < 21 ? b + 1 : b - 20), (uint8_t)(eqHz[b] >> 8), (uint8_t)eqHz[b], 0, 150, 0, 30, 0};
}

static void defaults(void) /* those of SelsaVikDSPToolAPI.initCommData */
{
    memset(&dev, 0, sizeof dev);
    dev.link = 1;
    dev.mcuVer = 1;
    dev.mcuType = 2; /* App.MCUTYPE.DRADETIA */
    for (int ch = 0; ch < NCH; ch++) {
        for (int b = 0; b < NBAND; b++) eq_default(&dev.sc.eq[ch][b], b);
        set_xo(ch, 0);
    }
    for (int i = 0; i < 10; i++) snprintf(dev.name[i], sizeof dev.name[i], "%d", i + 1);
}

/* Replies for one channel: EQ, mute, phase, delay carry a one-bit mask, crossovers the number 1-8. */
static void reply_ch(uint16_t cmd, SV_Ch3 v, int ch, int number)
{
    v.ChSelected = number ? ch + 1 : 1 << ch;
    put(cmd, &v, 3);
}

static void send_eq(int ch, int b)
{
    SV_InChEqState e = dev.sc.eq[ch][b];
    e.ChSelected = 1 << ch;
    put(b < 21 ? 17 : 16, &e, sizeof e);
}

static void send_eq_ch(int ch)
{
    for (int b = 21; b < NBAND; b++) send_eq(ch, b);
    for (int b = 0; b < 21; b++) send_eq(ch, b);
}

static void send_name(int i)
{
    uint8_t r[12] = {0};
    size_t len = strlen(dev.name[i]);
    r[0] = (uint8_t)(len + 2);
    r[1] = (uint8_t)(i + 1);
    memcpy(r + 2, dev.name[i], len);
    put(81, r, sizeof r);
}

static void send_scene(void)
{
    put(0, &dev.sc.mainVol, 1);
    put(1, &dev.sc.mute, 1);
    put(2, &dev.sc.subLevel, 1);
    put(3, &dev.sc.inputSrc, 1);
    put(13, &dev.sc.spk, sizeof dev.sc.spk);
    put(18, &dev.sc.copy, 3);
    for (int ch = 0; ch < NCH; ch++) {
        send_eq_ch(ch);
        SV_Ch3 all[4]; /* reply 85: LowFreq, LowSlope, HighFreq, HighSlope, each with the channel number */
        for (int k = 0; k < 4; k++) { all[3 - k] = dev.sc.xo[k][ch]; all[3 - k].ChSelected = ch + 1; }
        put(85, all, sizeof all);
        for (int k = 0; k < 3; k++) reply_ch(24 + k, dev.sc.chs[k][ch], ch, 0);
    }
    for (int ch = 0; ch < NCH; ch++) put(28 + ch, &dev.sc.level[ch], 1);
}

static void send_state(void)
{
    send_scene();
    put(69, &dev.curScene, 2);
    for (int i = 0; i < 10; i++) send_name(i);
}

/* ---- service and callback ---- */
int32_t SelsaVikDSPToolDll_ServiceStart(void)
{
    pthread_t t;
    uint8_t ver[2];
    LOCKED(
        if (!started && pthread_create(&t, NULL, worker, NULL) == 0) { pthread_detach(t); started = 1; }
        if (!dev.mcuType) defaults();
        put(4, &dev.link, 1);
        ver[0] = dev.mcuVer; ver[1] = dev.mcuType;
        put(39, ver, 2);
        send_state();
        put(57, NULL, 0));
    return 0;
}

void RegisterCallback(UIDataReceived fun) { LOCKED(cb = fun); }

/* ---- getters: copy out the staged record, whole ---- */
#define GETTER(name, T, off) void name(T *p) { memcpy(p, rec + (off), sizeof *p); }
#define XO85(k) (recCmd == 85 ? (3 - (k)) * 3 : 0)
GETTER(GetMainVolume, uint8_t, 0)
GETTER(GetMuteState, uint8_t, 0)
GETTER(GetSubLevel, uint8_t, 0)
GETTER(GetInputSource, uint8_t, 0)
GETTER(GetLinkComplete, uint8_t, 0)
GETTER(Get40HzGain, uint8_t, 0)
GETTER(GetClip, uint8_t, 0)
GETTER(GetMaxInputLevel, uint8_t, 0)
GETTER(GetMaxOutputLevel, uint8_t, 0)
GETTER(GetMcuVersion, uint8_t, 0)
GETTER(GetMcuType, uint8_t, 1)
GETTER(GetAvailableCommPortFlag, uint8_t, 0)
GETTER(GetRequstParameter, uint8_t, 0)
GETTER(GetCurScene, uint16_t, 0)
GETTER(GetSpeakerAssign, SV_SpeakerAssign, 0)
GETTER(GetAInputSetupPercent, SV_AnalogInputChannelPercentage, 0)
GETTER(GetDInputSetupPercent, SV_DigitalInputChannelPercentage, 0)
GETTER(GetCopyParameter, SV_CopyParameter, 0)
GETTER(GetChMuteState, SV_ChMuteState, 0)
GETTER(GetChPhase180, SV_ChPhase180, 0)
GETTER(GetChDelay, SV_ChDelay, 0)
GETTER(GetChDistance, SV_ChDistance, 0)
GETTER(GetIhEqState, SV_InChEqState, 0)
GETTER(GetChEqState, SV_InChEqState, 0)
GETTER(GetHighLowPassMode, SV_HighLowPassMode, 0)
GETTER(GetHighSlope, SV_HighSlope, XO85(0))
GETTER(GetHighFreq, SV_HighFreq, XO85(1))
GETTER(GetLowSlope, SV_LowSlope, XO85(2))
GETTER(GetLowFreq, SV_LowFreq, XO85(3))
GETTER(GetAMPStatus, SV_Struct_AMPStatus, 0)
GETTER(GetPowerOnTime, SV_Struct_PowerOnTime, 0)
GETTER(GetPowerOffTime, SV_Struct_PowerOffTime, 0)
GETTER(GetResetToFactory, SV_Struct_ResetToFactory, 0)
void GetSceneName(uint8_t *name) { memcpy(name, rec, 12); }
void GetInputLevel(uint8_t *inputCh, uint8_t *level) { *inputCh = rec[0]; *level = rec[1]; }
/* Each preset reply, select 6, save 7 and delete 8, has a record of its own that only its own getter reads. */
#define PRESET(name, cmd) void name(uint8_t *type, uint8_t *mode) \
    { static uint8_t r[2]; if (recCmd == (cmd)) memcpy(r, rec, 2); *type = r[0]; *mode = r[1]; }
PRESET(GetManagerPreset, 6) PRESET(GetSavePreset, 7) PRESET(GetDeletePreset, 8)
void GetMcuUpgradecurPackageNum(int32_t *cur, int32_t *total) { memcpy(cur, rec, 4); memcpy(total, rec + 4, 4); }
int32_t GetDataIsReady(uint8_t bType) { (void)bType; return dev.link & 1; }

/* ---- setters: store, then queue the reply ---- */
static void set_byte(uint8_t *field, uint8_t v, uint16_t cmd) { LOCKED(*field = v; put(cmd, &v, 1)); }
void SetMainVolume(uint8_t v) { set_byte(&dev.sc.mainVol, v, 0); }
void SetMuteState(uint8_t v) { set_byte(&dev.sc.mute, v, 1); }
#define LEVEL(n) void SetCH##n##Level(uint8_t v) { set_byte(&dev.sc.level[n - 1], v, 27 + n); } GETTER(GetCH##n##Level, uint8_t, 0)
LEVEL(1) LEVEL(2) LEVEL(3) LEVEL(4) LEVEL(5) LEVEL(6) LEVEL(7) LEVEL(8)

static void set_ch(const SV_Ch3 *in, SV_Ch3 *arr, uint16_t cmd, int number)
{
    LOCKED(EACH(in->ChSelected) { arr[ch] = *in; reply_ch(cmd, arr[ch], ch, number); });
}
void SetHighSlope(SV_HighSlope *p) { set_ch(p, dev.sc.xo[0], 20, 1); }
void SetHighFreq(SV_HighFreq *p) { set_ch(p, dev.sc.xo[1], 21, 1); }
void SetLowSlope(SV_LowSlope *p) { set_ch(p, dev.sc.xo[2], 22, 1); }
void SetLowFreq(SV_LowFreq *p) { set_ch(p, dev.sc.xo[3], 23, 1); }
void SetChMuteState(SV_ChMuteState *p) { set_ch(p, dev.sc.chs[0], 24, 0); }
void SetChPhase180(SV_ChPhase180 *p) { set_ch(p, dev.sc.chs[1], 25, 0); }
void SetChDelay(SV_ChDelay *p) { set_ch(p, dev.sc.chs[2], 26, 0); }

static void set_eq(const SV_InChEqState *e, int first, int bands)
{
    LOCKED(if (e->Band >= 1 && e->Band <= bands) EACH(e->ChSelected) {
        dev.sc.eq[ch][first + e->Band - 1] = *e;
        send_eq(ch, first + e->Band - 1);
    });
}
void SetIhEqState(SV_InChEqState *p) { set_eq(p, 0, 21); }
void SetChEqState(SV_InChEqState *p) { set_eq(p, 21, 10); }

/* EQ reset: the selected channels' bands back to their defaults. */
void SetCurEqParameter(SV_CurEqParameter *p)
{
    LOCKED(put(37, p, sizeof *p);
        EACH(p->ChSelected) {
            for (int b = 0; b < NBAND; b++) eq_default(&dev.sc.eq[ch][b], b);
            dev.sc.eqBypassed[ch] = 0;
            send_eq_ch(ch);
        });
}

/* EQ on/off: a clear ByteEqType bit keeps the channel's bands and flattens the gains, a set bit brings them back. */
void RestoreCurEqParameter(SV_CurEqParameter *p)
{
    LOCKED(put(37, p, sizeof *p);
        EACH(p->ChSelected) {
            int on = (p->ByteEqType >> ch) & 1;
            if (on && dev.sc.eqBypassed[ch]) memcpy(dev.sc.eq[ch], dev.sc.eqOff[ch], sizeof dev.sc.eq[ch]);
            if (!on && !dev.sc.eqBypassed[ch]) {
                memcpy(dev.sc.eqOff[ch], dev.sc.eq[ch], sizeof dev.sc.eq[ch]);
                for (int b = 0; b < NBAND; b++) { dev.sc.eq[ch][b].GainH = 0; dev.sc.eq[ch][b].GainL = 150; }
            }
            dev.sc.eqBypassed[ch] = !on;
            send_eq_ch(ch);
        });
}

/* Output reset: Reserve 0 clears the speaker roles, 1 sets the default layout; crossovers follow the roles. */
void SetCurChFilter(SV_CurChFilter *p)
{
    LOCKED(put(38, p, sizeof *p);
        EACH(p->ChSelected) {
            dev.sc.spk.AreaType[2 * ch] = p->Reserve == 1 ? defLayout[2 * ch] : 0;
            dev.sc.spk.AreaType[2 * ch + 1] = p->Reserve == 1 ? defLayout[2 * ch + 1] : 0;
            set_xo(ch, dev.sc.spk.AreaType[2 * ch + 1]);
        }
        put(13, &dev.sc.spk, sizeof dev.sc.spk);
        EACH(p->ChSelected) for (int k = 0; k < 4; k++) reply_ch(20 + k, dev.sc.xo[k][ch], ch, 1));
}

void SetSpeakerAssign(SV_SpeakerAssign *p) { LOCKED(dev.sc.spk = *p; put(13, p, sizeof *p)); }
void SetCopyParameter(SV_CopyParameter *p) { LOCKED(dev.sc.copy = *p; put(18, p, sizeof *p)); }

/* Mix percentages: a channel mask in, the 0-based channel index back. */
void SetAInputSetupPercent(SV_AnalogInputChannelPercentage *p)
{
    LOCKED(EACH(p->ChSelected) {
        SV_AnalogInputChannelPercentage r = dev.sc.mix[ch] = *p;
        r.ChSelected = (uint8_t)ch;
        put(14, &r, sizeof r);
    });
}

/* Input switch: Reserve is the 1-based input, ChSelected 1 = on. No reply. */
void SetInputSrcPercent(SV_CurChFilter *p) { LOCKED(if (p->Reserve >= 1 && p->Reserve <= 6) dev.sc.inputOn[p->Reserve - 1] = p->ChSelected); }

/* ---- presets, scenes, timers, factory reset ---- */
static void preset(uint16_t cmd, uint8_t type, uint8_t mode)
{
    uint8_t r[2] = {type, mode};
    put(cmd, r, sizeof r);
}
void SetManagerPreset(uint8_t type, uint8_t mode)
{
    LOCKED(if (mode >= 1 && mode <= 10 && dev.used[mode - 1]) { dev.sc = dev.slot[mode - 1]; send_scene(); }
        preset(6, type, mode));
}
void SetSavePreset(uint8_t type, uint8_t mode)
{
    LOCKED(if (mode >= 1 && mode <= 10) { dev.slot[mode - 1] = dev.sc; dev.used[mode - 1] = 1; } preset(7, type, mode));
}
void SetDeletePreset(uint8_t type, uint8_t mode)
{
    LOCKED(if (mode >= 1 && mode <= 10) dev.used[mode - 1] = 0; preset(8, type, mode));
}
void SetCurScene(uint16_t v) { LOCKED(dev.curScene = v; put(69, &v, 2)); }

/* name: [0] 1-based scene number, [1..10] name, zero padded. */
void SetSceneName(uint8_t *name)
{
    LOCKED(if (name[0] >= 1 && name[0] <= 10) {
        memcpy(dev.name[name[0] - 1], name + 1, 10);
        send_name(name[0] - 1);
    });
}
void SetPowerOnTime(SV_Struct_PowerOnTime *p) { LOCKED(dev.on = *p; put(71, p, sizeof *p)); }
void SetPowerOffTime(SV_Struct_PowerOffTime *p) { LOCKED(dev.off = *p; put(72, p, sizeof *p)); }

void SetResetToFactory(SV_Struct_ResetToFactory *p)
{
    LOCKED(defaults(); send_state(); put(73, p, sizeof *p));
}

/* ---- scene file export/import (the current settings; pos is the current preset, which they are) ---- */
static const char magic[4] = {'S', 'V', 'S', 'C'};
void ExportCurSceneToFile(uint8_t *path, uint8_t pos)
{
    (void)pos;
    LOCKED(FILE *f = fopen((const char *)path, "wb");
        if (f) { fwrite(magic, 1, 4, f); fwrite(&dev.sc, sizeof dev.sc, 1, f); fclose(f); }
        put(57, NULL, 0));
}
void ImportToCurScene(uint8_t *path, uint8_t pos)
{
    static scene_t in;
    char m[4];
    (void)pos;
    LOCKED(FILE *f = fopen((const char *)path, "rb");
        if (f) {
            if (fread(m, 1, 4, f) == 4 && !memcmp(m, magic, 4) && fread(&in, sizeof in, 1, f) == 1) { dev.sc = in; send_scene(); }
            fclose(f);
        }
        put(57, NULL, 0));
}

/* ---- firmware upgrade: one 138 per 1 KB package of the file ---- */
void SetMcuUpgradeFileName(uint8_t *name) { LOCKED(snprintf(dev.upgFile, sizeof dev.upgFile, "%s", (const char *)name)); }
void PreMcuUpgrade(uint8_t stage)
{
    (void)stage;
    LOCKED(FILE *f = fopen(dev.upgFile, "rb");
        if (f) {
            fseek(f, 0, SEEK_END);
            int32_t n[2] = {0, (int32_t)((ftell(f) + 1023) / 1024)};
            fclose(f);
            while (n[0] < n[1]) { n[0]++; put(138, n, sizeof n); }
        });
}

/* ---- test-only hooks ---- */
void StubWaitIdle(void) { LOCKED(while (head || busy) pthread_cond_wait(&cv, &mu)); }
void StubReset(void) { LOCKED(while (head || busy) pthread_cond_wait(&cv, &mu); defaults()); }
/* A device-originated report, e.g. clip 84, link 4 (0 = lost), no usable port 240 (flag 1-3). */
void StubInject(uint16_t cmd, const uint8_t *data, int32_t len)
{
    LOCKED(if (cmd == 4) dev.link = data[0]; put(cmd, data, len > 16 ? 16 : (size_t)len));
}
