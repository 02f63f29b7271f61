/* Stand-in for the modem lines of a real serial port, preloaded (LD_PRELOAD) by stubs/with-device.
 * Mono's SerialPort.Open sets DTR and RTS with the TIOCMGET and TIOCMSET ioctls, which a
 * pseudo-terminal refuses. On a pty this answers just those two requests as a line with no
 * modem signals; everything else goes on to the C library. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <sys/stat.h>
#include <sys/sysmacros.h>

static int is_pty(int fd)
{
	struct stat st;
	/* Unix98 pty slaves have the major numbers 136 to 143. */
	return fstat(fd, &st) == 0 && S_ISCHR(st.st_mode) && major(st.st_rdev) >= 136 && major(st.st_rdev) <= 143;
}

int ioctl(int fd, unsigned long request, ...)
{
	static int (*next)(int, unsigned long, void *);
	va_list ap;
	void *arg;

	va_start(ap, request);
	arg = va_arg(ap, void *);
	va_end(ap);
	if ((request == TIOCMGET || request == TIOCMSET) && is_pty(fd)) {
		if (request == TIOCMGET)
			*(int *)arg = 0;
		return 0;
	}
	if (!next)
		next = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");
	return next(fd, request, arg);
}
