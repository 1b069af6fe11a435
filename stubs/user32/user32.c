/*
 * Stand-in for the Windows user32.dll functions that the project P/Invokes: FindWindow,
 * ShowWindow, BringWindowToTop, GetForegroundWindow, FlashWindowEx and SendMessage. Built with
 * gcc into libuser32.so, which Mono loads for "user32.dll". The answers come from the X display
 * (DISPLAY) on which Mono's Windows Forms draw their windows:
 * - a top-level window is a child of the root window (a display without a reparenting window
 *   manager, as Xvfb is); its title is its WM_NAME. X windows carry no Win32 class names, so the
 *   class name is not compared;
 * - the handle given for a top-level window is its first child, the window that Mono gives the
 *   form as its Handle, so that Control.FromHandle finds the form; a window without children is
 *   given as itself;
 * - ShowWindow hides (SW_HIDE) or shows (any other command) the top-level window of a handle;
 *   BringWindowToTop raises it;
 * - GetForegroundWindow is the top-level window that holds the input focus, given as above;
 * - FlashWindowEx sets the urgency hint of the top-level window (the X way to ask for attention;
 *   a window manager flashes it in its task bar) and clears it for FLASHW_STOP;
 * - SendMessage: the messages sent (EM_SETCUEBANNER, the grey hint text of an edit box) have no X
 *   meaning and Mono's text boxes draw no hint, so none is handled.
 * Without a display, nothing is found and nothing is done.
 */
#include <stdint.h>
#include <string.h>
#include <X11/Xlib.h>
#include <X11/Xutil.h>

#define SW_HIDE 0
#define FLASHW_STOP 0

typedef struct {
    uint32_t cbSize;
    intptr_t hwnd;
    uint32_t dwFlags;
    uint32_t uCount;
    uint32_t dwTimeout;
} FLASHWINFO;

static Display *display(void)
{
    static Display *dpy;
    if (!dpy)
        dpy = XOpenDisplay(NULL);
    return dpy;
}

/* The children of a window, bottom to top; 0 if it has none. */
static unsigned int children(Display *dpy, Window w, Window **kids)
{
    Window root, parent;
    unsigned int n = 0;
    *kids = NULL;
    if (!XQueryTree(dpy, w, &root, &parent, kids, &n))
        return 0;
    return n;
}

/* The top-level window that is the handle or holds it as a child; 0 if none does. */
static Window toplevel(Display *dpy, Window handle)
{
    Window *tops, *kids, found = 0;
    unsigned int ntops = children(dpy, DefaultRootWindow(dpy), &tops), i, j, n;
    for (i = 0; i < ntops && !found; i++) {
        if (tops[i] == handle)
            found = tops[i];
        n = children(dpy, tops[i], &kids);
        for (j = 0; j < n && !found; j++)
            if (kids[j] == handle)
                found = tops[i];
        if (kids)
            XFree(kids);
    }
    if (tops)
        XFree(tops);
    return found;
}

/* The handle given for a top-level window: its first child, or itself when it has none. */
static Window handle_of(Display *dpy, Window top)
{
    Window *kids, found;
    unsigned int n = children(dpy, top, &kids);
    found = n ? kids[0] : top;
    if (kids)
        XFree(kids);
    return found;
}

/* The topmost top-level window whose title is the given one (any title when it is NULL). */
intptr_t FindWindow(const char *className, const char *windowName)
{
    Display *dpy = display();
    Window *tops, found = 0;
    unsigned int ntops, i;
    char *name;
    (void)className;
    if (!dpy)
        return 0;
    ntops = children(dpy, DefaultRootWindow(dpy), &tops);
    for (i = ntops; i-- > 0 && !found;) {
        name = NULL;
        if (XFetchName(dpy, tops[i], &name) && name && (!windowName || strcmp(name, windowName) == 0)) {
            found = handle_of(dpy, tops[i]);
        }
        if (name)
            XFree(name);
    }
    if (tops)
        XFree(tops);
    return (intptr_t)found;
}

/* Nonzero when the window was visible before the call, as in Windows. */
int ShowWindow(intptr_t hWnd, int nCmdShow)
{
    Display *dpy = display();
    Window w = dpy ? toplevel(dpy, (Window)hWnd) : 0;
    XWindowAttributes attr;
    int wasVisible;
    if (!w)
        return 0;
    wasVisible = XGetWindowAttributes(dpy, w, &attr) && attr.map_state != IsUnmapped;
    if (nCmdShow == SW_HIDE)
        XUnmapWindow(dpy, w);
    else
        XMapWindow(dpy, w);
    XFlush(dpy);
    return wasVisible;
}

/* Nonzero when the window was raised. */
int BringWindowToTop(intptr_t hWnd)
{
    Display *dpy = display();
    Window w = dpy ? toplevel(dpy, (Window)hWnd) : 0;
    if (!w)
        return 0;
    XRaiseWindow(dpy, w);
    XFlush(dpy);
    return 1;
}

/* The top-level window that holds the input focus; 0 when none does. */
intptr_t GetForegroundWindow(void)
{
    Display *dpy = display();
    Window focus, root, parent, *kids;
    unsigned int n;
    int revert;
    if (!dpy)
        return 0;
    XGetInputFocus(dpy, &focus, &revert);
    if (focus == None || focus == PointerRoot || focus == DefaultRootWindow(dpy))
        return 0;
    for (;;) {
        if (!XQueryTree(dpy, focus, &root, &parent, &kids, &n))
            return 0;
        if (kids)
            XFree(kids);
        if (parent == root)
            return (intptr_t)handle_of(dpy, focus);
        focus = parent;
    }
}

/* Nonzero when the window asked for attention before the call. */
int FlashWindowEx(FLASHWINFO *fi)
{
    Display *dpy = display();
    Window w = (dpy && fi) ? toplevel(dpy, (Window)fi->hwnd) : 0;
    XWMHints *hints, none;
    int wasUrgent;
    if (!w)
        return 0;
    hints = XGetWMHints(dpy, w);
    if (!hints) {
        memset(&none, 0, sizeof none);
        hints = &none;
    }
    wasUrgent = (hints->flags & XUrgencyHint) != 0;
    if (fi->dwFlags == FLASHW_STOP)
        hints->flags &= ~XUrgencyHint;
    else
        hints->flags |= XUrgencyHint;
    XSetWMHints(dpy, w, hints);
    if (hints != &none)
        XFree(hints);
    XFlush(dpy);
    return wasUrgent;
}

/* 0: the message is not handled (see above). */
intptr_t SendMessage(intptr_t hWnd, uint32_t msg, intptr_t wParam, const void *lParam)
{
    (void)hWnd;
    (void)msg;
    (void)wParam;
    (void)lParam;
    return 0;
}
