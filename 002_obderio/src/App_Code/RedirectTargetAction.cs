namespace obderio.App_Code
{
    /// <summary>
    /// JSON answer to an AJAX post that tells the page to leave for another address.
    /// </summary>
    public class RedirectTargetAction<T>
    {
        public RedirectTargetAction(T redirectTarget)
        {
            RedirectTarget = redirectTarget;
        }

        public T RedirectTarget { get; }
    }
}
