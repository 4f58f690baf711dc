/* Stand-in for the Windows user interface library (user32.dll, outside code that can't be had here):
   RegisterWindowMessageW as MainForm declares it. Each distinct name (compared without regard to
   case, as Windows does) gets its own message number from 0xC000 up, the same one on every call in
   the process; no other program shares them, and no message with such a number is ever sent here. */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <wctype.h>

#define MAX_NAMES 256

static uint16_t *names[MAX_NAMES];
static int count;

static int same_name(const uint16_t *a, const uint16_t *b)
{
	for (; *a && *b; a++, b++)
		if (towlower(*a) != towlower(*b))
			return 0;
	return *a == *b;
}

unsigned int RegisterWindowMessageW(const uint16_t *name)
{
	int i;
	size_t n = 0;
	if (!name || !*name)
		return 0;
	for (i = 0; i < count; i++)
		if (same_name(names[i], name))
			return 0xC000 + i;
	if (count == MAX_NAMES)
		return 0;
	while (name[n])
		n++;
	names[count] = malloc((n + 1) * sizeof(uint16_t));
	if (!names[count])
		return 0;
	memcpy(names[count], name, (n + 1) * sizeof(uint16_t));
	return 0xC000 + count++;
}
