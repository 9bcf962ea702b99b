/* Stand-in for the modem lines of a USB serial device, preloaded with LD_PRELOAD by
 * stubs/with-device: Mono's SerialPort.Open sets DTR and RTS through TIOCM* ioctls, which a
 * pseudo-terminal does not answer. Every ioctl passes through; only a failed TIOCMGET, TIOCMSET,
 * TIOCMBIS or TIOCMBIC is answered here, TIOCMGET with the lines a plugged-in device shows. */
#define _GNU_SOURCE
#include <dlfcn.h>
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
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");
    result = real_ioctl(fd, request, arg);
    if (result == -1 && (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC))
    {
        if (request == TIOCMGET)
            *(int *)arg = TIOCM_DTR | TIOCM_RTS | TIOCM_CTS | TIOCM_DSR | TIOCM_CAR;
        result = 0;
    }
    return result;
}
