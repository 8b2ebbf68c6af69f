/* Stand-in for Windows' user32.dll, over Xlib: FindWindow, SendMessage and PostMessage only.
 * FindWindow(NULL, title) finds the X window whose WM_NAME or _NET_WM_NAME is the title.
 * WM_CLOSE goes out as a WM_PROTOCOLS/WM_DELETE_WINDOW ClientMessage; any other message as a
 * ClientMessage of the atom USER32_STUB_MESSAGE carrying msg, wParam and lParam. */
#include <stdint.h>
#include <string.h>
#include <X11/Xlib.h>
#include <X11/Xatom.h>
#include <X11/Xutil.h>

#define WM_CLOSE 0x10

static int failed;

static int on_error(Display *dpy, XErrorEvent *e)
{
    (void)dpy; (void)e;
    failed = 1;
    return 0;
}

static int has_title(Display *dpy, Window w, const char *title)
{
    char *name = NULL;
    int found = 0;
    if (XFetchName(dpy, w, &name) && name) {
        found = strcmp(name, title) == 0;
        XFree(name);
    }
    if (!found) {
        Atom type;
        int format;
        unsigned long count, after;
        unsigned char *data = NULL;
        if (XGetWindowProperty(dpy, w, XInternAtom(dpy, "_NET_WM_NAME", False), 0, 1024, False,
                               XInternAtom(dpy, "UTF8_STRING", False), &type, &format, &count,
                               &after, &data) == Success && data) {
            found = format == 8 && strlen(title) == count && memcmp(data, title, count) == 0;
            XFree(data);
        }
    }
    return found;
}

static Window find(Display *dpy, Window w, const char *title)
{
    Window root, parent, *children = NULL, hit = 0;
    unsigned int n, i;
    if (has_title(dpy, w, title))
        return w;
    if (!XQueryTree(dpy, w, &root, &parent, &children, &n))
        return 0;
    for (i = 0; i < n && !hit; i++)
        hit = find(dpy, children[i], title);
    if (children)
        XFree(children);
    return hit;
}

intptr_t FindWindow(const char *className, const char *windowName)
{
    Display *dpy;
    Window hit = 0;
    int (*old)(Display *, XErrorEvent *);
    (void)className;
    if (!windowName || !(dpy = XOpenDisplay(NULL)))
        return 0;
    old = XSetErrorHandler(on_error);
    hit = find(dpy, DefaultRootWindow(dpy), windowName);
    XSync(dpy, False);
    XSetErrorHandler(old);
    XCloseDisplay(dpy);
    return (intptr_t)hit;
}

static int send(intptr_t hwnd, unsigned int msg, intptr_t wParam, intptr_t lParam)
{
    Display *dpy;
    XEvent ev;
    int (*old)(Display *, XErrorEvent *);
    if (!hwnd || !(dpy = XOpenDisplay(NULL)))
        return 0;
    memset(&ev, 0, sizeof ev);
    ev.xclient.type = ClientMessage;
    ev.xclient.window = (Window)hwnd;
    ev.xclient.format = 32;
    if (msg == WM_CLOSE) {
        ev.xclient.message_type = XInternAtom(dpy, "WM_PROTOCOLS", False);
        ev.xclient.data.l[0] = XInternAtom(dpy, "WM_DELETE_WINDOW", False);
        ev.xclient.data.l[1] = CurrentTime;
    } else {
        ev.xclient.message_type = XInternAtom(dpy, "USER32_STUB_MESSAGE", False);
        ev.xclient.data.l[0] = msg;
        ev.xclient.data.l[1] = wParam;
        ev.xclient.data.l[2] = lParam;
    }
    failed = 0;
    old = XSetErrorHandler(on_error);
    XSendEvent(dpy, (Window)hwnd, False, NoEventMask, &ev);
    XSync(dpy, False);
    XSetErrorHandler(old);
    XCloseDisplay(dpy);
    return !failed;
}

intptr_t SendMessage(intptr_t hwnd, unsigned int msg, intptr_t wParam, intptr_t lParam)
{
    send(hwnd, msg, wParam, lParam);
    return 0;
}

int PostMessage(intptr_t hwnd, unsigned int msg, intptr_t wParam, intptr_t lParam)
{
    return send(hwnd, msg, wParam, lParam);
}
