/* Stand-in for the two Windows console calls that PSXService makes: kernel32.dll GetConsoleWindow
 * and user32.dll IsWindowVisible. Mono maps both DLL names to this libkernel32.so through the
 * <dllmap> entries in PSXService.exe.config. Here the console "window" is the terminal the process
 * writes to: GetConsoleWindow answers a handle when standard output or error is a terminal, and
 * NULL otherwise; IsWindowVisible tells whether such a handle was given. */
#include <stdint.h>
#include <unistd.h>

void *GetConsoleWindow(void)
{
	if (isatty(STDOUT_FILENO)) return (void *)(intptr_t)(STDOUT_FILENO + 1);
	if (isatty(STDERR_FILENO)) return (void *)(intptr_t)(STDERR_FILENO + 1);
	return NULL;
}

int IsWindowVisible(void *hWnd)
{
	return hWnd != NULL;
}
