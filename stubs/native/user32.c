/*
 * Stand-in for the Windows library user32.dll, built as libuser32.so, which Mono finds beside
 * the programs when the code calls DllImport("user32.dll"). It holds the user32 entry points
 * that the suite declares, and those that calrivex.MouseControl's EmulationCtrl calls, and does
 * their work on the X display ($DISPLAY):
 *  - SetCursorPos, mouse_event and keybd_event move and press the real X pointer and keyboard
 *    through the XTest extension. GetMessageExtraInfo returns the dwExtraInfo of the last event
 *    that this process injected through mouse_event/keybd_event while the pointer stays where that
 *    event left it, and 0 before any, or once something else (a real mouse) has moved the pointer.
 *  - A Mono WinForms window handle is an X window id (a form's Handle is the only child of its
 *    top-level X window). Window properties (SetProp/GetProp/RemoveProp) are kept as X properties
 *    of that window, so every process sees them; EnumWindows and FindWindow walk the top-level
 *    windows of the X server and hand out the form handles.
 *  - PostMessage and SendMessage deliver the message to the window's own process as the X
 *    ClientMessage that Mono's X11 driver uses for its posted messages; that process dispatches
 *    it to the window's WndProc. Only the low 32 bits of wParam and lParam travel, and SendMessage
 *    does not wait for the answer: it returns 0.
 *  - PeekMessage answers that no message waits (this library sees no thread's queue), and
 *    AttachThreadInput has nothing to join on X.
 * Strings are UTF-8 (the A and undecorated names) or UTF-16 (the W names).
 */
#include <X11/Xlib.h>
#include <X11/Xatom.h>
#include <X11/Xutil.h>
#include <X11/keysym.h>
#include <X11/extensions/XTest.h>
#include <X11/extensions/XRes.h>
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

typedef int BOOL;
typedef uintptr_t HWND;
typedef intptr_t WPARAM, LPARAM, LRESULT;
typedef uint32_t UINT, DWORD;
typedef struct { int32_t x, y; } POINT;
typedef BOOL (*WNDENUMPROC)(HWND, LPARAM);

#define MOUSEEVENTF_MOVE 0x0001
#define MOUSEEVENTF_LEFTDOWN 0x0002
#define MOUSEEVENTF_LEFTUP 0x0004
#define MOUSEEVENTF_RIGHTDOWN 0x0008
#define MOUSEEVENTF_RIGHTUP 0x0010
#define MOUSEEVENTF_MIDDLEDOWN 0x0020
#define MOUSEEVENTF_MIDDLEUP 0x0040
#define MOUSEEVENTF_XDOWN 0x0080
#define MOUSEEVENTF_XUP 0x0100
#define MOUSEEVENTF_WHEEL 0x0800
#define MOUSEEVENTF_HWHEEL 0x1000
#define MOUSEEVENTF_ABSOLUTE 0x8000
#define KEYEVENTF_KEYUP 0x0002
#define SWP_NOSIZE 0x0001
#define SWP_NOMOVE 0x0002
#define SWP_NOZORDER 0x0004
#define SWP_SHOWWINDOW 0x0040
#define SWP_HIDEWINDOW 0x0080

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static Display *dpy;
static int has_xtest;
static LPARAM last_extra;
static int extra_x = -1, extra_y = -1;
static HWND last_foreground;
static int x_error;
static XErrorHandler other_handler;

/* Errors on this library's own connection are counted; those of Mono's connection go on. */
static int on_error(Display *d, XErrorEvent *e)
{
    if (d == dpy) { x_error = e->error_code; return 0; }
    return other_handler ? other_handler(d, e) : 0;
}

/* Takes the lock and opens the display once; NULL (lock released) when there is no display. */
static Display *enter(void)
{
    int ev, er, maj, min;
    pthread_mutex_lock(&lock);
    if (!dpy && (dpy = XOpenDisplay(NULL)) != NULL)
        has_xtest = XTestQueryExtension(dpy, &ev, &er, &maj, &min);
    if (!dpy) pthread_mutex_unlock(&lock);
    return dpy;
}

static void leave(void) { XFlush(dpy); pthread_mutex_unlock(&lock); }

static void trap(void) { x_error = 0; XSync(dpy, False); other_handler = XSetErrorHandler(on_error); }

/* Ends a trap; nonzero when a request since trap() failed (e.g. the window is gone). */
static int untrap(void) { XSync(dpy, False); XSetErrorHandler(other_handler); return x_error; }

/* The child of the root window that holds w; 0 when w is no window. */
static Window toplevel(Window w)
{
    Window root, parent, *kids;
    unsigned n;
    while (w && XQueryTree(dpy, w, &root, &parent, &kids, &n)) {
        if (kids) XFree(kids);
        if (parent == root || !parent) return w;
        w = parent;
    }
    return 0;
}

static int has_prop(Window w, Atom a)
{
    Atom type = None; int fmt; unsigned long n, left; unsigned char *p = NULL;
    if (XGetWindowProperty(dpy, w, a, 0, 0, False, AnyPropertyType, &type, &fmt, &n, &left, &p) == Success && p)
        XFree(p);
    return type != None;
}

/* The handle that a program holds for the top-level window top: the client window below a
 * window manager's frame, then Mono's form client window (its only child). */
static Window form_of(Window top)
{
    Window root, parent, *kids = NULL, w = top;
    unsigned n = 0, i;
    Atom wm_state = XInternAtom(dpy, "WM_STATE", False);
    if (!has_prop(top, wm_state) && XQueryTree(dpy, top, &root, &parent, &kids, &n)) {
        for (i = 0; i < n; i++) if (has_prop(kids[i], wm_state)) { w = kids[i]; break; }
        if (kids) XFree(kids);
        kids = NULL;
    }
    if (XQueryTree(dpy, w, &root, &parent, &kids, &n) && n == 1) w = kids[0];
    if (kids) XFree(kids);
    return w;
}

/* The form handles of all top-level windows, topmost first; free() the result. */
static Window *forms(unsigned *count)
{
    Window root, parent, *kids = NULL, *out;
    unsigned n = 0, i;
    *count = 0;
    trap();
    XQueryTree(dpy, DefaultRootWindow(dpy), &root, &parent, &kids, &n);
    out = malloc((n + 1) * sizeof(Window));
    for (i = 0; out && i < n; i++) out[(*count)++] = form_of(kids[n - 1 - i]);
    if (kids) XFree(kids);
    untrap();
    return out;
}

/* The window's title, as UTF-8; free() the result. */
static char *title_of(Window w)
{
    Atom type; int fmt; unsigned long n, left; unsigned char *p = NULL; char *name = NULL;
    if (XGetWindowProperty(dpy, w, XInternAtom(dpy, "_NET_WM_NAME", False), 0, 1024, False,
                           XInternAtom(dpy, "UTF8_STRING", False), &type, &fmt, &n, &left, &p) == Success && p) {
        name = strdup((char *)p);
        XFree(p);
        return name;
    }
    if (XFetchName(dpy, w, (char **)&p) && p) { name = strdup((char *)p); XFree(p); }
    return name;
}

/* UTF-16 (the W entry points) to UTF-8; free() the result. */
static char *utf8_of(const uint16_t *s)
{
    size_t n = 0, i;
    char *out, *o;
    if (!s) return NULL;
    while (s[n]) n++;
    o = out = malloc(n * 3 + 1);
    for (i = 0; out && i < n; i++) {
        uint16_t c = s[i];
        if (c < 0x80) *o++ = (char)c;
        else if (c < 0x800) { *o++ = 0xC0 | (c >> 6); *o++ = 0x80 | (c & 0x3F); }
        else { *o++ = 0xE0 | (c >> 12); *o++ = 0x80 | ((c >> 6) & 0x3F); *o++ = 0x80 | (c & 0x3F); }
    }
    if (out) *o = 0;
    return out;
}

static Atom prop_atom(const char *name)
{
    char buf[512];
    snprintf(buf, sizeof buf, "_USER32_PROP_%s", name ? name : "");
    return XInternAtom(dpy, buf, False);
}

/* ---- pointer and keyboard ---- */

static int pointer(int *x, int *y)
{
    Window root, child; int wx, wy; unsigned mask;
    return XQueryPointer(dpy, DefaultRootWindow(dpy), &root, &child, x, y, &wx, &wy, &mask);
}

BOOL SetCursorPos(int x, int y)
{
    if (!enter()) return 0;
    if (has_xtest) XTestFakeMotionEvent(dpy, -1, x, y, CurrentTime);
    else XWarpPointer(dpy, None, DefaultRootWindow(dpy), 0, 0, 0, 0, x, y);
    XSync(dpy, False);
    leave();
    return 1;
}

BOOL GetCursorPos(POINT *pt)
{
    int x, y; BOOL ok;
    if (!pt || !enter()) return 0;
    ok = pointer(&x, &y);
    if (ok) { pt->x = x; pt->y = y; }
    leave();
    return ok;
}

/* Notes an injected event's dwExtraInfo and where it left the pointer; ends enter(). */
static void injected(uintptr_t extra)
{
    XSync(dpy, False);
    last_extra = (LPARAM)extra;
    if (!pointer(&extra_x, &extra_y)) extra_x = extra_y = -1;
    leave();
}

static void button(unsigned b, int down) { if (has_xtest) XTestFakeButtonEvent(dpy, b, down, CurrentTime); }

static void click(unsigned b, int times) { while (times-- > 0) { button(b, 1); button(b, 0); } }

void mouse_event(DWORD flags, DWORD dx, DWORD dy, DWORD data, uintptr_t extra)
{
    if (!enter()) return;
    if (flags & MOUSEEVENTF_MOVE) {
        if (flags & MOUSEEVENTF_ABSOLUTE) {
            int w = DisplayWidth(dpy, DefaultScreen(dpy)), h = DisplayHeight(dpy, DefaultScreen(dpy));
            int x = (int)((int64_t)(dx > 0xFFFF ? 0xFFFF : dx) * w / 65536);
            int y = (int)((int64_t)(dy > 0xFFFF ? 0xFFFF : dy) * h / 65536);
            if (has_xtest) XTestFakeMotionEvent(dpy, -1, x, y, CurrentTime);
            else XWarpPointer(dpy, None, DefaultRootWindow(dpy), 0, 0, 0, 0, x, y);
        } else if (has_xtest) XTestFakeRelativeMotionEvent(dpy, (int32_t)dx, (int32_t)dy, CurrentTime);
        else XWarpPointer(dpy, None, None, 0, 0, 0, 0, (int32_t)dx, (int32_t)dy);
    }
    if (flags & MOUSEEVENTF_LEFTDOWN) button(1, 1);
    if (flags & MOUSEEVENTF_LEFTUP) button(1, 0);
    if (flags & MOUSEEVENTF_RIGHTDOWN) button(3, 1);
    if (flags & MOUSEEVENTF_RIGHTUP) button(3, 0);
    if (flags & MOUSEEVENTF_MIDDLEDOWN) button(2, 1);
    if (flags & MOUSEEVENTF_MIDDLEUP) button(2, 0);
    if (flags & MOUSEEVENTF_XDOWN) button(data == 2 ? 9 : 8, 1);
    if (flags & MOUSEEVENTF_XUP) button(data == 2 ? 9 : 8, 0);
    /* One wheel notch (120) is one press of X's wheel button. */
    if (flags & MOUSEEVENTF_WHEEL) click((int32_t)data > 0 ? 4 : 5, abs((int32_t)data) / 120);
    if (flags & MOUSEEVENTF_HWHEEL) click((int32_t)data > 0 ? 7 : 6, abs((int32_t)data) / 120);
    injected(extra);
}

/* Windows virtual-key codes to X keysyms; letters and digits are mapped in keysym_of. */
static const struct { unsigned char vk; KeySym sym; } keys[] = {
    {0x08, XK_BackSpace}, {0x09, XK_Tab}, {0x0C, XK_Clear}, {0x0D, XK_Return}, {0x10, XK_Shift_L},
    {0x11, XK_Control_L}, {0x12, XK_Alt_L}, {0x13, XK_Pause}, {0x14, XK_Caps_Lock}, {0x1B, XK_Escape},
    {0x20, XK_space}, {0x21, XK_Prior}, {0x22, XK_Next}, {0x23, XK_End}, {0x24, XK_Home},
    {0x25, XK_Left}, {0x26, XK_Up}, {0x27, XK_Right}, {0x28, XK_Down}, {0x2C, XK_Print},
    {0x2D, XK_Insert}, {0x2E, XK_Delete}, {0x2F, XK_Help}, {0x5B, XK_Super_L}, {0x5C, XK_Super_R},
    {0x5D, XK_Menu}, {0x6A, XK_KP_Multiply}, {0x6B, XK_KP_Add}, {0x6C, XK_KP_Separator},
    {0x6D, XK_KP_Subtract}, {0x6E, XK_KP_Decimal}, {0x6F, XK_KP_Divide}, {0x90, XK_Num_Lock},
    {0x91, XK_Scroll_Lock}, {0xA0, XK_Shift_L}, {0xA1, XK_Shift_R}, {0xA2, XK_Control_L},
    {0xA3, XK_Control_R}, {0xA4, XK_Alt_L}, {0xA5, XK_Alt_R}, {0xBA, XK_semicolon}, {0xBB, XK_equal},
    {0xBC, XK_comma}, {0xBD, XK_minus}, {0xBE, XK_period}, {0xBF, XK_slash}, {0xC0, XK_grave},
    {0xDB, XK_bracketleft}, {0xDC, XK_backslash}, {0xDD, XK_bracketright}, {0xDE, XK_apostrophe},
};

static KeySym keysym_of(unsigned char vk)
{
    size_t i;
    if (vk >= '0' && vk <= '9') return XK_0 + (vk - '0');
    if (vk >= 'A' && vk <= 'Z') return XK_a + (vk - 'A');
    if (vk >= 0x60 && vk <= 0x69) return XK_KP_0 + (vk - 0x60);
    if (vk >= 0x70 && vk <= 0x87) return XK_F1 + (vk - 0x70);
    for (i = 0; i < sizeof keys / sizeof keys[0]; i++) if (keys[i].vk == vk) return keys[i].sym;
    return NoSymbol;
}

void keybd_event(unsigned char vk, unsigned char scan, DWORD flags, uintptr_t extra)
{
    KeyCode code;
    if (!enter()) return;
    code = keysym_of(vk) == NoSymbol ? 0 : XKeysymToKeycode(dpy, keysym_of(vk));
    if (code && has_xtest) XTestFakeKeyEvent(dpy, code, !(flags & KEYEVENTF_KEYUP), CurrentTime);
    injected(extra);
}

LPARAM GetMessageExtraInfo(void)
{
    int x, y;
    LPARAM v;
    if (!enter()) return 0;
    v = pointer(&x, &y) && x == extra_x && y == extra_y ? last_extra : 0;
    leave();
    return v;
}

/* ---- messages ---- */

BOOL PeekMessage(void *msg, HWND hwnd, UINT min, UINT max, UINT remove) { return 0; }
BOOL PeekMessageA(void *msg, HWND hwnd, UINT min, UINT max, UINT remove) { return 0; }
BOOL PeekMessageW(void *msg, HWND hwnd, UINT min, UINT max, UINT remove) { return 0; }

BOOL PostMessage(HWND hwnd, UINT msg, WPARAM wparam, LPARAM lparam)
{
    XEvent ev;
    int err;
    if (!hwnd || !enter()) return 0;
    memset(&ev, 0, sizeof ev);
    ev.xclient.type = ClientMessage;
    ev.xclient.window = hwnd;
    ev.xclient.message_type = XInternAtom(dpy, "_SWF_PostMessageAtom", False);
    ev.xclient.format = 32;
    ev.xclient.data.l[0] = (long)hwnd;
    ev.xclient.data.l[1] = (long)msg;
    ev.xclient.data.l[2] = (long)wparam;
    ev.xclient.data.l[3] = (long)lparam;
    trap();
    XSendEvent(dpy, hwnd, False, NoEventMask, &ev);
    err = untrap();
    leave();
    return !err;
}
BOOL PostMessageA(HWND h, UINT m, WPARAM w, LPARAM l) { return PostMessage(h, m, w, l); }
BOOL PostMessageW(HWND h, UINT m, WPARAM w, LPARAM l) { return PostMessage(h, m, w, l); }

LRESULT SendMessage(HWND h, UINT m, WPARAM w, LPARAM l) { PostMessage(h, m, w, l); return 0; }
LRESULT SendMessageA(HWND h, UINT m, WPARAM w, LPARAM l) { return SendMessage(h, m, w, l); }
LRESULT SendMessageW(HWND h, UINT m, WPARAM w, LPARAM l) { return SendMessage(h, m, w, l); }

/* ---- window properties ---- */

BOOL SetProp(HWND hwnd, const char *name, intptr_t data)
{
    long v[2] = { (long)(uint32_t)data, (long)(uint32_t)((uint64_t)data >> 32) };
    int err;
    if (!hwnd || !name || !enter()) return 0;
    trap();
    XChangeProperty(dpy, hwnd, prop_atom(name), XA_CARDINAL, 32, PropModeReplace, (unsigned char *)v, 2);
    err = untrap();
    leave();
    return !err;
}

static intptr_t get_prop(HWND hwnd, const char *name, int remove)
{
    Atom type = None; int fmt; unsigned long n = 0, left; unsigned char *p = NULL;
    intptr_t v = 0;
    if (!hwnd || !name || !enter()) return 0;
    trap();
    if (XGetWindowProperty(dpy, hwnd, prop_atom(name), 0, 2, remove, XA_CARDINAL, &type, &fmt, &n, &left, &p) == Success
        && p && fmt == 32 && n == 2)
        v = (intptr_t)(((uint64_t)(uint32_t)((long *)p)[1] << 32) | (uint32_t)((long *)p)[0]);
    if (p) XFree(p);
    untrap();
    leave();
    return v;
}

intptr_t GetProp(HWND hwnd, const char *name) { return get_prop(hwnd, name, 0); }
intptr_t RemoveProp(HWND hwnd, const char *name) { return get_prop(hwnd, name, 1); }
BOOL SetPropA(HWND h, const char *n, intptr_t d) { return SetProp(h, n, d); }
intptr_t GetPropA(HWND h, const char *n) { return GetProp(h, n); }
intptr_t RemovePropA(HWND h, const char *n) { return RemoveProp(h, n); }

BOOL SetPropW(HWND h, const uint16_t *n, intptr_t d)
{
    char *s = utf8_of(n); BOOL r = s ? SetProp(h, s, d) : 0; free(s); return r;
}
intptr_t GetPropW(HWND h, const uint16_t *n)
{
    char *s = utf8_of(n); intptr_t r = s ? GetProp(h, s) : 0; free(s); return r;
}
intptr_t RemovePropW(HWND h, const uint16_t *n)
{
    char *s = utf8_of(n); intptr_t r = s ? RemoveProp(h, s) : 0; free(s); return r;
}

/* ---- windows ---- */

BOOL EnumWindows(WNDENUMPROC proc, LPARAM lparam)
{
    unsigned n = 0, i;
    Window *list;
    if (!proc || !enter()) return 0;
    list = forms(&n);
    leave();
    for (i = 0; i < n; i++) if (!proc(list[i], lparam)) { free(list); return 0; }
    free(list);
    return 1;
}

HWND FindWindow(const char *cls, const char *name)
{
    unsigned n = 0, i;
    Window *list, found = 0;
    if (!enter()) return 0;
    list = forms(&n);
    trap();
    for (i = 0; list && i < n && !found; i++) {
        Window top = toplevel(list[i]), w = list[i];
        char *title = title_of(w);
        XClassHint hint = { NULL, NULL };
        if (!title && top) title = title_of(top);
        if (cls && !XGetClassHint(dpy, w, &hint) && top) XGetClassHint(dpy, top, &hint);
        if ((!name || (title && !strcmp(title, name)))
            && (!cls || (hint.res_class && !strcmp(hint.res_class, cls)) || (hint.res_name && !strcmp(hint.res_name, cls))))
            found = w;
        free(title);
        if (hint.res_name) XFree(hint.res_name);
        if (hint.res_class) XFree(hint.res_class);
    }
    untrap();
    leave();
    free(list);
    return found;
}
HWND FindWindowA(const char *c, const char *n) { return FindWindow(c, n); }
HWND FindWindowW(const uint16_t *c, const uint16_t *n)
{
    char *cs = utf8_of(c), *ns = utf8_of(n);
    HWND r = FindWindow(cs, ns);
    free(cs); free(ns);
    return r;
}

/* The process of the X client that created the window, through the X-Resource extension. */
DWORD GetWindowThreadProcessId(HWND hwnd, int32_t *pid)
{
    XResClientIdSpec spec = { hwnd, XRES_CLIENT_ID_PID_MASK };
    XResClientIdValue *ids = NULL;
    long n = 0, i;
    pid_t p = -1;
    if (pid) *pid = 0;
    if (!hwnd || !enter()) return 0;
    trap();
    if (toplevel(hwnd) && XResQueryClientIds(dpy, 1, &spec, &n, &ids) == Success)
        for (i = 0; i < n && p < 0; i++) p = XResGetClientPid(&ids[i]);
    if (ids) XResClientIdsDestroy(n, ids);
    untrap();
    leave();
    if (p <= 0) return 0;
    if (pid) *pid = p;
    return (DWORD)p; /* the main thread of a process has the process's id */
}

HWND GetForegroundWindow(void)
{
    Window focus = 0, top;
    int revert;
    HWND r;
    if (!enter()) return 0;
    trap();
    XGetInputFocus(dpy, &focus, &revert);
    top = focus > PointerRoot ? toplevel(focus) : 0;
    r = top ? form_of(top) : last_foreground;
    untrap();
    leave();
    return r;
}

static BOOL raise_window(HWND hwnd, int focus)
{
    XWindowAttributes a;
    Window top;
    int err;
    if (!hwnd || !enter()) return 0;
    trap();
    top = toplevel(hwnd);
    if (top) {
        XRaiseWindow(dpy, top);
        if (focus && XGetWindowAttributes(dpy, hwnd, &a) && a.map_state == IsViewable)
            XSetInputFocus(dpy, hwnd, RevertToParent, CurrentTime);
    }
    err = untrap();
    if (top && !err && focus) last_foreground = hwnd;
    leave();
    return top && !err;
}

BOOL SetForegroundWindow(HWND hwnd) { return raise_window(hwnd, 1); }
BOOL BringWindowToTop(HWND hwnd) { return raise_window(hwnd, 0); }

BOOL SetWindowPos(HWND hwnd, intptr_t after, int x, int y, int cx, int cy, UINT flags)
{
    Window top;
    XWindowChanges c;
    int err;
    if (!hwnd || !enter()) return 0;
    trap();
    top = toplevel(hwnd);
    if (top) {
        if (!(flags & SWP_NOMOVE)) XMoveWindow(dpy, top, x, y);
        if (!(flags & SWP_NOSIZE) && cx > 0 && cy > 0) XResizeWindow(dpy, top, cx, cy);
        if (!(flags & SWP_NOZORDER)) {
            /* Only the low 32 bits count: callers may declare hWndInsertAfter as a 32-bit int. */
            int32_t a = (int32_t)after;
            if (a == 0 || a == -1) XRaiseWindow(dpy, top);                  /* HWND_TOP, HWND_TOPMOST */
            else if (a == 1) XLowerWindow(dpy, top);                       /* HWND_BOTTOM */
            else if (a != -2 && (c.sibling = toplevel((uint32_t)a)) != 0 && c.sibling != top) {
                c.stack_mode = Below;
                XConfigureWindow(dpy, top, CWSibling | CWStackMode, &c);
            }
        }
        if (flags & SWP_SHOWWINDOW) XMapWindow(dpy, top);
        if (flags & SWP_HIDEWINDOW) XUnmapWindow(dpy, top);
    }
    err = untrap();
    leave();
    return top && !err;
}

BOOL ShowWindow(HWND hwnd, int cmd)
{
    XWindowAttributes a;
    Window top;
    BOOL was = 0;
    if (!hwnd || !enter()) return 0;
    trap();
    top = toplevel(hwnd);
    if (top && XGetWindowAttributes(dpy, top, &a)) {
        was = a.map_state != IsUnmapped;
        if (cmd == 0) XUnmapWindow(dpy, top);                                       /* SW_HIDE */
        else if (cmd == 2 || cmd == 6 || cmd == 7 || cmd == 11) XIconifyWindow(dpy, top, DefaultScreen(dpy));
        else { XMapWindow(dpy, top); if (cmd != 4 && cmd != 8) XRaiseWindow(dpy, top); }
    }
    untrap();
    leave();
    return was;
}

BOOL AttachThreadInput(DWORD attach, DWORD attach_to, BOOL on) { return 1; }
