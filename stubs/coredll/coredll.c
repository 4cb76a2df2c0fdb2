/*
 * Stand-in for the Windows CE system library coredll.dll (not the real one): the entry points
 * that 002_SerialIO and 007_Dratalin import, built into libcoredll.so by Dratalin.csproj and
 * mapped to "coredll.dll" / "Coredll" by a Mono dllmap (Dratalin.dll.config).
 *  - CryptoAPI: MD5 hashes and RC2 keys derived from them, done by the system's libcrypto.
 *  - Serial: "COMn:" opens the device that the environment variable COREDLL_COMn names,
 *    DCB and COMMTIMEOUTS map to termios and poll().
 *  - SendMessage/PostMessage: handed to the handler that the Microsoft.WindowsCE.Forms
 *    stand-in registers with CoredllSetMessageHandler.
 *  - GetLastError/FormatMessage/LocalFree over a per-thread last error.
 */
#define _GNU_SOURCE
#define OPENSSL_SUPPRESS_DEPRECATED
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <stdio.h>
#include <errno.h>
#include <fcntl.h>
#include <poll.h>
#include <unistd.h>
#include <termios.h>
#include <sys/file.h>
#include <sys/ioctl.h>
#include <openssl/md5.h>
#include <openssl/rc2.h>

typedef int BOOL;
typedef uint32_t DWORD;

#define ERROR_FILE_NOT_FOUND        2
#define ERROR_INVALID_HANDLE        6
#define ERROR_SHARING_VIOLATION     32
#define ERROR_NOT_SUPPORTED         50
#define ERROR_INVALID_PARAMETER     87
#define ERROR_MORE_DATA             234
#define ERROR_MR_MID_NOT_FOUND      317
#define ERROR_INVALID_WINDOW_HANDLE 1400
#define NTE_BAD_UID        0x80090001u
#define NTE_BAD_HASH       0x80090002u
#define NTE_BAD_KEY        0x80090003u
#define NTE_BAD_LEN        0x80090004u
#define NTE_BAD_DATA       0x80090005u
#define NTE_BAD_ALGID      0x80090008u
#define NTE_BAD_HASH_STATE 0x8009000Cu
#define NTE_BAD_PROV_TYPE  0x80090014u
#define NTE_KEYSET_NOT_DEF 0x80090019u

static __thread DWORD last_error;

static BOOL fail(DWORD error)
{
    last_error = error;
    return 0;
}

DWORD GetLastError(void) { return last_error; }

static const struct { DWORD code; const char *text; } messages[] = {
    { ERROR_FILE_NOT_FOUND, "The system cannot find the file specified." },
    { ERROR_INVALID_HANDLE, "The handle is invalid." },
    { ERROR_SHARING_VIOLATION, "The process cannot access the file because it is being used by another process." },
    { ERROR_NOT_SUPPORTED, "The request is not supported." },
    { ERROR_INVALID_PARAMETER, "The parameter is incorrect." },
    { ERROR_MORE_DATA, "More data is available." },
    { ERROR_INVALID_WINDOW_HANDLE, "Invalid window handle." },
    { NTE_BAD_UID, "Bad provider handle." },
    { NTE_BAD_HASH, "Bad hash object." },
    { NTE_BAD_KEY, "Bad key." },
    { NTE_BAD_LEN, "Bad length." },
    { NTE_BAD_DATA, "Bad data." },
    { NTE_BAD_ALGID, "Invalid algorithm specified." },
    { NTE_BAD_HASH_STATE, "Hash not valid for use in specified state." },
    { NTE_BAD_PROV_TYPE, "Invalid provider type specified." },
    { NTE_KEYSET_NOT_DEF, "The requested provider does not exist." },
};

/* Only FORMAT_MESSAGE_ALLOCATE_BUFFER | FROM_SYSTEM is served: *buffer gets a UTF-16 text. */
DWORD FormatMessage(DWORD flags, void *source, DWORD id, DWORD lang, void **buffer, DWORD size, void *args)
{
    for (size_t i = 0; i < sizeof messages / sizeof messages[0]; i++) {
        if (messages[i].code != id)
            continue;
        size_t n = strlen(messages[i].text);
        uint16_t *text = calloc(n + 3, sizeof(uint16_t));
        for (size_t c = 0; c < n; c++)
            text[c] = (unsigned char)messages[i].text[c];
        text[n] = '\r';
        text[n + 1] = '\n';
        *buffer = text;
        return (DWORD)n + 2;
    }
    fail(ERROR_MR_MID_NOT_FOUND);
    return 0;
}

void *LocalFree(void *mem)
{
    free(mem);
    return NULL;
}

/* ---- CryptoAPI: one provider (PROV_RSA_FULL, the base provider), MD5 and RC2 ---- */

#define PROV_RSA_FULL 1
#define CALG_MD5  0x8003u
#define CALG_RC2  0x6602u
#define HP_HASHVAL  2
#define HP_HASHSIZE 4
#define MAGIC_PROV 0x50524f56u
#define MAGIC_HASH 0x48415348u
#define MAGIC_KEY  0x4b455920u

struct prov { DWORD magic; };
struct hash { DWORD magic; MD5_CTX ctx; int finished; unsigned char value[MD5_DIGEST_LENGTH]; };
struct key  { DWORD magic; RC2_KEY rc2; };

BOOL CryptAcquireContext(void **prov, const char *container, const char *provider, DWORD type, DWORD flags)
{
    if (type != PROV_RSA_FULL)
        return fail(NTE_BAD_PROV_TYPE);
    if (provider && strcmp(provider, "Microsoft Base Cryptographic Provider v1.0") != 0)
        return fail(NTE_KEYSET_NOT_DEF);
    struct prov *p = malloc(sizeof *p);
    p->magic = MAGIC_PROV;
    *prov = p;
    return 1;
}

BOOL CryptReleaseContext(struct prov *prov, DWORD flags)
{
    if (!prov || prov->magic != MAGIC_PROV)
        return fail(NTE_BAD_UID);
    prov->magic = 0;
    free(prov);
    return 1;
}

BOOL CryptCreateHash(struct prov *prov, DWORD algid, void *key, DWORD flags, struct hash **out)
{
    if (!prov || prov->magic != MAGIC_PROV)
        return fail(NTE_BAD_UID);
    if (algid != CALG_MD5)
        return fail(NTE_BAD_ALGID);
    struct hash *h = calloc(1, sizeof *h);
    h->magic = MAGIC_HASH;
    MD5_Init(&h->ctx);
    *out = h;
    return 1;
}

static struct hash *finish(struct hash *h)
{
    if (!h->finished) {
        MD5_Final(h->value, &h->ctx);
        h->finished = 1;
    }
    return h;
}

BOOL CryptHashData(struct hash *h, const unsigned char *data, DWORD len, DWORD flags)
{
    if (!h || h->magic != MAGIC_HASH)
        return fail(NTE_BAD_HASH);
    if (h->finished)
        return fail(NTE_BAD_HASH_STATE);
    MD5_Update(&h->ctx, data, len);
    return 1;
}

BOOL CryptGetHashParam(struct hash *h, DWORD param, unsigned char *data, DWORD *len, DWORD flags)
{
    if (!h || h->magic != MAGIC_HASH)
        return fail(NTE_BAD_HASH);
    DWORD need = param == HP_HASHSIZE ? 4 : MD5_DIGEST_LENGTH;
    if (param != HP_HASHSIZE && param != HP_HASHVAL)
        return fail(ERROR_INVALID_PARAMETER);
    if (!data || *len < need) {
        *len = need;
        return fail(ERROR_MORE_DATA);
    }
    if (param == HP_HASHSIZE) {
        DWORD size = MD5_DIGEST_LENGTH;
        memcpy(data, &size, 4);
    } else {
        memcpy(data, finish(h)->value, MD5_DIGEST_LENGTH);
    }
    *len = need;
    return 1;
}

BOOL CryptDestroyHash(struct hash *h)
{
    if (!h || h->magic != MAGIC_HASH)
        return fail(NTE_BAD_HASH);
    h->magic = 0;
    free(h);
    return 1;
}

/* The base provider's 40-bit RC2 key: the first 5 bytes of the hash, 11 zero bytes of salt. */
BOOL CryptDeriveKey(struct prov *prov, DWORD algid, struct hash *h, DWORD flags, struct key **out)
{
    if (!prov || prov->magic != MAGIC_PROV)
        return fail(NTE_BAD_UID);
    if (!h || h->magic != MAGIC_HASH)
        return fail(NTE_BAD_HASH);
    if (algid != CALG_RC2)
        return fail(NTE_BAD_ALGID);
    unsigned char material[16] = { 0 };
    memcpy(material, finish(h)->value, 5);
    struct key *k = calloc(1, sizeof *k);
    k->magic = MAGIC_KEY;
    RC2_set_key(&k->rc2, sizeof material, material, 40);
    *out = k;
    return 1;
}

BOOL CryptDestroyKey(struct key *k)
{
    if (!k || k->magic != MAGIC_KEY)
        return fail(NTE_BAD_KEY);
    k->magic = 0;
    free(k);
    return 1;
}

/* RC2 in CBC mode with a zero IV; the final block carries PKCS#5 padding. */
BOOL CryptEncrypt(struct key *k, void *hash, BOOL final, DWORD flags, unsigned char *data, DWORD *len, DWORD buflen)
{
    if (!k || k->magic != MAGIC_KEY)
        return fail(NTE_BAD_KEY);
    DWORD need = final ? (*len / RC2_BLOCK + 1) * RC2_BLOCK : *len;
    if (!final && need % RC2_BLOCK)
        return fail(NTE_BAD_LEN);
    if (!data) {
        *len = need;
        return 1;
    }
    if (need > buflen) {
        *len = need;
        return fail(ERROR_MORE_DATA);
    }
    memset(data + *len, (int)(need - *len), need - *len);
    unsigned char iv[RC2_BLOCK] = { 0 };
    RC2_cbc_encrypt(data, data, need, &k->rc2, iv, RC2_ENCRYPT);
    *len = need;
    return 1;
}

BOOL CryptDecrypt(struct key *k, void *hash, BOOL final, DWORD flags, unsigned char *data, DWORD *len)
{
    if (!k || k->magic != MAGIC_KEY)
        return fail(NTE_BAD_KEY);
    if (*len == 0 || *len % RC2_BLOCK)
        return fail(NTE_BAD_LEN);
    unsigned char iv[RC2_BLOCK] = { 0 };
    RC2_cbc_encrypt(data, data, *len, &k->rc2, iv, RC2_DECRYPT);
    if (final) {
        unsigned pad = data[*len - 1];
        if (pad < 1 || pad > RC2_BLOCK)
            return fail(NTE_BAD_DATA);
        for (unsigned i = 1; i <= pad; i++)
            if (data[*len - i] != pad)
                return fail(NTE_BAD_DATA);
        *len -= pad;
    }
    return 1;
}

/* ---- Serial ports ---- */

#define INVALID_HANDLE_VALUE (-1)
#define MAXDWORD 0xFFFFFFFFu
#define PURGE_TXCLEAR 0x0004
#define PURGE_RXCLEAR 0x0008
#define FPARITY      0x0002
#define FOUTXCTSFLOW 0x0004
#define FOUTX        0x0100
#define FINX         0x0200
enum { SETRTS = 3, CLRRTS = 4, SETDTR = 5, CLRDTR = 6 };

typedef struct {
    DWORD DCBlength, BaudRate, Flags;
    uint16_t wReserved, XonLim, XoffLim;
    uint8_t ByteSize, Parity, StopBits;
    char XonChar, XoffChar, ErrorChar, EofChar, EvtChar;
    uint16_t wReserved1;
} DCB;

typedef struct {
    DWORD ReadIntervalTimeout, ReadTotalTimeoutMultiplier, ReadTotalTimeoutConstant;
    DWORD WriteTotalTimeoutMultiplier, WriteTotalTimeoutConstant;
} COMMTIMEOUTS;

#define MAX_PORTS 64
static COMMTIMEOUTS timeouts[MAX_PORTS];

static int port_ok(int fd)
{
    if (fd < 0 || fd >= MAX_PORTS || fcntl(fd, F_GETFD) < 0)
        return fail(ERROR_INVALID_HANDLE);
    return 1;
}

int CreateFile(const char *name, DWORD access, DWORD share, int security, DWORD disposition, DWORD attributes, int temp)
{
    int n;
    char var[32], end;
    if (sscanf(name, "COM%d%c", &n, &end) != 2 || end != ':')
        return fail(ERROR_FILE_NOT_FOUND) - 1;
    snprintf(var, sizeof var, "COREDLL_COM%d", n);
    const char *device = getenv(var);
    int fd = device ? open(device, O_RDWR | O_NOCTTY | O_CLOEXEC) : -1;
    if (fd < 0)
        return fail(ERROR_FILE_NOT_FOUND) - 1;
    if (fd >= MAX_PORTS || (share == 0 && flock(fd, LOCK_EX | LOCK_NB) < 0)) {
        close(fd);
        return fail(ERROR_SHARING_VIOLATION) - 1;
    }
    memset(&timeouts[fd], 0, sizeof timeouts[fd]);
    return fd;
}

BOOL CloseHandle(int fd)
{
    return port_ok(fd) && close(fd) == 0;
}

static const struct { DWORD rate; speed_t speed; } rates[] = {
    { 110, B110 }, { 300, B300 }, { 600, B600 }, { 1200, B1200 }, { 2400, B2400 },
    { 4800, B4800 }, { 9600, B9600 }, { 19200, B19200 }, { 38400, B38400 },
    { 57600, B57600 }, { 115200, B115200 }, { 230400, B230400 }, { 460800, B460800 },
    { 921600, B921600 },
};

BOOL GetCommState(int fd, DCB *dcb)
{
    struct termios t;
    if (!port_ok(fd))
        return 0;
    if (tcgetattr(fd, &t) < 0)
        return fail(ERROR_NOT_SUPPORTED);
    memset(dcb, 0, sizeof *dcb);
    dcb->DCBlength = sizeof *dcb;
    for (size_t i = 0; i < sizeof rates / sizeof rates[0]; i++)
        if (rates[i].speed == cfgetospeed(&t))
            dcb->BaudRate = rates[i].rate;
    dcb->Flags = 1 | ((t.c_cflag & PARENB) ? FPARITY : 0) | ((t.c_cflag & CRTSCTS) ? FOUTXCTSFLOW : 0)
               | ((t.c_iflag & IXON) ? FOUTX : 0) | ((t.c_iflag & IXOFF) ? FINX : 0);
    tcflag_t size = t.c_cflag & CSIZE;
    dcb->ByteSize = size == CS5 ? 5 : size == CS6 ? 6 : size == CS7 ? 7 : 8;
    dcb->Parity = !(t.c_cflag & PARENB) ? 0 : (t.c_cflag & CMSPAR) ? ((t.c_cflag & PARODD) ? 3 : 4)
                : (t.c_cflag & PARODD) ? 1 : 2;
    dcb->StopBits = (t.c_cflag & CSTOPB) ? 2 : 0;
    dcb->XonChar = (char)t.c_cc[VSTART];
    dcb->XoffChar = (char)t.c_cc[VSTOP];
    return 1;
}

BOOL SetCommState(int fd, DCB *dcb)
{
    struct termios t;
    speed_t speed = 0;
    static const tcflag_t sizes[] = { CS5, CS6, CS7, CS8 };
    if (!port_ok(fd))
        return 0;
    for (size_t i = 0; i < sizeof rates / sizeof rates[0]; i++)
        if (rates[i].rate == dcb->BaudRate)
            speed = rates[i].speed;
    if (!speed || dcb->ByteSize < 5 || dcb->ByteSize > 8 || dcb->Parity > 4 || dcb->StopBits > 2)
        return fail(ERROR_INVALID_PARAMETER);
    if (tcgetattr(fd, &t) < 0)
        return fail(ERROR_NOT_SUPPORTED);
    cfmakeraw(&t);
    cfsetispeed(&t, speed);
    cfsetospeed(&t, speed);
    t.c_cflag &= ~(CSIZE | PARENB | PARODD | CMSPAR | CSTOPB | CRTSCTS);
    t.c_cflag |= CLOCAL | CREAD | sizes[dcb->ByteSize - 5];
    if (dcb->Parity)
        t.c_cflag |= PARENB | (dcb->Parity == 1 || dcb->Parity == 3 ? PARODD : 0) | (dcb->Parity >= 3 ? CMSPAR : 0);
    if ((dcb->Flags & FPARITY) && dcb->Parity)
        t.c_iflag |= INPCK;
    if (dcb->StopBits)
        t.c_cflag |= CSTOPB;
    if (dcb->Flags & FOUTXCTSFLOW)
        t.c_cflag |= CRTSCTS;
    t.c_iflag |= ((dcb->Flags & FOUTX) ? IXON : 0) | ((dcb->Flags & FINX) ? IXOFF : 0);
    t.c_cc[VSTART] = (cc_t)dcb->XonChar;
    t.c_cc[VSTOP] = (cc_t)dcb->XoffChar;
    t.c_cc[VMIN] = 0;
    t.c_cc[VTIME] = 0;
    return tcsetattr(fd, TCSANOW, &t) == 0 ? 1 : fail(ERROR_INVALID_PARAMETER);
}

BOOL SetCommTimeouts(int fd, COMMTIMEOUTS *t)
{
    if (!port_ok(fd))
        return 0;
    timeouts[fd] = *t;
    return 1;
}

/* The driver's queues belong to the kernel here: any size is taken. */
BOOL SetupComm(int fd, DWORD in_queue, DWORD out_queue)
{
    return port_ok(fd);
}

BOOL PurgeComm(int fd, DWORD flags)
{
    if (!port_ok(fd))
        return 0;
    int queue = (flags & PURGE_TXCLEAR) && (flags & PURGE_RXCLEAR) ? TCIOFLUSH
              : (flags & PURGE_TXCLEAR) ? TCOFLUSH : TCIFLUSH;
    if (flags & (PURGE_TXCLEAR | PURGE_RXCLEAR))
        tcflush(fd, queue);
    return 1;
}

/* RTS and DTR are the tty's modem lines; a pty has none, and infrared is not served. */
BOOL EscapeCommFunction(int fd, int func)
{
    int line = (func == SETRTS || func == CLRRTS) ? TIOCM_RTS : TIOCM_DTR;
    if (!port_ok(fd))
        return 0;
    if (func < SETRTS || func > CLRDTR)
        return fail(ERROR_NOT_SUPPORTED);
    if (ioctl(fd, (func == SETRTS || func == SETDTR) ? TIOCMBIS : TIOCMBIC, &line) < 0)
        return fail(ERROR_NOT_SUPPORTED);
    return 1;
}

/* Waits as COMMTIMEOUTS say: MAXDWORD/0/0 returns at once with what is queued, a zero total
   blocks until the first byte, otherwise the total time-out bounds the wait. */
BOOL ReadFile(int fd, unsigned char *buffer, int count, int *read_count, void *overlapped)
{
    if (!port_ok(fd))
        return 0;
    COMMTIMEOUTS *t = &timeouts[fd];
    int wait = t->ReadIntervalTimeout == MAXDWORD && !t->ReadTotalTimeoutMultiplier && !t->ReadTotalTimeoutConstant
             ? 0 : (int)(t->ReadTotalTimeoutMultiplier * (DWORD)count + t->ReadTotalTimeoutConstant);
    if (wait == 0 && !(t->ReadIntervalTimeout == MAXDWORD))
        wait = -1;
    struct pollfd p = { fd, POLLIN, 0 };
    *read_count = 0;
    int ready = poll(&p, 1, wait);
    if (ready < 0)
        return fail(ERROR_INVALID_HANDLE);
    if (ready == 0 || !(p.revents & POLLIN))
        return 1;
    ssize_t n = read(fd, buffer, (size_t)count);
    if (n < 0)
        return fail(ERROR_INVALID_HANDLE);
    *read_count = (int)n;
    return 1;
}

BOOL WriteFile(int fd, const unsigned char *buffer, int count, int *written, void *overlapped)
{
    if (!port_ok(fd))
        return 0;
    ssize_t n = write(fd, buffer, (size_t)count);
    if (n < 0)
        return fail(ERROR_INVALID_HANDLE);
    *written = (int)n;
    return 1;
}

/* ---- Window messages ---- */

/* Set by the MessageWindow stand-in: runs the window's WndProc, on its own thread when post is 0
   and returning after it, or queued there when post is 1. Returns 0 for an unknown window. */
typedef int (*message_handler)(void *hwnd, int msg, intptr_t wparam, intptr_t lparam, int post, intptr_t *result);
static message_handler handler;

void CoredllSetMessageHandler(message_handler h) { handler = h; }

static intptr_t deliver(void *hwnd, int msg, int wparam, intptr_t lparam, int post)
{
    intptr_t result = 0;
    if (!handler || !handler(hwnd, msg, wparam, lparam, post, &result))
        return fail(ERROR_INVALID_WINDOW_HANDLE);
    return post ? 1 : result;
}

intptr_t SendMessage(void *hwnd, int msg, int wparam, intptr_t lparam)
{
    return deliver(hwnd, msg, wparam, lparam, 0);
}

BOOL PostMessage(void *hwnd, int msg, int wparam, intptr_t lparam)
{
    return (BOOL)deliver(hwnd, msg, wparam, lparam, 1);
}
