/*
 * Stand-in for a serial port's modem lines, for runs and tests only (LD_PRELOAD).
 *
 * Mono's SerialPort.Open sets DTR with ioctl, which a pseudo-terminal refuses with ENOTTY.
 * When the real call fails so, this shim answers TIOCMGET (all lines low), TIOCMSET, TIOCMBIS
 * and TIOCMBIC as a serial port would; every other call passes through unchanged.
 *
 * Build: gcc -shared -fPIC -o stubs/ptymodem.so stubs/ptymodem.c -ldl
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, void *);
    va_list args;
    void *arg;
    int result;

    va_start(args, request);
    arg = va_arg(args, void *);
    va_end(args);
    if(!real_ioctl) {
        real_ioctl = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");
    }
    result = real_ioctl(fd, request, arg);
    if(result == -1 && errno == ENOTTY) {
        if(request == TIOCMGET) {
            *(int *)arg = 0;
            return 0;
        }
        if(request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC) {
            return 0;
        }
    }
    return result;
}
