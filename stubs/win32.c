/*
 * Stand-in for the Windows user32.dll and Kernel32.dll calls that AlsaNia makes, for Mono on
 * Linux (mapped in by the dllmap entries of AlsaNia.exe.config). Only the called imports are here:
 *   WindowFromPoint          - the deepest X11 window under a root-window point
 *   GetWindowThreadProcessId - the _NET_WM_PID of that window or of a parent of it
 *   SendMessage              - Mono's ListView takes no Win32 messages: does nothing, returns 0
 *   CallNamedPipe            - \\.\pipe\NAME is the Unix-domain socket /tmp/NAME: connect, write
 *                              the message, read the answer until the peer closes
 *   GetLastError             - the Win32 code of the last CallNamedPipe failure
 * Built by AlsaNia.csproj: gcc -shared -fPIC -o libwin32.so win32.c -lX11
 */
#include <errno.h>
#include <stdio.h>
#include <string.h>
#include <sys/socket.h>
#include <sys/un.h>
#include <unistd.h>
#include <X11/Xlib.h>
#include <X11/Xatom.h>

#define ERROR_FILE_NOT_FOUND 2
#define ERROR_BROKEN_PIPE 109
#define ERROR_PIPE_BUSY 231

typedef struct { int x; int y; } POINT;

static __thread unsigned int last_error;
static Display *display;

static Display *open_display(void)
{
    if (display == NULL)
        display = XOpenDisplay(NULL);
    return display;
}

void *WindowFromPoint(POINT point)
{
    Display *dpy = open_display();
    Window root, window, child;
    int x, y;

    if (dpy == NULL)
        return NULL;
    root = DefaultRootWindow(dpy);
    window = root;
    while (XTranslateCoordinates(dpy, root, window, point.x, point.y, &x, &y, &child) && child != None)
        window = child;
    return window == root ? NULL : (void *)window;
}

static unsigned long window_pid(Display *dpy, Window window)
{
    Atom atom = XInternAtom(dpy, "_NET_WM_PID", True), type;
    int format;
    unsigned long count, after, pid = 0;
    unsigned char *data = NULL;

    if (atom != None
        && XGetWindowProperty(dpy, window, atom, 0, 1, False, XA_CARDINAL, &type, &format,
                              &count, &after, &data) == Success
        && data != NULL && count == 1)
        pid = *(unsigned long *)data;
    if (data != NULL)
        XFree(data);
    return pid;
}

long GetWindowThreadProcessId(void *handle, int *process_id)
{
    Display *dpy = open_display();
    Window window = (Window)handle, root, parent, *children;
    unsigned int count;
    unsigned long pid = 0;

    while (dpy != NULL && window != None && (pid = window_pid(dpy, window)) == 0
           && XQueryTree(dpy, window, &root, &parent, &children, &count)) {
        if (children != NULL)
            XFree(children);
        window = parent == root ? None : parent;
    }
    if (process_id != NULL)
        *process_id = (int)pid;
    return (long)pid;
}

int SendMessage(void *window, int message, void *wparam, void *lparam)
{
    return 0;
}

unsigned int CallNamedPipe(const char *pipe_name, const char *write_buffer, unsigned int write_size,
                           char *read_buffer, unsigned int read_size, unsigned int *bytes_read,
                           int timeout)
{
    struct sockaddr_un address = { .sun_family = AF_UNIX };
    const char *name = strrchr(pipe_name, '\\');
    unsigned int total = 0;
    ssize_t n;
    int fd;

    *bytes_read = 0;
    snprintf(address.sun_path, sizeof address.sun_path, "/tmp/%s", name ? name + 1 : pipe_name);
    fd = socket(AF_UNIX, SOCK_STREAM, 0);
    if (fd < 0 || connect(fd, (struct sockaddr *)&address, sizeof address) != 0) {
        last_error = errno == ECONNREFUSED || errno == ENOENT ? ERROR_FILE_NOT_FOUND : ERROR_PIPE_BUSY;
        if (fd >= 0)
            close(fd);
        return 0;
    }
    if (write(fd, write_buffer, write_size) != (ssize_t)write_size) {
        last_error = ERROR_BROKEN_PIPE;
        close(fd);
        return 0;
    }
    shutdown(fd, SHUT_WR);
    while (total < read_size && (n = read(fd, read_buffer + total, read_size - total)) > 0)
        total += (unsigned int)n;
    close(fd);
    *bytes_read = total;
    return 1;
}

unsigned int GetLastError(void)
{
    return last_error;
}
