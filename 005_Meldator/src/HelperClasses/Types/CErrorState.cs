/*
 * Pairs an error flag with a message; the parameterless constructor describes the no-error state
 * with an empty message.
 */
namespace Meldator.HelperClasses.Types
{
    internal class CErrorState
    {
        public bool IsError { get; set; }
        public string Message { get; set; }
        public CErrorState(bool bIsError, string sMessage)
        {
            IsError = bIsError;
            Message = sMessage;
        }

        public CErrorState()
        {
            IsError = false;
            Message = string.Empty;
        }
    }
}
