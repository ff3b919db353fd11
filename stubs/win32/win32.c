/*
 * Stand-in for the Windows DLLs (user32, gdi32, kernel32, winspool.drv, comctl32 ...) that the code
 * imports through [DllImport]. Windows is the host these parts were written for; under Mono on Linux
 * the dllmap files (*.dll.config, *.exe.config) send those imports here. On Windows the map is ignored
 * and the real DLLs answer.
 *
 * It answers plainly: success, zero or an empty result where nothing outside exists. Where a call
 * reaches a device or another program, it works from files in the folder named by WIN32_STANDIN_DIR
 * (the current folder when unset):
 *   LPT1 ...            the bytes written to an LPT port (CreateFile / WriteFile / CloseHandle)
 *   <printer>.prn       the bytes of a print job (OpenPrinter ... WritePrinter ... ClosePrinter)
 *   windows.txt         other programs' windows, one a line, fields split by spaces or tabs:
 *                       handle parent class title left top right bottom
 *                       handles in decimal or 0x hex, parent 0 for a top-level window; the title is
 *                       all between the class and the last four numbers, so it may hold spaces or
 *                       be empty; UTF-8; lines starting with '#' are skipped
 *   calls.log           one line for each input, message, hot key, hook and screen PatBlt sent out
 * Device contexts answer zero and nothing is drawn here, except on this process's own windows and the
 * screen (GetDC(NULL)) under Mono (see GetDC).
 */
#include <pthread.h>
#include <stdarg.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <time.h>

/* ==== common ==== */
/* Strings: CharSet.Ansi/Auto (and the *A exports) arrive as UTF-8 char*, CharSet.Unicode (*W) as
 * UTF-16 uint16_t*. Unless ExactSpelling, Mono looks up the entry point as written, then with "A"
 * (Ansi/Auto), or with "W" first (Unicode): export the name the real DLL has. A handle declared int by one caller and IntPtr by another is taken as intptr_t
 * and read through (int): the stand-in's handles are small numbers. BOOL is int. */

/* The path of a file in the WIN32_STANDIN_DIR folder (the current folder when unset). */
static void standin_path(char *buf, size_t size, const char *name)
{
    const char *dir = getenv("WIN32_STANDIN_DIR");
    snprintf(buf, size, "%s/%s", dir && *dir ? dir : ".", name);
}

/* Appends one line to calls.log. */
static void standin_log(const char *fmt, ...)
{
    char path[1024];
    FILE *f;
    va_list ap;
    standin_path(path, sizeof path, "calls.log");
    if (!(f = fopen(path, "a")))
        return;
    va_start(ap, fmt);
    vfprintf(f, fmt, ap);
    va_end(ap);
    fputc('\n', f);
    fclose(f);
}

/* windows.txt: loaded afresh, into a table of the calling thread, by each call that needs it. A call
 * that runs managed code (a callback) while it walks the table should copy the handles first. */
typedef struct {
    intptr_t handle, parent;
    char cls[128], title[256];
    int left, top, right, bottom;
} standin_window;

static __thread standin_window standin_windows[128];

/* Reads windows.txt into standin_windows; returns the count (0 when there is no file). */
static int windows_load(void)
{
    char path[1024], line[1024], copy[1024];
    int n = 0;
    FILE *f;
    standin_path(path, sizeof path, "windows.txt");
    if (!(f = fopen(path, "r")))
        return 0;
    while (n < 128 && fgets(line, sizeof line, f)) {
        standin_window *w = &standin_windows[n];
        char *tok[64], *t;
        int k = 0;
        if (line[0] == '#')
            continue;
        line[strcspn(line, "\r\n")] = 0;
        memcpy(copy, line, sizeof line);
        for (t = strtok(line, " \t"); t && k < 64; t = strtok(NULL, " \t"))
            tok[k++] = t;
        if (k < 7)
            continue;
        w->handle = (intptr_t)strtoll(tok[0], NULL, 0);
        w->parent = (intptr_t)strtoll(tok[1], NULL, 0);
        snprintf(w->cls, sizeof w->cls, "%s", tok[2]);
        if (k > 7) /* the title as written, from its first word to its last */
            snprintf(w->title, sizeof w->title, "%.*s", (int)(tok[k - 5] + strlen(tok[k - 5]) - tok[3]), copy + (tok[3] - line));
        else
            w->title[0] = 0;
        w->left = atoi(tok[k - 4]);
        w->top = atoi(tok[k - 3]);
        w->right = atoi(tok[k - 2]);
        w->bottom = atoi(tok[k - 1]);
        n++;
    }
    fclose(f);
    return n;
}

/* The window of the table with that handle, or NULL. */
static standin_window *window_find(intptr_t handle)
{
    int n = handle ? windows_load() : 0;
    for (int i = 0; i < n; i++)
        if (standin_windows[i].handle == handle)
            return &standin_windows[i];
    return NULL;
}

/* The next window of the table under parent (0: top-level) after the child after (0: from the
 * first) whose class and title match; a NULL class or title matches any. Windows compares both
 * without case. Returns its handle, or 0. */
static intptr_t windows_find(intptr_t parent, intptr_t after, const char *cls, const char *title)
{
    int n = windows_load(), i = 0;
    if (after)
        while (i < n && standin_windows[i++].handle != after)
            ;
    for (; i < n; i++) {
        standin_window *w = &standin_windows[i];
        if (w->parent == parent && (!cls || !strcasecmp(w->cls, cls)) && (!title || !strcasecmp(w->title, title)))
            return w->handle;
    }
    return 0;
}

/* Handles of files opened by the stand-in: LPT/COM ports (CreateFile) and print jobs (OpenPrinter).
 * Handle i + 1 is standin_files[i]; bytes written to it are appended to a file of the folder. */
static FILE *standin_files[64];
static pthread_mutex_t standin_files_lock = PTHREAD_MUTEX_INITIALIZER;

/* Opens name (a file of the folder) for appending; returns the handle, or -1. */
static intptr_t handle_open(const char *name)
{
    char path[1024];
    intptr_t h = -1;
    standin_path(path, sizeof path, name);
    pthread_mutex_lock(&standin_files_lock);
    for (int i = 0; i < 64 && h == -1; i++)
        if (!standin_files[i])
            h = (standin_files[i] = fopen(path, "ab")) ? i + 1 : -2;
    pthread_mutex_unlock(&standin_files_lock);
    return h == -2 ? -1 : h;
}

static FILE *handle_file(intptr_t h)
{
    int i = (int)h - 1;
    return i >= 0 && i < 64 ? standin_files[i] : NULL;
}

static int handle_write(intptr_t h, const void *buf, int count, int *written)
{
    FILE *f = handle_file(h);
    int n = f && count > 0 ? (int)fwrite(buf, 1, count, f) : 0;
    if (f)
        fflush(f);
    if (written)
        *written = n;
    return f != NULL && n == (count > 0 ? count : 0);
}

static int handle_close(intptr_t h)
{
    pthread_mutex_lock(&standin_files_lock);
    FILE *f = handle_file(h);
    if (f) {
        fclose(f);
        standin_files[(int)h - 1] = NULL;
    }
    pthread_mutex_unlock(&standin_files_lock);
    return f != NULL;
}

/* ==== kernel32 ==== */

/* No Windows library can be loaded here. */
intptr_t LoadLibraryA(const char *name) { return 0; }

/* A port or device ("\\.\LPT1", "LPT1"): the bytes written land in a file of that name in the
 * folder, appended. */
intptr_t CreateFileA(const char *name, uint32_t access, uint32_t share, void *security,
                     uint32_t disposition, uint32_t flags, intptr_t template_file)
{
    const char *base = name;
    for (const char *p = name; *p; p++)
        if (*p == '\\' || *p == '/')
            base = p + 1;
    return handle_open(base);
}

int WriteFile(intptr_t file, const void *buf, uint32_t count, uint32_t *written, void *overlapped)
{
    return handle_write(file, buf, (int)count, (int *)written);
}

int CloseHandle(intptr_t handle) { return handle_close(handle); }

/* 007 OskKeyboard. The program's own module (no name) is the only one loaded here. */
intptr_t GetModuleHandleA(const char *name) { return name ? 0 : 0x400000; }

/* ==== user32 ==== */

/* This process's own windows under Mono on X11. There a window handle is the X11 client window of a
 * control, and Mono's System.Windows.Forms keeps each window's update region; its Graphics.FromHdc
 * takes a GDI+ graphics as an HDC. So, for an own window: BeginPaint and ValidateRect validate the
 * update region in Mono (a WM_PAINT that the code handles itself then stops coming again), GetDC
 * gives a GDI+ graphics on the X window and ReleaseDC frees it, and GetComboBoxInfo measures the
 * combo box's X windows. Mono's runtime, libgdiplus and libX11 are found at run time; where they are
 * not there (not under Mono, or another window) the plain answers stay. */
#include <dlfcn.h>

typedef struct { unsigned long window; int x, y, width, height; } own_geometry;

/* Mono's Hwnd object of an own window, or NULL. */
static void *own_hwnd(intptr_t hwnd)
{
    static void *klass, *from_handle;
    static void *(*invoke)(void *, void *, void **, void **);
    if (!klass) {
        void *(*image_loaded)(const char *) = (void *(*)(const char *))dlsym(RTLD_DEFAULT, "mono_image_loaded");
        void *(*class_from_name)(void *, const char *, const char *) =
            (void *(*)(void *, const char *, const char *))dlsym(RTLD_DEFAULT, "mono_class_from_name");
        void *(*method)(void *, const char *, int) =
            (void *(*)(void *, const char *, int))dlsym(RTLD_DEFAULT, "mono_class_get_method_from_name");
        void *image;
        invoke = (void *(*)(void *, void *, void **, void **))dlsym(RTLD_DEFAULT, "mono_runtime_invoke");
        if (!image_loaded || !class_from_name || !method || !invoke)
            return NULL;
        if (!(image = image_loaded("System.Windows.Forms")))
            return NULL;
        if (!(klass = class_from_name(image, "System.Windows.Forms", "Hwnd")))
            return NULL;
        from_handle = method(klass, "ObjectFromHandle", 1);
    }
    if (!hwnd || !from_handle) {
        return NULL;
    } else {
        void *args[1] = { &hwnd };
        return invoke(from_handle, NULL, args, NULL);
    }
}

/* Clears the update region of an own window, as Mono's own paint start does. */
static void own_validate(intptr_t hwnd)
{
    void *obj = own_hwnd(hwnd), *klass, *clear;
    void *(*get_class)(void *) = (void *(*)(void *))dlsym(RTLD_DEFAULT, "mono_object_get_class");
    void *(*field)(void *, const char *) = (void *(*)(void *, const char *))dlsym(RTLD_DEFAULT, "mono_class_get_field_from_name");
    void (*set)(void *, void *, void *) = (void (*)(void *, void *, void *))dlsym(RTLD_DEFAULT, "mono_field_set_value");
    void *(*method)(void *, const char *, int) = (void *(*)(void *, const char *, int))dlsym(RTLD_DEFAULT, "mono_class_get_method_from_name");
    void *(*invoke)(void *, void *, void **, void **) = (void *(*)(void *, void *, void **, void **))dlsym(RTLD_DEFAULT, "mono_runtime_invoke");
    uint8_t no = 0;
    if (!obj || !get_class || !field || !set || !method || !invoke)
        return;
    klass = get_class(obj);
    set(obj, field(klass, "expose_pending"), &no);
    if ((clear = method(klass, "ClearInvalidArea", 0)))
        invoke(clear, obj, NULL, NULL);
}

/* The X display of the stand-in (its own connection, as Mono's System.Drawing keeps one). */
static void *own_display(void)
{
    static void *display;
    if (!display) {
        void *x11 = dlopen("libX11.so.6", RTLD_NOW);
        void *(*open_display)(const char *) = x11 ? (void *(*)(const char *))dlsym(x11, "XOpenDisplay") : NULL;
        display = open_display ? open_display(NULL) : NULL;
    }
    return display;
}

static void *own_x11(const char *name)
{
    void *x11 = dlopen("libX11.so.6", RTLD_NOW);
    return x11 ? dlsym(x11, name) : NULL;
}

static void *own_gdiplus(const char *name)
{
    void *gdip = dlopen("libgdiplus.so.0", RTLD_NOW);
    if (!gdip)
        gdip = dlopen("libgdiplus.so", RTLD_NOW);
    return gdip ? dlsym(gdip, name) : NULL;
}

/* Position (in its parent) and size of an X window. */
static int own_geometry_of(unsigned long window, own_geometry *g)
{
    int (*get)(void *, unsigned long, unsigned long *, int *, int *, unsigned *, unsigned *, unsigned *, unsigned *) =
        (int (*)(void *, unsigned long, unsigned long *, int *, int *, unsigned *, unsigned *, unsigned *, unsigned *))own_x11("XGetGeometry");
    unsigned long root;
    unsigned w, h, border, depth;
    if (!get || !own_display() || !get(own_display(), window, &root, &g->x, &g->y, &w, &h, &border, &depth))
        return 0;
    g->window = window;
    g->width = (int)w;
    g->height = (int)h;
    return 1;
}

/* The first child of an X window, or 0. */
static unsigned long own_first_child(unsigned long window)
{
    int (*query)(void *, unsigned long, unsigned long *, unsigned long *, unsigned long **, unsigned *) =
        (int (*)(void *, unsigned long, unsigned long *, unsigned long *, unsigned long **, unsigned *))own_x11("XQueryTree");
    int (*xfree)(void *) = (int (*)(void *))own_x11("XFree");
    unsigned long root, parent, *children = NULL, first = 0;
    unsigned n = 0;
    if (query && own_display() && query(own_display(), window, &root, &parent, &children, &n) && n > 0)
        first = children[0];
    if (children && xfree)
        xfree(children);
    return first;
}

/* Sends out what Mono has drawn and not yet flushed on its own X connection (it draws a control's frame
 * as the Expose event arrives, before the WM_NCPAINT it then sends), so that drawing here lands on top. */
static void own_sync(void)
{
    void *(*image_loaded)(const char *) = (void *(*)(const char *))dlsym(RTLD_DEFAULT, "mono_image_loaded");
    void *(*class_from_name)(void *, const char *, const char *) = (void *(*)(void *, const char *, const char *))dlsym(RTLD_DEFAULT, "mono_class_from_name");
    void *(*find)(void *, const char *) = (void *(*)(void *, const char *))dlsym(RTLD_DEFAULT, "mono_class_get_field_from_name");
    void *(*vtable)(void *, void *) = (void *(*)(void *, void *))dlsym(RTLD_DEFAULT, "mono_class_vtable");
    void *(*domain)(void) = (void *(*)(void))dlsym(RTLD_DEFAULT, "mono_domain_get");
    void (*get)(void *, void *, void *) = (void (*)(void *, void *, void *))dlsym(RTLD_DEFAULT, "mono_field_static_get_value");
    int (*sync)(void *, int) = (int (*)(void *, int))own_x11("XSync");
    void *image, *klass, *field, *display = NULL;
    if (!image_loaded || !class_from_name || !find || !vtable || !domain || !get || !sync)
        return;
    if ((image = image_loaded("System.Windows.Forms")) && (klass = class_from_name(image, "System.Windows.Forms", "XplatUIX11"))
        && (field = find(klass, "DisplayHandle")))
        get(vtable(domain(), klass), field, &display);
    if (display)
        sync(display, 0);
}

/* The device contexts handed out by GetDC, so that ReleaseDC frees only those. */
static intptr_t own_dcs[32];

intptr_t GetDC(intptr_t hwnd)
{
    int (*create)(unsigned long, void *, void **) = (int (*)(unsigned long, void *, void **))own_gdiplus("GdipCreateFromXDrawable_linux");
    unsigned long (*root)(void *) = (unsigned long (*)(void *))own_x11("XDefaultRootWindow");
    void *graphics = NULL;
    int i;
    /* GetDC(NULL), the screen: the X root window (002 GdiHelper). */
    unsigned long drawable = hwnd ? (unsigned long)hwnd : root && own_display() ? root(own_display()) : 0;
    own_sync();
    if ((hwnd && !own_hwnd(hwnd)) || !drawable || !create || !own_display() || create(drawable, own_display(), &graphics) != 0)
        return 0;
    for (i = 0; i < 32; i++)
        if (!own_dcs[i]) {
            own_dcs[i] = (intptr_t)graphics;
            return (intptr_t)graphics;
        }
    ((int (*)(void *))own_gdiplus("GdipDeleteGraphics"))(graphics);
    return 0;
}

int ReleaseDC(intptr_t hwnd, intptr_t hdc)
{
    int i;
    for (i = 0; hdc && i < 32; i++)
        if (own_dcs[i] == hdc) {
            own_dcs[i] = 0;
            ((int (*)(void *))own_gdiplus("GdipDeleteGraphics"))((void *)hdc);
            ((int (*)(void *))own_x11("XFlush"))(own_display());
            return 1;
        }
    return 0;
}

/* The objects behind this process's own windows under Mono: the Control of a window, its fields and
 * methods (found on its class or a base class), for the messages that Mono's controls do not answer. */
static void *own_control(intptr_t hwnd)
{
    static void *from_handle;
    void *(*invoke)(void *, void *, void **, void **) = (void *(*)(void *, void *, void **, void **))dlsym(RTLD_DEFAULT, "mono_runtime_invoke");
    void *args[1] = { &hwnd };
    if (!from_handle) {
        void *(*image_loaded)(const char *) = (void *(*)(const char *))dlsym(RTLD_DEFAULT, "mono_image_loaded");
        void *(*class_from_name)(void *, const char *, const char *) = (void *(*)(void *, const char *, const char *))dlsym(RTLD_DEFAULT, "mono_class_from_name");
        void *(*method)(void *, const char *, int) = (void *(*)(void *, const char *, int))dlsym(RTLD_DEFAULT, "mono_class_get_method_from_name");
        void *image, *klass;
        if (!image_loaded || !class_from_name || !method || !(image = image_loaded("System.Windows.Forms"))
            || !(klass = class_from_name(image, "System.Windows.Forms", "Control")))
            return NULL;
        from_handle = method(klass, "FromHandle", 1);
    }
    return from_handle && invoke && own_hwnd(hwnd) ? invoke(from_handle, NULL, args, NULL) : NULL;
}

/* Copies the value of a field into value; 0 when the object has no such field. */
static int own_field_get(void *obj, const char *name, void *value)
{
    void *(*get_class)(void *) = (void *(*)(void *))dlsym(RTLD_DEFAULT, "mono_object_get_class");
    void *(*find)(void *, const char *) = (void *(*)(void *, const char *))dlsym(RTLD_DEFAULT, "mono_class_get_field_from_name");
    void (*get)(void *, void *, void *) = (void (*)(void *, void *, void *))dlsym(RTLD_DEFAULT, "mono_field_get_value");
    void *field;
    if (!obj || !get_class || !find || !get || !(field = find(get_class(obj), name)))
        return 0;
    get(obj, field, value);
    return 1;
}

/* The object in a field, or NULL. */
static void *own_field(void *obj, const char *name)
{
    void *value = NULL;
    own_field_get(obj, name, &value);
    return value;
}

/* The result of a method (a value type comes boxed), or NULL when there is none or it throws. */
static void *own_call(void *obj, const char *name, int argc, void **args)
{
    void *(*get_class)(void *) = (void *(*)(void *))dlsym(RTLD_DEFAULT, "mono_object_get_class");
    void *(*method)(void *, const char *, int) = (void *(*)(void *, const char *, int))dlsym(RTLD_DEFAULT, "mono_class_get_method_from_name");
    void *(*parent)(void *) = (void *(*)(void *))dlsym(RTLD_DEFAULT, "mono_class_get_parent");
    void *(*invoke)(void *, void *, void **, void **) = (void *(*)(void *, void *, void **, void **))dlsym(RTLD_DEFAULT, "mono_runtime_invoke");
    void *klass, *m = NULL, *exc = NULL, *result;
    if (!obj || !get_class || !method || !parent || !invoke)
        return NULL;
    for (klass = get_class(obj); klass && !(m = method(klass, name, argc)); klass = parent(klass))
        ;
    if (!m)
        return NULL;
    result = invoke(m, obj, args, &exc);
    return exc ? NULL : result;
}

/* The value inside a boxed int, IntPtr or Rectangle. */
static void *own_unbox(void *boxed)
{
    void *(*unbox)(void *) = (void *(*)(void *))dlsym(RTLD_DEFAULT, "mono_object_unbox");
    return boxed && unbox ? unbox(boxed) : NULL;
}

static int own_int(void *boxed, int fallback)
{
    int *p = (int *)own_unbox(boxed);
    return p ? *p : fallback;
}

/* Mono's ListView and its header (ListView.HeaderControl) as the common controls answer: LVM_GETHEADER,
 * and HDM_GETITEMCOUNT, HDM_GETITEM (width, display order) and HDM_GETITEMRECT (header coordinates). */
typedef struct {
    int mask, cxy;
    void *pszText, *hbm;
    int cchTextMax, fmt;
    intptr_t lParam;
    int iImage, iOrder;
    unsigned type;
    void *pvFilter;
    unsigned state;
} standin_hditem;

static int own_listview(void *control, uint32_t msg, intptr_t wparam, intptr_t lparam, intptr_t *result)
{
    void *list, *columns, *column, *args[1];
    int index = (int)wparam, count, *rect;
    if (msg == 0x101F) { /* LVM_GETHEADER */
        void *header = own_field(control, "header_control");
        intptr_t *handle = header ? (intptr_t *)own_unbox(own_call(header, "get_Handle", 0, NULL)) : NULL;
        *result = handle ? *handle : 0;
        return header != NULL;
    }
    if ((msg != 0x1200 && msg != 0x1203 && msg != 0x1207) || !(list = own_field(control, "owner"))
        || !(columns = own_field(list, "columns")))
        return 0;
    count = own_int(own_call(columns, "get_Count", 0, NULL), 0);
    *result = msg == 0x1200 ? count : 0;
    if (msg == 0x1200 || index < 0 || index >= count)
        return 1;
    args[0] = &index;
    if (!(column = own_call(columns, "get_Item", 1, args)))
        return 1;
    if (msg == 0x1203) { /* HDM_GETITEM */
        standin_hditem *item = (standin_hditem *)lparam;
        if (item->mask & 0x1) /* HDI_WIDTH */
            item->cxy = own_int(own_call(column, "get_Width", 0, NULL), 0);
        if (item->mask & 0x80) /* HDI_ORDER */
            item->iOrder = own_int(own_call(column, "get_DisplayIndex", 0, NULL), index);
    } else if ((rect = (int *)own_unbox(own_call(column, "get_Rect", 0, NULL)))) { /* HDM_GETITEMRECT */
        int *out = (int *)lparam, scrolled = 0; /* the list's horizontal scroll, h_marker */
        own_field_get(list, "h_marker", &scrolled);
        out[0] = rect[0] - scrolled; out[1] = rect[1];
        out[2] = rect[0] + rect[2] - scrolled; out[3] = rect[1] + rect[3];
    }
    *result = 1;
    return 1;
}

/* The rich edit link effect (CFE_LINK) that Mono's RichTextBox does not keep: EM_SETCHARFORMAT and
 * EM_GETCHARFORMAT on the selection keep one flag a character position, for each text box. The flags
 * stay at their positions when the text is edited. */
typedef struct { intptr_t hwnd; unsigned char *flags; int size; } standin_links;
static standin_links own_links[16];

static int own_richedit(intptr_t hwnd, void *control, uint32_t msg, intptr_t wparam, intptr_t lparam, intptr_t *result)
{
    uint32_t *format = (uint32_t *)lparam; /* CHARFORMAT: cbSize, dwMask, dwEffects ... */
    standin_links *links = NULL;
    int start, length, i, on = 0, off = 0;
    if ((msg != 0x0444 && msg != 0x043A) || !format)
        return 0;
    start = own_int(own_call(control, "get_SelectionStart", 0, NULL), -1);
    length = own_int(own_call(control, "get_SelectionLength", 0, NULL), -1);
    if (start < 0 || length < 0)
        return 0;
    for (i = 0; i < 16 && !links; i++)
        if (own_links[i].hwnd == hwnd || !own_links[i].hwnd)
            links = &own_links[i];
    if (!links)
        links = &own_links[0];
    if (links->hwnd != hwnd) {
        free(links->flags);
        memset(links, 0, sizeof *links);
        links->hwnd = hwnd;
    }
    if (msg == 0x0444) { /* EM_SETCHARFORMAT */
        if (!(format[1] & 0x20)) /* CFM_LINK */
            return *result = 1, 1;
        if (start + length > links->size) {
            unsigned char *grown = (unsigned char *)realloc(links->flags, start + length);
            if (!grown)
                return *result = 0, 1;
            memset(grown + links->size, 0, start + length - links->size);
            links->flags = grown;
            links->size = start + length;
        }
        memset(links->flags + start, (format[2] & 0x20) ? 1 : 0, length);
        return *result = 1, 1;
    }
    if (length == 0 && start > 0) /* EM_GETCHARFORMAT of a caret: the character before it */
        start--, length = 1;
    for (i = start; i < start + length; i++)
        if (i < links->size && links->flags[i])
            on++;
        else
            off++;
    format[1] = on && off ? 0 : 0x20;
    format[2] = on && !off ? 0x20 : 0;
    *result = format[1];
    return 1;
}

/* Messages to an own window that Mono's control does not answer; 0 when not one of them. EM_GETOLEINTERFACE
 * is not one: Mono's RichTextBox has no rich edit OLE interface, so it answers 0 and no pointer. */
static int own_message(intptr_t hwnd, uint32_t msg, intptr_t wparam, intptr_t lparam, intptr_t *result)
{
    void *control = (msg == 0x101F || (msg >= 0x1200 && msg <= 0x1207) || msg == 0x0444 || msg == 0x043A) ? own_control(hwnd) : NULL;
    if (!control)
        return 0;
    return own_listview(control, msg, wparam, lparam, result) || own_richedit(hwnd, control, msg, wparam, lparam, result);
}

/* GetWindowLongA/SetWindowLongA keep each value set, per window (read through (int)) and index. On an own
 * window GWL_WNDPROC (-4) keeps the procedure set, which SendMessageA then calls; what it answers as the
 * previous procedure is STANDIN_WNDPROC (Mono's own, as an int can hold it): set back, it drops the kept
 * procedure, and CallWindowProcA with it answers 0. */
#define STANDIN_WNDPROC ((intptr_t)0x7F0C0DE1)
typedef int (*standin_wndproc)(intptr_t hwnd, int msg, int wparam, intptr_t lparam);
typedef struct { int hwnd, index; intptr_t value; } standin_long;
static standin_long standin_longs[64];
static pthread_mutex_t standin_longs_lock = PTHREAD_MUTEX_INITIALIZER;

/* The kept value of a window and index (0 when none); with set, keeps value and answers the one before. */
static intptr_t window_long(intptr_t hwnd, int index, int set, intptr_t value)
{
    standin_long *slot = NULL;
    intptr_t before = 0;
    int i;
    pthread_mutex_lock(&standin_longs_lock);
    for (i = 0; i < 64; i++)
        if (standin_longs[i].hwnd == (int)hwnd && standin_longs[i].index == index)
            slot = &standin_longs[i];
        else if (!slot && !standin_longs[i].hwnd)
            slot = &standin_longs[i];
    if (slot && slot->hwnd == (int)hwnd && slot->index == index)
        before = slot->value;
    if (slot && set) {
        slot->hwnd = value ? (int)hwnd : 0;
        slot->index = index;
        slot->value = value;
    }
    pthread_mutex_unlock(&standin_longs_lock);
    return before;
}

/* WM_GETTEXT / WM_GETTEXTLENGTH answer a window of the table; any other message to it is logged. An own window
 * with a kept procedure is answered by it, else by own_message. */
static int own_erase(intptr_t hwnd, intptr_t hdc);

intptr_t SendMessageA(intptr_t hwnd, uint32_t msg, intptr_t wparam, intptr_t lparam)
{
    standin_window *w = window_find(hwnd);
    intptr_t result = 0, proc = w ? 0 : window_long(hwnd, -4, 0, 0);
    if (proc) /* an own window's kept procedure, on the caller's thread */
        return ((standin_wndproc)proc)(hwnd, (int)msg, (int)wparam, lparam);
    if (!w && msg == 0x0014) /* WM_ERASEBKGND */
        return own_erase(hwnd, wparam);
    if (!w)
        return own_message(hwnd, msg, wparam, lparam, &result) ? result : 0;
    if (msg == 0x000D) /* WM_GETTEXT */
        return (int)wparam > 0 ? snprintf((char *)lparam, (int)wparam, "%s", w->title) : 0;
    if (msg == 0x000E) /* WM_GETTEXTLENGTH */
        return (intptr_t)strlen(w->title);
    standin_log("SendMessage 0x%lx 0x%x %d %d", (long)hwnd, msg, (int)wparam, (int)lparam);
    return 0;
}

int SetWindowLongA(intptr_t hwnd, int index, intptr_t value)
{
    if (index != -4)
        return (int)window_long(hwnd, index, 1, value);
    if (!own_hwnd(hwnd))
        return 0;
    window_long(hwnd, index, 1, value == STANDIN_WNDPROC ? 0 : value);
    return (int)STANDIN_WNDPROC;
}

intptr_t CallWindowProcA(intptr_t proc, intptr_t hwnd, uint32_t msg, intptr_t wparam, intptr_t lparam) { return 0; }
int ChangeWindowMessageFilter(uint32_t msg, uint32_t flag) { return 1; }

intptr_t FindWindowExA(intptr_t parent, intptr_t after, const char *cls, const char *title)
{
    return windows_find(parent, after, cls, title);
}

int GetClientRect(intptr_t hwnd, int *rect)
{
    standin_window *w = window_find(hwnd);
    own_geometry g;
    if (!w && own_hwnd(hwnd) && own_geometry_of((unsigned long)hwnd, &g)) { /* an own window: its X client window */
        rect[0] = rect[1] = 0; rect[2] = g.width; rect[3] = g.height;
        return 1;
    }
    if (!w)
        return 0;
    rect[0] = rect[1] = 0;
    rect[2] = w->right - w->left;
    rect[3] = w->bottom - w->top;
    return 1;
}

/* 001 CCWin (skin library). A window's styles are the values kept by SetWindowLongA (0 until set). */
int GetWindowLongA(intptr_t hwnd, int index) { return (int)window_long(hwnd, index, 0, 0); }
/* An own window: GetDC on Mono's whole X window (frame and client), whose client X window lies inside
 * it, so what is drawn shows on the frame only. */
static intptr_t own_whole(intptr_t hwnd)
{
    void *obj = own_hwnd(hwnd), *field;
    void *(*get_class)(void *) = (void *(*)(void *))dlsym(RTLD_DEFAULT, "mono_object_get_class");
    void *(*find)(void *, const char *) = (void *(*)(void *, const char *))dlsym(RTLD_DEFAULT, "mono_class_get_field_from_name");
    void (*get)(void *, void *, void *) = (void (*)(void *, void *, void *))dlsym(RTLD_DEFAULT, "mono_field_get_value");
    intptr_t whole = 0;
    if (obj && get_class && find && get && (field = find(get_class(obj), "whole_window")))
        get(obj, field, &whole);
    return whole;
}

intptr_t GetWindowDC(intptr_t hwnd)
{
    intptr_t whole = own_whole(hwnd);
    return whole ? GetDC(whole) : 0;
}
int UpdateLayeredWindow(intptr_t hwnd, intptr_t dst, void *pt, void *size, intptr_t src, void *srcpt,
                        uint32_t key, void *blend, uint32_t flags) { return 1; }
/* The frame of the classic metrics, as Mono draws its own windows: thick frame 4, dialog frame 3,
 * border 1, client edge 2, static edge 1; caption 19 (tool window 16), menu 19. */
int AdjustWindowRectEx(int *rect, uint32_t style, int menu, uint32_t exstyle)
{
    int b = (style & 0x00040000) ? 4 : ((style & 0x00400000) || (exstyle & 0x1)) ? 3 : (style & 0x00800000) ? 1 : 0;
    b += ((exstyle & 0x200) ? 2 : 0) + ((exstyle & 0x20000) ? 1 : 0);
    rect[0] -= b; rect[1] -= b; rect[2] += b; rect[3] += b;
    if ((style & 0x00C00000) == 0x00C00000)
        rect[1] -= (exstyle & 0x80) ? 16 : 19;
    if (menu)
        rect[1] -= 19;
    return 1;
}
int OffsetRect(int *rect, int dx, int dy)
{
    rect[0] += dx; rect[1] += dy; rect[2] += dx; rect[3] += dy;
    return 1;
}
int SetWindowPos(intptr_t hwnd, intptr_t after, int x, int y, int cx, int cy, uint32_t flags) { return 1; }
int RedrawWindow(intptr_t hwnd, void *update, intptr_t region, uint32_t flags) { return 1; }
intptr_t BeginPaint(intptr_t hwnd, void *paint)
{
    own_validate(hwnd);
    return 0;
}
int EndPaint(intptr_t hwnd, void *paint) { return 1; }
int ValidateRect(intptr_t hwnd, void *rect)
{
    own_validate(hwnd);
    return 1;
}
/* An own combo box: the button is the right 17 px inside a 2 px frame; the item (edit) is the edit
 * child's window where Mono made one (DropDown), else the rest of the frame. COMBOBOXINFO on 64 bit:
 * cbSize, rcItem, rcButton, stateButton, then hwndCombo, hwndItem, hwndList from offset 40. */
int GetComboBoxInfo(intptr_t hwnd, void *info)
{
    own_geometry combo, edit;
    int32_t *r = (int32_t *)info;
    unsigned long child;
    if (!own_hwnd(hwnd) || !own_geometry_of((unsigned long)hwnd, &combo))
        return 0;
    child = own_first_child((unsigned long)hwnd);
    if (child && own_geometry_of(child, &edit)) {
        r[1] = edit.x; r[2] = edit.y; r[3] = edit.x + edit.width; r[4] = edit.y + edit.height;
        child = own_first_child(child);
    } else {
        r[1] = 3; r[2] = 3; r[3] = combo.width - 20; r[4] = combo.height - 3;
    }
    r[5] = combo.width - 19; r[6] = 2; r[7] = combo.width - 2; r[8] = combo.height - 2;
    r[9] = 0;
    *(intptr_t *)((char *)info + 40) = hwnd;
    *(intptr_t *)((char *)info + 48) = (intptr_t)child;
    *(intptr_t *)((char *)info + 56) = 0;
    return 1;
}
int DestroyIcon(intptr_t icon) { return 1; }
/* No window here has the system's own scroll bars in its frame (Mono's controls draw theirs as child
 * windows): none is shown. */
int GetScrollBarInfo(intptr_t hwnd, int id, void *info) { return 0; }
int GetCursorInfo(void *info) { return 0; }

/* The desktop: the parent of the table's top-level windows (parent 0 there). */
#define STANDIN_DESKTOP ((intptr_t)0x10010)
intptr_t GetDesktopWindow(void) { return STANDIN_DESKTOP; }

/* An own window: its whole X window (frame and client) on the screen. */
int GetWindowRect(intptr_t hwnd, int *rect)
{
    standin_window *w = window_find(hwnd);
    int (*translate)(void *, unsigned long, unsigned long, int, int, int *, int *, unsigned long *) =
        (int (*)(void *, unsigned long, unsigned long, int, int, int *, int *, unsigned long *))own_x11("XTranslateCoordinates");
    unsigned long (*root)(void *) = (unsigned long (*)(void *))own_x11("XDefaultRootWindow");
    unsigned long child;
    own_geometry g;
    intptr_t whole = w ? 0 : own_whole(hwnd);
    if (whole && translate && root && own_geometry_of((unsigned long)whole, &g)
        && translate(own_display(), (unsigned long)whole, root(own_display()), 0, 0, &rect[0], &rect[1], &child)) {
        rect[2] = rect[0] + g.width; rect[3] = rect[1] + g.height;
        return 1;
    }
    if (!w)
        return 0;
    rect[0] = w->left; rect[1] = w->top; rect[2] = w->right; rect[3] = w->bottom;
    return 1;
}

/* WINDOWINFO: cbSize, rcWindow, rcClient (on the screen), then styles and borders, left as they are.
 * A window of the table has no frame; an own window's client is its X client window. */
int GetWindowInfo(intptr_t hwnd, int *info)
{
    int (*translate)(void *, unsigned long, unsigned long, int, int, int *, int *, unsigned long *) =
        (int (*)(void *, unsigned long, unsigned long, int, int, int *, int *, unsigned long *))own_x11("XTranslateCoordinates");
    unsigned long (*root)(void *) = (unsigned long (*)(void *))own_x11("XDefaultRootWindow");
    unsigned long child;
    own_geometry g;
    if (!GetWindowRect(hwnd, info + 1))
        return 0;
    memcpy(info + 5, info + 1, 4 * sizeof(int));
    if (!window_find(hwnd) && own_hwnd(hwnd) && translate && root && own_geometry_of((unsigned long)hwnd, &g)
        && translate(own_display(), (unsigned long)hwnd, root(own_display()), 0, 0, &info[5], &info[6], &child)) {
        info[7] = info[5] + g.width; info[8] = info[6] + g.height;
    }
    return 1;
}

intptr_t FindWindowA(const char *cls, const char *title)
{
    return windows_find(0, 0, cls, title);
}

/* Client coordinates are the window's rectangle in the table (there is no frame). */
int ScreenToClient(intptr_t hwnd, int *pt)
{
    standin_window *w = window_find(hwnd);
    if (!w)
        return 0;
    pt[0] -= w->left; pt[1] -= w->top;
    return 1;
}

/* The child of parent (in the table) whose rectangle holds the point, given in parent's client
 * coordinates; the parent itself when none does; 0 when the point is outside the parent. */
intptr_t ChildWindowFromPointEx(intptr_t parent, int64_t packed, uint32_t flags)
{
    int x = (int)(int32_t)(packed & 0xFFFFFFFF), y = (int)(int32_t)(packed >> 32);
    intptr_t key = parent == STANDIN_DESKTOP ? 0 : parent;
    standin_window *p = window_find(parent);
    if (p) {
        x += p->left; y += p->top;
        if (x < p->left || x >= p->right || y < p->top || y >= p->bottom)
            return 0;
    }
    int n = windows_load();
    for (int i = 0; i < n; i++) {
        standin_window *w = &standin_windows[i];
        if (w->parent == key && x >= w->left && x < w->right && y >= w->top && y < w->bottom)
            return w->handle;
    }
    return parent;
}

/* A hot key or a cursor move is logged; the stand-in has no keyboard to watch. */
int RegisterHotKey(intptr_t hwnd, int id, uint32_t modifiers, uint32_t vk)
{
    standin_log("RegisterHotKey 0x%lx %d 0x%x 0x%x", (long)hwnd, id, modifiers, vk);
    return 1;
}
int UnregisterHotKey(intptr_t hwnd, int id)
{
    standin_log("UnregisterHotKey 0x%lx %d", (long)hwnd, id);
    return 1;
}
int SetCursorPos(int x, int y)
{
    standin_log("SetCursorPos %d %d", x, y);
    return 1;
}

/* 007 OskKeyboard: hooks and sent input. A hook set with SetWindowsHookEx is kept (handle i + 1 is
 * standin_hooks[i]); each key sent with SendInput is logged ("SendInput A down") and then passed to
 * the low-level keyboard hooks (WH_KEYBOARD_LL), the newest first, each reaching the one set before
 * it through CallNextHookEx, as Windows does with injected input. */
typedef intptr_t (*standin_hookproc)(int code, intptr_t wparam, intptr_t lparam);
static struct { int id; unsigned seq; standin_hookproc proc; } standin_hooks[32];
static unsigned standin_hook_seq;

/* The hook of kind id set last before sequence number below (0: the newest of all); -1 if none. */
static int hook_before(int id, unsigned below)
{
    int best = -1;
    for (int i = 0; i < 32; i++)
        if (standin_hooks[i].proc && standin_hooks[i].id == id && (!below || standin_hooks[i].seq < below)
            && (best < 0 || standin_hooks[i].seq > standin_hooks[best].seq))
            best = i;
    return best;
}

/* 001 CCWin: low-level mouse hooks (WH_MOUSE_LL, 14). While one is set, a thread of the stand-in
 * watches the X pointer on a connection of its own and passes each move, press and release to the
 * hooks (MSLLHOOKSTRUCT in lParam), the newest first. A press of buttons 1-3 reaches the hooks before
 * any window gets it, as on Windows: a passive grab on the root window freezes the pointer at the
 * press until the hooks have run, and then the press is replayed. A right click is held back whole
 * and sent on with XTest after the hooks have seen its release, so its release comes first too (a
 * right drag is not passed on; without libXtst the right press is replayed like the others). Moves,
 * other releases, and presses while another client holds a grab are found by polling the pointer
 * every 2 ms, so they reach the hooks that much late. The hooks run on that thread, not on the
 * thread that set them, and there is no wheel or X button message. */
typedef struct {
    int type; unsigned long serial; int send_event; void *display;
    unsigned long window, root, subwindow, time;
    int x, y, x_root, y_root; unsigned state, button; int same_screen;
} standin_xbutton;

static pthread_mutex_t mouse_watch_lock = PTHREAD_MUTEX_INITIALIZER;
static int mouse_watch_running;

static void mouse_send(int x, int y, intptr_t msg, unsigned long time)
{
    struct { int32_t x, y; uint32_t data, flags, time; uintptr_t extra; } data = { x, y, 0, 0, (uint32_t)time, 0 };
    int h = hook_before(14, 0);
    standin_hookproc proc = h >= 0 ? standin_hooks[h].proc : NULL;
    if (proc)
        proc(0, msg, (intptr_t)&data);
}

static void *mouse_watch(void *unused)
{
    static const intptr_t down[4] = { 0, 0x201, 0x207, 0x204 }; /* WM_LBUTTONDOWN, MBUTTON, RBUTTON; up is + 1 */
    void *(*open_display)(const char *) = (void *(*)(const char *))own_x11("XOpenDisplay");
    unsigned long (*root_of)(void *) = (unsigned long (*)(void *))own_x11("XDefaultRootWindow");
    int (*grab)(void *, unsigned, unsigned, unsigned long, int, unsigned, int, int, unsigned long, unsigned long) =
        (int (*)(void *, unsigned, unsigned, unsigned long, int, unsigned, int, int, unsigned long, unsigned long))own_x11("XGrabButton");
    int (*ungrab)(void *, unsigned, unsigned, unsigned long) = (int (*)(void *, unsigned, unsigned, unsigned long))own_x11("XUngrabButton");
    int (*pending)(void *) = (int (*)(void *))own_x11("XPending");
    int (*next)(void *, void *) = (int (*)(void *, void *))own_x11("XNextEvent");
    int (*allow)(void *, int, unsigned long) = (int (*)(void *, int, unsigned long))own_x11("XAllowEvents");
    int (*query)(void *, unsigned long, unsigned long *, unsigned long *, int *, int *, int *, int *, unsigned *) =
        (int (*)(void *, unsigned long, unsigned long *, unsigned long *, int *, int *, int *, int *, unsigned *))own_x11("XQueryPointer");
    int (*sync)(void *, int) = (int (*)(void *, int))own_x11("XSync");
    int (*close_display)(void *) = (int (*)(void *))own_x11("XCloseDisplay");
    void *xtst = dlopen("libXtst.so.6", RTLD_NOW);
    int (*fake)(void *, unsigned, int, unsigned long) = xtst ? (int (*)(void *, unsigned, int, unsigned long))dlsym(xtst, "XTestFakeButtonEvent") : NULL;
    void *d = open_display && root_of && grab && ungrab && pending && next && allow && query && sync && close_display ? open_display(NULL) : NULL;
    unsigned long root = d ? root_of(d) : 0, r, c;
    int x = 0, y = 0, lx, ly, wx, wy, held = 0, b;
    unsigned mask = 0, shown;
    long ev[24];
    if (d) {
        for (b = 1; b <= 3; b++) /* AnyModifier; ButtonPress|ButtonRelease; pointer GrabModeSync */
            grab(d, b, 1u << 15, root, 0, (1 << 2) | (1 << 3), 0, 1, 0, 0);
        sync(d, 0);
        query(d, root, &r, &c, &x, &y, &wx, &wy, &mask);
    }
    shown = mask & (7u << 8);
    lx = x; ly = y;
    for (;;) {
        pthread_mutex_lock(&mouse_watch_lock);
        if (!d || hook_before(14, 0) < 0) {
            mouse_watch_running = 0;
            pthread_mutex_unlock(&mouse_watch_lock);
            break;
        }
        pthread_mutex_unlock(&mouse_watch_lock);
        while (pending(d) > 0) {
            standin_xbutton *e = (standin_xbutton *)ev;
            unsigned bit;
            next(d, ev);
            if ((e->type != 4 && e->type != 5) || e->button < 1 || e->button > 3)
                continue;
            bit = 1u << (7 + e->button);
            if (e->x_root != lx || e->y_root != ly)
                mouse_send(lx = e->x_root, ly = e->y_root, 0x200, e->time);
            if (e->type == 4) { /* ButtonPress: the pointer is frozen until XAllowEvents */
                if (!(shown & bit))
                    mouse_send(lx, ly, down[e->button], e->time);
                shown |= bit;
                held = e->button == 3 && fake;
                allow(d, held ? 0 : 2, e->time); /* AsyncPointer: keep the grab; ReplayPointer: pass the press on */
            } else if (held && e->button == 3) { /* the held right click's release */
                mouse_send(lx, ly, down[3] + 1, e->time);
                shown &= ~bit;
                held = 0;
                ungrab(d, 3, 1u << 15, root);
                fake(d, 3, 1, 0);
                fake(d, 3, 0, 0);
                sync(d, 0);
                grab(d, 3, 1u << 15, root, 0, (1 << 2) | (1 << 3), 0, 1, 0, 0);
                sync(d, 0);
            }
        }
        if (query(d, root, &r, &c, &x, &y, &wx, &wy, &mask)) {
            if (x != lx || y != ly)
                mouse_send(lx = x, ly = y, 0x200, 0);
            for (b = 1; b <= 3; b++) {
                unsigned bit = 1u << (7 + b);
                if ((mask & bit) && !(shown & bit))
                    mouse_send(x, y, down[b], 0);
                else if (!(mask & bit) && (shown & bit) && !(held && b == 3))
                    mouse_send(x, y, down[b] + 1, 0);
                else
                    continue;
                shown ^= bit;
            }
        }
        struct timespec pause = { 0, 2000000 };
        nanosleep(&pause, NULL);
    }
    if (d) {
        for (b = 1; b <= 3; b++)
            ungrab(d, b, 1u << 15, root);
        close_display(d);
    }
    return NULL;
}

/* Starts the watching thread unless it runs; it ends when no mouse hook is left. */
static void mouse_watch_start(void)
{
    pthread_t thread;
    pthread_mutex_lock(&mouse_watch_lock);
    if (!mouse_watch_running && pthread_create(&thread, NULL, mouse_watch, NULL) == 0) {
        mouse_watch_running = 1;
        pthread_detach(thread);
    }
    pthread_mutex_unlock(&mouse_watch_lock);
}

intptr_t SetWindowsHookExA(int id, standin_hookproc proc, intptr_t module, uint32_t thread)
{
    for (int i = 0; i < 32; i++)
        if (!standin_hooks[i].proc) {
            standin_hooks[i].id = id;
            standin_hooks[i].seq = ++standin_hook_seq;
            standin_hooks[i].proc = proc;
            standin_log("SetWindowsHookEx %d hook %d", id, i + 1);
            if (id == 14) /* WH_MOUSE_LL */
                mouse_watch_start();
            return i + 1;
        }
    return 0;
}

int UnhookWindowsHookEx(intptr_t hook)
{
    int i = (int)hook - 1;
    if (i < 0 || i >= 32 || !standin_hooks[i].proc)
        return 0;
    standin_hooks[i].proc = NULL;
    standin_log("UnhookWindowsHookEx hook %d", i + 1);
    return 1;
}

intptr_t CallNextHookEx(intptr_t hook, int code, intptr_t wparam, intptr_t lparam)
{
    int i = (int)hook - 1, next;
    if (i < 0 || i >= 32 || !standin_hooks[i].proc)
        return 0;
    next = hook_before(standin_hooks[i].id, standin_hooks[i].seq);
    return next < 0 ? 0 : standin_hooks[next].proc(code, wparam, lparam);
}

typedef struct {
    uint32_t type;
    union {
        struct { int32_t dx, dy; uint32_t data, flags, time; uintptr_t extra; } mi;
        struct { uint16_t vk, scan; uint32_t flags, time; uintptr_t extra; } ki;
    } u;
} standin_input;

static void key_name(unsigned vk, char *buf, size_t size)
{
    static const struct { unsigned vk; const char *name; } names[] = {
        {8, "Back"}, {9, "Tab"}, {13, "Enter"}, {16, "Shift"}, {17, "Ctrl"}, {18, "Alt"},
        {20, "CapsLock"}, {27, "Esc"}, {32, "Space"}, {0xA0, "LShift"}, {0xA1, "RShift"},
        {0xA2, "LCtrl"}, {0xA3, "RCtrl"}, {0xA4, "LAlt"}, {0xA5, "RAlt"}};
    for (size_t i = 0; i < sizeof names / sizeof names[0]; i++)
        if (names[i].vk == vk) {
            snprintf(buf, size, "%s", names[i].name);
            return;
        }
    if ((vk >= '0' && vk <= '9') || (vk >= 'A' && vk <= 'Z'))
        snprintf(buf, size, "%c", (char)vk);
    else
        snprintf(buf, size, "0x%02X", vk);
}

/* Returns the number of inputs sent; 0 when cbSize is not the size of INPUT, as on Windows. */
uint32_t SendInput(uint32_t count, const void *inputs, int size)
{
    static int alt_down;
    uint32_t n;
    if (size != (int)sizeof(standin_input))
        return 0;
    for (n = 0; n < count; n++) {
        const standin_input *in = (const standin_input *)((const char *)inputs + (size_t)n * size);
        char name[16];
        if (in->type != 1) { /* INPUT_KEYBOARD */
            standin_log("SendInput type %u", in->type);
            continue;
        }
        int up = (in->u.ki.flags & 2) != 0; /* KEYEVENTF_KEYUP */
        unsigned vk = in->u.ki.vk;
        key_name(vk, name, sizeof name);
        standin_log("SendInput %s %s", name, up ? "up" : "down");
        int alt = vk == 18 || vk == 0xA4 || vk == 0xA5;
        if (alt)
            alt_down = !up;
        /* KBDLLHOOKSTRUCT; flags LLKHF_INJECTED, LLKHF_UP. WM_SYSKEY* while Alt is down. */
        struct { uint32_t vk, scan, flags, time; uintptr_t extra; } data =
            { vk, in->u.ki.scan, 0x10u | (up ? 0x80u : 0), in->u.ki.time, in->u.ki.extra };
        int h = hook_before(13, 0); /* WH_KEYBOARD_LL */
        if (h >= 0)
            standin_hooks[h].proc(0, (up ? 0x101 : 0x100) + (alt_down || alt ? 4 : 0), (intptr_t)&data);
    }
    return n;
}

/* 002 CommonHelper WinAPI, 006 KeyBoardHelper: windows of the table, found by point, parent,
 * class and title, and enumerated (EnumChildWindows: all descendants, each followed by its own). */
typedef int (*standin_enum_proc)(intptr_t hwnd, intptr_t lparam);

static int windows_under(intptr_t parent, intptr_t *out, int count, int n)
{
    for (int i = 0; i < n && count < 128; i++)
        if (standin_windows[i].parent == parent && standin_windows[i].handle != parent) {
            out[count++] = standin_windows[i].handle;
            if (parent)
                count = windows_under(standin_windows[i].handle, out, count, n);
        }
    return count;
}

/* The handles are copied before the callbacks run managed code. */
static int windows_enum(intptr_t parent, standin_enum_proc proc, intptr_t lparam)
{
    intptr_t handles[128];
    int n = windows_under(parent == STANDIN_DESKTOP ? 0 : parent, handles, 0, windows_load());
    for (int i = 0; i < n; i++)
        if (!proc(handles[i], lparam))
            break;
    return 1;
}

int EnumWindows(standin_enum_proc proc, intptr_t lparam) { return windows_enum(0, proc, lparam); }
int EnumChildWindows(intptr_t parent, standin_enum_proc proc, intptr_t lparam)
{
    return parent ? windows_enum(parent, proc, lparam) : 0;
}

int IsWindow(intptr_t hwnd) { return window_find(hwnd) != NULL; }

intptr_t GetParent(intptr_t hwnd)
{
    standin_window *w = window_find(hwnd);
    return w ? w->parent : 0;
}

/* The deepest window of the table whose rectangle (screen coordinates) holds the point. */
intptr_t WindowFromPoint(int64_t packed)
{
    int x = (int)(int32_t)(packed & 0xFFFFFFFF), y = (int)(int32_t)(packed >> 32);
    int n = windows_load();
    intptr_t found = 0;
    for (int i = 0; i < n; i++) {
        standin_window *w = &standin_windows[i];
        if (w->parent == found && w->handle != found && x >= w->left && x < w->right && y >= w->top && y < w->bottom) {
            found = w->handle;
            i = -1; /* then among its children */
        }
    }
    return found;
}

static int copy_text(const char *text, char *buf, int max)
{
    return max > 0 ? snprintf(buf, max, "%s", text) >= max ? max - 1 : (int)strlen(buf) : 0;
}

int GetClassNameA(intptr_t hwnd, char *buf, int max)
{
    standin_window *w = window_find(hwnd);
    return w ? copy_text(w->cls, buf, max) : 0;
}

int GetWindowTextA(intptr_t hwnd, char *buf, int max)
{
    standin_window *w = window_find(hwnd);
    return w ? copy_text(w->title, buf, max) : 0;
}

/* ==== gdi32 ==== */

/* Nothing is drawn: CLR_INVALID. */
uint32_t SetPixel(intptr_t hdc, int x, int y, uint32_t color) { return 0xFFFFFFFF; }

/* 001 CCWin: memory device contexts made from the display DC, as ImageDc makes them (CreateDCA("DISPLAY"),
 * CreateCompatibleDC, CreateCompatibleBitmap, SelectObject). Under Mono such a DC is a GDI+ graphics on a
 * transparent 32-bit bitmap as large as the X screen (the bitmap selected into it only names the part the
 * caller uses), which Graphics.FromHdc takes. BitBlt draws the part of its bitmap over the target DC, a
 * GDI+ graphics too (alpha blended, so what is left transparent does not cover the target); ExcludeClipRect
 * cuts a rectangle out of the clip of such a DC or of an own window's DC. Any other DC or bitmap (none
 * when not under Mono) answers zero, so nothing is selected or copied. */
#define STANDIN_DISPLAY_DC ((intptr_t)0xD15D)
#define STANDIN_BITMAP ((intptr_t)0xB17B)
static struct { intptr_t graphics; void *bitmap; } mem_dcs[16];
static pthread_mutex_t mem_dcs_lock = PTHREAD_MUTEX_INITIALIZER;

static int mem_dc_find(intptr_t hdc)
{
    for (int i = 0; hdc && i < 16; i++)
        if (mem_dcs[i].graphics == hdc)
            return i;
    return -1;
}

intptr_t CreateDCA(const char *driver, const char *device, const char *output, intptr_t mode)
{
    return driver && !strcasecmp(driver, "DISPLAY") && own_display() ? STANDIN_DISPLAY_DC : 0;
}

intptr_t CreateCompatibleDC(intptr_t hdc)
{
    int (*width)(void *, int) = (int (*)(void *, int))own_x11("XDisplayWidth");
    int (*height)(void *, int) = (int (*)(void *, int))own_x11("XDisplayHeight");
    int (*create)(int, int, int, int, void *, void **) = (int (*)(int, int, int, int, void *, void **))own_gdiplus("GdipCreateBitmapFromScan0");
    int (*context)(void *, void **) = (int (*)(void *, void **))own_gdiplus("GdipGetImageGraphicsContext");
    int (*dispose)(void *) = (int (*)(void *))own_gdiplus("GdipDisposeImage");
    void *bitmap = NULL, *graphics = NULL;
    int i;
    if (hdc != STANDIN_DISPLAY_DC || !width || !height || !create || !context || !dispose)
        return 0;
    if (create(width(own_display(), 0), height(own_display(), 0), 0, 0x26200A /* PixelFormat32bppARGB */, NULL, &bitmap) != 0)
        return 0;
    if (context(bitmap, &graphics) != 0) {
        dispose(bitmap);
        return 0;
    }
    pthread_mutex_lock(&mem_dcs_lock);
    for (i = 0; i < 16 && mem_dcs[i].graphics; i++)
        ;
    if (i < 16) {
        mem_dcs[i].graphics = (intptr_t)graphics;
        mem_dcs[i].bitmap = bitmap;
    }
    pthread_mutex_unlock(&mem_dcs_lock);
    if (i < 16)
        return (intptr_t)graphics;
    ((int (*)(void *))own_gdiplus("GdipDeleteGraphics"))(graphics);
    dispose(bitmap);
    return 0;
}

intptr_t CreateCompatibleBitmap(intptr_t hdc, int width, int height)
{
    return hdc == STANDIN_DISPLAY_DC && width > 0 && height > 0 ? STANDIN_BITMAP : 0;
}

intptr_t SelectObject(intptr_t hdc, intptr_t object) { return mem_dc_find(hdc) >= 0 && object ? STANDIN_BITMAP : 0; }
int DeleteObject(intptr_t object) { return object != 0; }

int DeleteDC(intptr_t hdc)
{
    int i;
    pthread_mutex_lock(&mem_dcs_lock);
    i = mem_dc_find(hdc);
    if (i >= 0) {
        ((int (*)(void *))own_gdiplus("GdipDeleteGraphics"))((void *)mem_dcs[i].graphics);
        ((int (*)(void *))own_gdiplus("GdipDisposeImage"))(mem_dcs[i].bitmap);
        mem_dcs[i].graphics = 0;
    }
    pthread_mutex_unlock(&mem_dcs_lock);
    return hdc != 0;
}

int BitBlt(intptr_t hdc, int x, int y, int cx, int cy, intptr_t src, int x1, int y1, uint32_t rop)
{
    int (*draw)(void *, void *, int, int, int, int, int, int, int, int, int, void *, void *, void *) =
        (int (*)(void *, void *, int, int, int, int, int, int, int, int, int, void *, void *, void *))own_gdiplus("GdipDrawImageRectRectI");
    int i = mem_dc_find(src);
    if (i < 0 || !hdc || hdc == STANDIN_DISPLAY_DC || !draw)
        return 0;
    return draw((void *)hdc, mem_dcs[i].bitmap, x, y, cx, cy, x1, y1, cx, cy, 2 /* UnitPixel */, NULL, NULL, NULL) == 0;
}

int ExcludeClipRect(intptr_t hdc, int left, int top, int right, int bottom)
{
    int (*clip)(void *, int, int, int, int, int) = (int (*)(void *, int, int, int, int, int))own_gdiplus("GdipSetClipRectI");
    int own = mem_dc_find(hdc) >= 0;
    for (int i = 0; hdc && !own && i < 32; i++)
        own = own_dcs[i] == hdc;
    if (!own || !clip || clip((void *)hdc, left, top, right - left, bottom - top, 4 /* CombineModeExclude */) != 0)
        return 0; /* ERROR */
    return 3; /* COMPLEXREGION */
}

/* WM_ERASEBKGND sent to an own window with a memory DC: the DC (within its clip) takes the window's
 * BackColor, as the default erase does. Returns 1 when erased. */
static int own_erase(intptr_t hwnd, intptr_t hdc)
{
    void *(*get_class)(void *) = (void *(*)(void *))dlsym(RTLD_DEFAULT, "mono_object_get_class");
    void *(*unbox)(void *) = (void *(*)(void *))dlsym(RTLD_DEFAULT, "mono_object_unbox");
    void *(*method)(void *, const char *, int) = (void *(*)(void *, const char *, int))dlsym(RTLD_DEFAULT, "mono_class_get_method_from_name");
    void *(*invoke)(void *, void *, void **, void **) = (void *(*)(void *, void *, void **, void **))dlsym(RTLD_DEFAULT, "mono_runtime_invoke");
    int (*clear)(void *, uint32_t) = (int (*)(void *, uint32_t))own_gdiplus("GdipGraphicsClear");
    void *color, *to_argb, *argb, *exc = NULL;
    if (mem_dc_find(hdc) < 0 || !get_class || !unbox || !method || !invoke || !clear)
        return 0;
    if (!(color = own_call(own_control(hwnd), "get_BackColor", 0, NULL)) || !(to_argb = method(get_class(color), "ToArgb", 0)))
        return 0;
    argb = invoke(to_argb, unbox(color), NULL, &exc);
    return !exc && argb && clear((void *)hdc, *(uint32_t *)unbox(argb)) == 0;
}

/* 002 CommonHelper GdiHelper: the clip region selected into a device context (a GDI+ graphics and
 * region of libgdiplus under Mono) gives the clip box; a PatBlt is not drawn but logged to calls.log. */
static intptr_t clip_dc, clip_region;

int SelectClipRgn(intptr_t hdc, intptr_t region)
{
    clip_dc = hdc;
    clip_region = region;
    return region ? 2 : 1; /* SIMPLEREGION, NULLREGION */
}

int GetClipBox(intptr_t hdc, int *rect)
{
    int (*bounds)(void *, void *, float *) = (int (*)(void *, void *, float *))own_gdiplus("GdipGetRegionBounds");
    float r[4];
    rect[0] = rect[1] = rect[2] = rect[3] = 0;
    if (!hdc || hdc != clip_dc || !clip_region || !bounds || bounds((void *)clip_region, (void *)hdc, r) != 0)
        return 0; /* ERROR */
    rect[0] = (int)r[0]; rect[1] = (int)r[1]; rect[2] = (int)(r[0] + r[2]); rect[3] = (int)(r[1] + r[3]);
    return 2;
}

int PatBlt(intptr_t hdc, int x, int y, int width, int height, uint32_t rop)
{
    standin_log("PatBlt %d %d %d %d 0x%06X", x, y, width, height, rop);
    return hdc != 0;
}

intptr_t CreateSolidBrush(uint32_t color) { return 0; }

/* ==== winspool.drv ==== */

/* A print queue: the job's bytes land in "<printer>.prn" in the folder, appended. */
int OpenPrinterA(const char *name, intptr_t *printer, void *defaults)
{
    char file[512];
    snprintf(file, sizeof file, "%s.prn", name);
    *printer = handle_open(file);
    return *printer != -1;
}

int StartDocPrinterA(intptr_t printer, uint32_t level, void *doc) { return handle_file(printer) ? 1 : 0; }
int StartPagePrinter(intptr_t printer) { return handle_file(printer) != NULL; }

int WritePrinter(intptr_t printer, const void *buf, uint32_t count, uint32_t *written)
{
    return handle_write(printer, buf, (int)count, (int *)written);
}

int EndPagePrinter(intptr_t printer) { return handle_file(printer) != NULL; }
int EndDocPrinter(intptr_t printer) { return handle_file(printer) != NULL; }
int ClosePrinter(intptr_t printer) { return handle_close(printer); }

/* No spooler sends change notifications here: INVALID_HANDLE_VALUE, and no change. */
intptr_t FindFirstPrinterChangeNotification(intptr_t printer, uint32_t flags, uint32_t options, void *notify_options)
{
    return -1;
}

int FindNextPrinterChangeNotification(intptr_t change, uint32_t *what, void *notify_options, void *notify_info)
{
    if (what)
        *what = 0;
    return 0;
}

/* ==== other DLLs ==== */

/* comctl32 (001 CCWin): no image list holds an icon here. */
intptr_t ImageList_GetIcon(intptr_t list, int index, uint32_t flags) { return 0; }
