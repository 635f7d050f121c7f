namespace obderio.App_Code
{
    /// <summary>
    /// JSON answer to an AJAX post that tells the page which action to go to next.
    /// </summary>
    public class ResultAction<T>
    {
        public ResultAction(T action)
        {
            Action = action;
        }

        public T Action { get; }
    }
}
