/*
 * Stand-in for the Windows user32.dll functions that the project P/Invokes: FindWindow and
 * ShowWindow. Built with gcc into libuser32.so, which Mono loads for "user32.dll". The answers come
 * from the X display (DISPLAY) on which Mono's Windows Forms draw their windows:
 * - a top-level window is a child of the root window (a display without a reparenting window
 *   manager, as Xvfb is); its title is its WM_NAME. X windows carry no Win32 class names, so the
 *   class name is not compared;
 * - the handle given for a top-level window is its first child, the window that Mono gives the
 *   form as its Handle, so that Control.FromHandle finds the form; a window without children is
 *   given as itself;
 * - ShowWindow hides (SW_HIDE) or shows (any other command) the top-level window of a handle.
 * Without a display, FindWindow finds nothing and ShowWindow does nothing.
 */
#include <stdint.h>
#include <string.h>
#include <X11/Xlib.h>
#include <X11/Xutil.h>

#define SW_HIDE 0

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

/* The topmost top-level window whose title is the given one (any title when it is NULL). */
intptr_t FindWindow(const char *className, const char *windowName)
{
    Display *dpy = display();
    Window *tops, *kids, found = 0;
    unsigned int ntops, i, n;
    char *name;
    (void)className;
    if (!dpy)
        return 0;
    ntops = children(dpy, DefaultRootWindow(dpy), &tops);
    for (i = ntops; i-- > 0 && !found;) {
        name = NULL;
        if (XFetchName(dpy, tops[i], &name) && name && (!windowName || strcmp(name, windowName) == 0)) {
            n = children(dpy, tops[i], &kids);
            found = n ? kids[0] : tops[i];
            if (kids)
                XFree(kids);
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
