/*
 * Work a session's request handler does: read the display state, apply input, run a script
 * function and play a named transaction with string arguments.
 */
namespace obderio.Web
{
    public interface ISessionRequestHandler
    {
        DisplayState GetDisplayState();
        void ProcessInput(ActionConversionResult action);
        object RunScript(string scriptName, string functionName, object[] arguments);
        string[] PlayTransaction(string transactionName, string[] inArguments);
    }
}
