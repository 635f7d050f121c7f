/*
 * Supplies credentials from the user configuration's sign-on username and password, with the plain
 * and common, synchronous and Task-returning lookups all funnelled into GetCommonCredentials; the
 * description argument plays no part in the result.
 */
using System.Threading;
using System.Threading.Tasks;
using ixrinia.Utilities;

namespace obderio.Web.Helpers
{
    /// <summary>
    /// Global Credential Provider
    /// </summary>
    public class GlobalCredentialsProvider : ICredentialsProvider
    {
        /// <summary>
        /// Stores USer configuration
        /// </summary>
        private readonly ICommonUserConfiguration m_UserConfiguration;

        public GlobalCredentialsProvider(ICommonUserConfiguration userConfiguration)
        {
            m_UserConfiguration = userConfiguration;
        }

        public bool GetCommonCredentials(string description, out Credentials credentials)
        {
            credentials = new Credentials();
            // A null configuration or a blank username yields false with default Credentials; the
            // password is not checked, so an empty one is still returned.
            if (string.IsNullOrWhiteSpace(m_UserConfiguration?.SignonUsername))
            {
                return false;
            }
            credentials = new Credentials(m_UserConfiguration.SignonUsername, m_UserConfiguration.SignonPassword);
            return true;
        }

        public bool GetCredentials(string description, out Credentials credentials)
        {
            return GetCommonCredentials(description, out credentials);
        }

        public Task<Credentials?> GetCommonCredentialsAsync(string description, CancellationToken cancellationToken)
        {
            Credentials credentials = new Credentials();
            // The result is computed synchronously and wrapped in a completed task, null when no
            // username is configured; the cancellation token is not consulted.
            return GetCommonCredentials(description, out credentials) ? Task.FromResult(new Credentials?(credentials)) : Task.FromResult(default(Credentials?));
        }

        public Task<Credentials?> GetCredentialsAsync(string description, CancellationToken cancellationToken)
        {
            return GetCommonCredentialsAsync(description, cancellationToken);
        }
    }
}
