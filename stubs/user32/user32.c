/*
 * Stand-in for the two Windows user interface calls of User32.dll that WhisperForm's Load handler
 * makes to take items off its window menu; these machines have no User32.dll. It is built into
 * libUser32.so beside xbot.exe, where Mono finds it for [DllImport("User32.dll")]. An X11 window
 * has no such menu, so nothing is removed: GetSystemMenu answers 0 and RemoveMenu reports success.
 * Without it the calls throw inside Load, and Mono then fails to show the window.
 */
int GetSystemMenu(int hWnd, int bRevert)
{
	return 0;
}

int RemoveMenu(int hMenu, int nPosition, int wFlags)
{
	return 1;
}
