/*
 * Stand-in for the modem lines of a real serial port: an LD_PRELOAD library for running the
 * program against stubs/lm_device.py. Mono's SerialPort sets DTR/RTS with TIOCM* ioctls on
 * open, which a pseudo-terminal refuses ("Inappropriate ioctl for device"); these are answered
 * as successful here, everything else goes to the real ioctl.
 * Build: gcc -shared -fPIC -o stubs/ttyshim.so stubs/ttyshim.c -ldl
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, void *);
    va_list ap;
    void *arg;

    va_start(ap, request);
    arg = va_arg(ap, void *);
    va_end(ap);

    switch (request) {
    case TIOCMGET:
        *(int *)arg = 0;
        return 0;
    case TIOCMSET:
    case TIOCMBIS:
    case TIOCMBIC:
        return 0;
    }
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");
    return real_ioctl(fd, request, arg);
}
