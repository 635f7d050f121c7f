/*
 * States of a session's worker thread, from executing and waiting for input to exited.
 */
namespace obderio.Web
{
    public enum SessionThreadState
    {
        None,
        Aborted,
        Executing,
        Exiting,
        Exited,
        WaitingForInput
    }
}
