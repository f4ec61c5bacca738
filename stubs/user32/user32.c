/*
 * Stand-in for the Windows user32 window calls the programs make, built as libuser32.so for mono.
 * Under mono there is no Win32 window behind a handle: each call does nothing and returns what
 * Windows returns for a window it doesn't know.
 */
#include <stdint.h>

int ShowScrollBar(void *hWnd, int bar, int show) { return 0; }

int ReleaseCapture(void) { return 1; }

int PostMessage(void *hWnd, int msg, uintptr_t wParam, uintptr_t lParam) { return 0; }

unsigned int GetClassLongPtr(void *hWnd, int index) { return 0; }

unsigned int SetClassLongPtr(void *hWnd, int index, unsigned int value) { return 0; }
