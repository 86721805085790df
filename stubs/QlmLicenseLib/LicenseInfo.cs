// Stand-in for the licence library QlmLicenseLib, written from its callers (010 Product,
// ClientManager, uctActivateLicence). The stand-in ALWAYS REFUSES: no result is ever parsed into
// this, so ComputerKey stays empty.
namespace InteractiveStudios.QlmLicenseLib
{
    /// <summary>What a licence server answer carries back; the callers read ComputerKey.</summary>
    public interface ILicenseInfo
    {
        string ComputerKey { get; set; }
    }

    public class LicenseInfo : ILicenseInfo
    {
        public LicenseInfo()
        {
            ComputerKey = string.Empty;
        }

        public string ComputerKey { get; set; }
    }
}
