/*
 * Exposes HTTP settings and statistics, with a call that writes the statistics.
 */
namespace obderio.Web.Configuration
{
    public interface IConfigurationProvider
    {
        HttpSettings Settings { get; }
        Stats Stats { get; }
        void WriteStats();
    }
}
