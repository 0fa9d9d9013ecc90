/*
 * Stand-in for the Windows sound library winmm.dll, which these machines lack. It is built into
 * libwinmm.so beside xbot.exe, where Mono finds it for Form1's [DllImport("winmm.dll")] PlaySound.
 * Nothing is played: PlaySound writes the name of the file it was asked to play to standard error
 * and reports success. Form1 declares the return as a C# long, so it is 64 bits wide here; the
 * name arrives as a char* string.
 */
#include <stdio.h>

long long PlaySound(const char *lpszName, int hModule, int dwFlags)
{
	fprintf(stderr, "PlaySound: %s\n", lpszName != NULL ? lpszName : "(null)");
	fflush(stderr);
	return 1;
}
