/* Stand-in for user32.dll SendMessage, which the map-mode tool window uses to send WM_COMMAND
 * to the frame window. The frame's stand-in sets its window procedure here and gets the message;
 * with none set the message is dropped. */
typedef int (*FrameWindowProc)(int hwnd, unsigned int msg, long long wParam, long long lParam);
static FrameWindowProc frame_proc;
void SetFrameWindowProc(FrameWindowProc proc) { frame_proc = proc; }
int SendMessage(int hwnd, unsigned int msg, long long wParam, long long lParam) { return frame_proc ? frame_proc(hwnd, msg, wParam, lParam) : 0; }
