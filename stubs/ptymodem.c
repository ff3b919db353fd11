/*
 * Stand-in for a serial port's modem lines, for Mono's System.IO.Ports.SerialPort on a pseudo-terminal.
 * A real serial device answers the modem-line ioctls (TIOCMGET, TIOCMSET, TIOCMBIS, TIOCMBIC); a pty
 * has no such lines and refuses them, so SerialPort.Open and its RtsEnable/DtrEnable/CtsHolding/
 * DsrHolding fail there. Loaded with LD_PRELOAD, this library lets those four calls succeed where the
 * device refuses them: it keeps the lines set on each descriptor and reports them back (no input line
 * is raised: nothing is on the other end). Every other ioctl goes to the C library unchanged.
 * Built beside Client.dll as libptymodem.so (Client.csproj); not used on Windows.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

static int lines[1024];

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list ap;
    void *arg;
    int r;
    va_start(ap, request);
    arg = va_arg(ap, void *);
    va_end(ap);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    r = real_ioctl(fd, request, arg);
    if (r == -1 && fd >= 0 && fd < 1024 && (errno == ENOTTY || errno == EINVAL)) {
        int *bits = (int *)arg;
        switch (request) {
        case TIOCMGET: *bits = lines[fd]; return 0;
        case TIOCMSET: lines[fd] = *bits; return 0;
        case TIOCMBIS: lines[fd] |= *bits; return 0;
        case TIOCMBIC: lines[fd] &= ~*bits; return 0;
        }
    }
    return r;
}
