/* Stand-in for the Windows shell (shell32.dll, outside code that can't be had here): ShellExecuteW
   as AboutForm declares it. It opens nothing; it logs the verb and the file it was asked to open,
   one line each call, to the file named by D2P_SHELL_LOG (appended) or else to stderr, and answers
   success (a value above 32). */
#include <stdio.h>
#include <stdlib.h>
#include <stdint.h>

/* Writes a UTF-16 string (Mono marshals CharSet.Unicode as 2-byte chars) as UTF-8. */
static void put_utf16(FILE *f, const uint16_t *s)
{
	unsigned long c;
	if (!s)
		return;
	for (; *s; s++)
	{
		c = *s;
		if (c >= 0xD800 && c < 0xDC00 && s[1] >= 0xDC00 && s[1] < 0xE000)
			c = 0x10000 + ((c - 0xD800) << 10) + (*++s - 0xDC00);
		if (c < 0x80)
			fputc((int)c, f);
		else if (c < 0x800)
			fprintf(f, "%c%c", (int)(0xC0 | c >> 6), (int)(0x80 | (c & 0x3F)));
		else if (c < 0x10000)
			fprintf(f, "%c%c%c", (int)(0xE0 | c >> 12), (int)(0x80 | (c >> 6 & 0x3F)), (int)(0x80 | (c & 0x3F)));
		else
			fprintf(f, "%c%c%c%c", (int)(0xF0 | c >> 18), (int)(0x80 | (c >> 12 & 0x3F)), (int)(0x80 | (c >> 6 & 0x3F)), (int)(0x80 | (c & 0x3F)));
	}
}

void *ShellExecuteW(void *hwnd, const uint16_t *verb, const uint16_t *file, const uint16_t *parameters, const uint16_t *directory, int show)
{
	const char *path = getenv("D2P_SHELL_LOG");
	FILE *f = path && *path ? fopen(path, "a") : NULL;
	FILE *out = f ? f : stderr;
	fputs("ShellExecuteW ", out);
	put_utf16(out, verb);
	fputc(' ', out);
	put_utf16(out, file);
	fputc('\n', out);
	if (f)
		fclose(f);
	else
		fflush(stderr);
	return (void *)42;
}
