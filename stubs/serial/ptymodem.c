/*
 * Stand-in for the modem lines of an RS232 cable, for trying and testing the serial link on a
 * pseudo-terminal pair (see cable.sh). A pty has no DTR/RTS/CTS lines, so the modem-line ioctls
 * fail with ENOTTY and Mono's SerialPort.Open gives up. Loaded with LD_PRELOAD, this library keeps
 * the lines in a variable instead: TIOCMSET/TIOCMBIS/TIOCMBIC change it and TIOCMGET reads it.
 * Every other ioctl, and the modem ioctls on a real serial device, go to the C library.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

static int lines;

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, void *);
    va_list ap;
    void *arg;
    int result;

    va_start(ap, request);
    arg = va_arg(ap, void *);
    va_end(ap);

    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");

    result = real_ioctl(fd, request, arg);
    if (result != -1 || errno != ENOTTY)
        return result;

    switch (request) {
    case TIOCMGET: *(int *)arg = lines; return 0;
    case TIOCMSET: lines = *(int *)arg; return 0;
    case TIOCMBIS: lines |= *(int *)arg; return 0;
    case TIOCMBIC: lines &= ~*(int *)arg; return 0;
    }
    return result;
}
