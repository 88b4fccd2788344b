/*
 * Stand-in for the Windows API calls that the program makes (user32's system menu, wininet's
 * cache), for Mono on machines without Windows. Mono finds it through the dllmap entries of
 * OGSNET.exe.config and OGSNETPlugins.dll.config. Each window's system menu keeps its items here,
 * as Windows keeps them; nothing draws them, as no system menu is shown by Mono's window driver.
 */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

struct menu_item { int flags; int id; char *text; };
struct menu { intptr_t window; int count; struct menu_item *items; };

static struct menu *menus;
static int menu_count;

/* The menu handle is the index of the window's menu, plus one, so that 0 stays "no menu". */
intptr_t GetSystemMenu(intptr_t window, int revert)
{
	int i;
	for (i = 0; i < menu_count; i++)
		if (menus[i].window == window)
			break;
	if (i == menu_count) {
		menus = realloc(menus, sizeof(struct menu) * (menu_count + 1));
		menus[menu_count].window = window;
		menus[menu_count].count = 0;
		menus[menu_count].items = NULL;
		menu_count++;
	}
	if (revert) {
		menus[i].count = 0;
		return 0;
	}
	return i + 1;
}

static struct menu *find_menu(intptr_t menu)
{
	return (menu >= 1 && menu <= menu_count) ? &menus[menu - 1] : NULL;
}

int GetMenuItemCount(intptr_t menu)
{
	struct menu *m = find_menu(menu);
	return m ? m->count : -1;
}

/* The program inserts by position (MF_BYPOSITION); a position past the end appends. */
int InsertMenu(intptr_t menu, int position, int flags, int id, const char *text)
{
	struct menu *m = find_menu(menu);
	if (!m)
		return 0;
	if (position < 0 || position > m->count)
		position = m->count;
	m->items = realloc(m->items, sizeof(struct menu_item) * (m->count + 1));
	memmove(&m->items[position + 1], &m->items[position], sizeof(struct menu_item) * (m->count - position));
	m->items[position].flags = flags;
	m->items[position].id = id;
	m->items[position].text = strdup(text ? text : "");
	m->count++;
	return 1;
}

/* The stand-in browser engine keeps no cache, so there is never an entry to delete. */
int DeleteUrlCacheEntry(const uint16_t *url)
{
	return 0;
}
