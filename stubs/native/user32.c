/* Stand-in for the Windows library user32.dll: SetFocus, for WindowActivator under Mono. */
void *SetFocus(void *hwnd)
{
    return hwnd;
}
