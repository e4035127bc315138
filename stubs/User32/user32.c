/* Stand-in for the Windows user32 window-style calls the program makes (GetWindowLong /
 * SetWindowLong, used with GWL_STYLE to mark a window disabled), as a shared library that
 * Mono loads through the dllmap in CymeLix.exe.config. It keeps each window's values per
 * handle and index: SetWindowLong stores a value and returns the one before, GetWindowLong
 * returns the stored value (0 for a window not set yet). X windows have no such style, so
 * the value does not change how the window takes input. */
#include <stdint.h>
#include <stdlib.h>

struct entry { void *hwnd; int index; int32_t value; struct entry *next; };
static struct entry *entries;

static struct entry *find(void *hwnd, int index, int add)
{
    struct entry *e;
    for (e = entries; e; e = e->next)
        if (e->hwnd == hwnd && e->index == index) return e;
    if (!add) return NULL;
    e = calloc(1, sizeof *e);
    e->hwnd = hwnd; e->index = index; e->next = entries;
    return entries = e;
}

int32_t GetWindowLong(void *hwnd, int index)
{
    struct entry *e = find(hwnd, index, 0);
    return e ? e->value : 0;
}

int32_t SetWindowLong(void *hwnd, int index, int32_t value)
{
    struct entry *e = find(hwnd, index, 1);
    int32_t before = e->value;
    e->value = value;
    return before;
}
