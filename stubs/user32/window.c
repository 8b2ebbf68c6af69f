/* Stand-in for the manager's and the exec's windows: a top-level X window titled argv[1] that
 * prints each message sent to it through the user32 stand-in, and exits 0 on WM_DELETE_WINDOW. */
#include <stdio.h>
#include <string.h>
#include <X11/Xlib.h>
#include <X11/Xatom.h>

int main(int argc, char **argv)
{
    Display *dpy;
    Window w;
    Atom protocols, deleteWindow, message;
    XEvent ev;
    if (argc < 2 || !(dpy = XOpenDisplay(NULL))) {
        fprintf(stderr, "usage: %s TITLE (with DISPLAY set)\n", argv[0]);
        return 2;
    }
    protocols = XInternAtom(dpy, "WM_PROTOCOLS", False);
    deleteWindow = XInternAtom(dpy, "WM_DELETE_WINDOW", False);
    message = XInternAtom(dpy, "USER32_STUB_MESSAGE", False);
    w = XCreateSimpleWindow(dpy, DefaultRootWindow(dpy), 0, 0, 200, 50, 0, 0, 0);
    XStoreName(dpy, w, argv[1]);
    XChangeProperty(dpy, w, XInternAtom(dpy, "_NET_WM_NAME", False), XInternAtom(dpy, "UTF8_STRING", False),
                    8, PropModeReplace, (unsigned char *)argv[1], strlen(argv[1]));
    XSetWMProtocols(dpy, w, &deleteWindow, 1);
    XMapWindow(dpy, w);
    XFlush(dpy);
    for (;;) {
        XNextEvent(dpy, &ev);
        if (ev.type != ClientMessage)
            continue;
        if (ev.xclient.message_type == protocols && (Atom)ev.xclient.data.l[0] == deleteWindow) {
            printf("WM_CLOSE\n");
            fflush(stdout);
            XCloseDisplay(dpy);
            return 0;
        }
        if (ev.xclient.message_type == message) {
            printf("message %ld wParam %ld lParam %ld\n", ev.xclient.data.l[0], ev.xclient.data.l[1], ev.xclient.data.l[2]);
            fflush(stdout);
        }
    }
}
