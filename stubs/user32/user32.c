/* Stand-in for user32.dll SendMessage, which the map-mode tool window uses to send WM_COMMAND
 * to the frame window. There is no native window to receive it: the message is dropped. */
int SendMessage(int hwnd, unsigned int msg, long long wParam, long long lParam) { return 0; }
