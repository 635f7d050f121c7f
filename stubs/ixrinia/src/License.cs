// Stand-in for the session engine (ixrinia.*) that obderio runs on: its licence. It always refuses:
// no thin-client sessions are allowed and there is no web-service support; no setting, switch or date changes that.
using System;
using System.Diagnostics;
using ixrinia.Utilities;

namespace ixrinia.License
{
    public enum ProductType { Custom, Engage, Enterprise, Plus }

    public class LicenseException : Exception
    {
        public LicenseException(string message) : base(message) { }
    }

    public interface ILicense
    {
        ProductType ProductType { get; }
        bool IsWebServiceSupportAllowed { get; }
    }

    public interface IServerLocalLicense : ILicense
    {
        int ThinClientAllowedSessions { get; }
    }

    public interface ILicenseProvider
    {
        ILicense License { get; set; }
    }

    public class LicenseProvider : ILicenseProvider
    {
        public ILicense License { get; set; }
    }

    public interface ILicenseRemoteHost { }

    /// <summary>No licence server to share licences with.</summary>
    public class NullLicenseRemoteHost : ILicenseRemoteHost { }

    /// <summary>The licence this machine holds: none, so nothing is allowed.</summary>
    public class RefusedLicense : IServerLocalLicense
    {
        public RefusedLicense(ProductType productType)
        {
            ProductType = productType;
        }

        public ProductType ProductType { get; }
        public int ThinClientAllowedSessions => 0;
        public bool IsWebServiceSupportAllowed => false;
    }

    /// <summary>Makes the local licence of a product from the licence store.</summary>
    public class LicenseFactory
    {
        private readonly Func<ProductType, ILicense> m_CreateLocalLicense;

        public LicenseFactory(ProductType productType, Registry registry, Func<ProductType, ILicense> createLocalLicense, Func<string, ILicense> createRemoteLicense, Func<string, ILicense> createFileLicense)
        {
            ProductType = productType;
            m_CreateLocalLicense = createLocalLicense;
        }

        public ProductType ProductType { get; }

        public ILicense CreateLocalLicense()
        {
            return m_CreateLocalLicense(ProductType);
        }

        /// <summary>The licence store is not on this machine: the licence made refuses everything.</summary>
        public static ILicense CreateProtectionPlusLocalLicense(ProductType productType)
        {
            return new RefusedLicense(productType);
        }
    }

    /// <summary>The licence of a developer installation, taken from the factory's local licence.</summary>
    public class ObdeRioDeveloperLicense : IServerLocalLicense
    {
        private readonly ILicense m_LocalLicense;

        public ObdeRioDeveloperLicense(ProductType productType, LicenseFactory licenseFactory)
        {
            ProductType = productType;
            m_LocalLicense = licenseFactory.CreateLocalLicense();
        }

        public ProductType ProductType { get; }
        public int ThinClientAllowedSessions => (m_LocalLicense as IServerLocalLicense)?.ThinClientAllowedSessions ?? 0;
        public bool IsWebServiceSupportAllowed => m_LocalLicense.IsWebServiceSupportAllowed;
    }

    public class VersionInformation
    {
        private readonly ILicense m_License;

        public VersionInformation(ILicense license)
        {
            m_License = license;
        }

        public void WriteVersionToTrace()
        {
            Trace.WriteLine(string.Format("Session engine stand-in {0}, product {1}, thin-client sessions allowed: {2}, web services: {3}.",
                typeof(VersionInformation).Assembly.GetName().Version, m_License?.ProductType,
                (m_License as IServerLocalLicense)?.ThinClientAllowedSessions ?? 0, m_License?.IsWebServiceSupportAllowed ?? false));
        }
    }
}
