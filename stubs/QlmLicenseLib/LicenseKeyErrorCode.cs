// Stand-in for the licence library QlmLicenseLib, written from its callers (010 uctActivateLicence
// bit-tests these with OPI.Validator.isTrue(value, flag) = (value & flag) == flag). The stand-in
// ALWAYS REFUSES: the only status it ever reports is INVALID_KEY.
using System;

namespace QlmLicenseLib
{
    /// <summary>
    /// Key validation result flags. Each member is its own bit and none is 0 (a 0 flag would pass
    /// every bit test). 512 is left out: 010 Product tests it as LICENSE_STATUS_DEMO.
    /// </summary>
    [Flags]
    public enum LicenseKeyErrorCode
    {
        VALID_KEY = 1,
        INVALID_KEY = 2,
        INVALID_SIGNATURE = 4,
        BAD_SIGNATURE_ALGORITHM = 8,
        MISMATCH_COMPUTER_KEY = 16,
        MISMATCH_COMPUTER_NAME = 32,
        SUBSCRIPTION_EXPIRED = 64,
        VALID_COMPUTER_KEY = 128,
        OFFLINE_ACTIVATION_KEY_NOT_RECEIVED = 256,
    }
}
