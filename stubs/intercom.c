/* Stand-in for the native intercom/camera SDK (libintercom), which this machine lacks. It keeps a
   table of cameras, makes a real TCP connection to each and writes recordings to real files; the
   device and the renderer are not rebuilt, so nothing is drawn or streamed. */
#include <arpa/inet.h>
#include <errno.h>
#include <fcntl.h>
#include <poll.h>
#include <stdio.h>
#include <string.h>
#include <sys/socket.h>
#include <unistd.h>

typedef struct { int microphone, speaker; } T_AudioVol;

struct camera {
    int used, sock, video, talk;
    struct sockaddr_in addr;
    FILE *record;
    T_AudioVol vol;
};

#define CAMERAS 64
static struct camera cameras[CAMERAS];
static int inited;

static struct camera *find(int handle)
{
    return handle >= 0 && handle < CAMERAS && cameras[handle].used ? &cameras[handle] : NULL;
}

static struct camera *connected(int handle)
{
    struct camera *c = find(handle);
    return c && c->sock >= 0 ? c : NULL;
}

int Net_Init(void)
{
    inited = 1;
    return 0;
}

int Net_AddCamera(const char *ip)
{
    struct in_addr addr;
    if (!inited || !ip || inet_pton(AF_INET, ip, &addr) != 1)
        return -1;
    for (int h = 0; h < CAMERAS; h++) {
        if (!cameras[h].used) {
            memset(&cameras[h], 0, sizeof cameras[h]);
            cameras[h].used = 1;
            cameras[h].sock = -1;
            cameras[h].addr.sin_family = AF_INET;
            cameras[h].addr.sin_addr = addr;
            return h;
        }
    }
    return -1;
}

int Net_ConnCamera(int handle, unsigned short port, int timeout)
{
    struct camera *c = find(handle);
    if (!c)
        return -1;
    int s = socket(AF_INET, SOCK_STREAM, 0);
    if (s < 0)
        return -1;
    c->addr.sin_port = htons(port);
    fcntl(s, F_SETFL, O_NONBLOCK);
    int err = 0;
    socklen_t len = sizeof err;
    if (connect(s, (struct sockaddr *)&c->addr, sizeof c->addr) != 0) {
        struct pollfd p = { s, POLLOUT, 0 };
        if (errno != EINPROGRESS || poll(&p, 1, timeout * 1000) != 1
            || getsockopt(s, SOL_SOCKET, SO_ERROR, &err, &len) != 0 || err != 0) {
            close(s);
            return -1;
        }
    }
    c->sock = s;
    return 0;
}

int Net_DisConnCamera(int handle)
{
    struct camera *c = find(handle);
    if (!c)
        return -1;
    if (c->sock >= 0)
        close(c->sock);
    c->sock = -1;
    return 0;
}

int Net_StopRecord(int handle)
{
    struct camera *c = find(handle);
    if (!c || !c->record)
        return -1;
    fclose(c->record);
    c->record = NULL;
    return 0;
}

int Net_DelCamera(int handle)
{
    if (Net_DisConnCamera(handle) != 0)
        return -1;
    Net_StopRecord(handle);
    cameras[handle].used = 0;
    return 0;
}

static int mark(int handle, int talk, int on)
{
    struct camera *c = connected(handle);
    if (!c)
        return -1;
    *(talk ? &c->talk : &c->video) = on;
    return 0;
}

int Net_StartVideo(int handle, int stream, void *hWnd) { return mark(handle, 0, 1); }
int Net_StopVideo(int handle) { return mark(handle, 0, 0); }
int Net_StartTalk(int handle) { return mark(handle, 1, 1); }
int Net_StopTalk(int handle) { return mark(handle, 1, 0); }

int Net_StartRecord(int handle, const char *path)
{
    struct camera *c = find(handle);
    if (!c || !c->video)
        return -1;
    FILE *f = fopen(path, "wb");
    if (!f)
        return -1;
    if (c->record)
        fclose(c->record);
    c->record = f;
    return 0;
}

int Net_QueryAudioVol(int handle, T_AudioVol *vol)
{
    struct camera *c = find(handle);
    if (!c)
        return -1;
    *vol = c->vol;
    return 0;
}

int Net_SetAudioVol(int handle, const T_AudioVol *vol)
{
    struct camera *c = find(handle);
    if (!c)
        return -1;
    c->vol = *vol;
    return 0;
}
