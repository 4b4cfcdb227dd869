/* Stand-in for the Windows power call SetThreadExecutionState (kernel32.dll), built as
   libkernel32.so so that Mono finds it for [DllImport("kernel32")]. It keeps the thread's
   execution state as Windows does and returns the previous one; nothing here can sleep. */
#define ES_CONTINUOUS 0x80000000u

static unsigned int state = ES_CONTINUOUS;

unsigned int SetThreadExecutionState(unsigned int flags)
{
    unsigned int previous = state;
    if (flags & ES_CONTINUOUS)
        state = flags;
    return previous;
}
