// Stand-in for the licence service (MelriVia.Lic), which cannot be had: it has asked and been refused, always.
// No licence, no activation, no valid expiry date; no key, setting or date turns it on.
using System;

namespace MelriVia.Lic
{
    public class QLicenseManager
    {
        public delegate void LicenseDeletedEventHandler(object sender, EventArgs e);

        public event LicenseDeletedEventHandler LicenseDeleted { add { } remove { } }

        public static QLicenseManager GetInstance { get; } = new QLicenseManager();

        public bool IsInitialized => true;
        public bool IsActivated => false;
        public bool IsLicenseExpirationDateValid => false;
        public string LicensePrefix => "";
        public DateTime LicenseExpirationDate => DateTime.MinValue;

        public bool CheckLicensed() => false;
        public bool IsLicenseActivated() => false;
        public string GetErrInfo() => "No licence: the licence service refused.";
        public void RefreshExpiryDate() { }
        public void SetDisabled() { }
    }

    public enum LicenseInfoType { NONE, TRIAL }

    public class LICENSEINFO
    {
        public LicenseInfoType Type;
        public string UserId = "", EntityId = "";
        public DateTime Generated = DateTime.MinValue;
    }

    public static class LicenseManager
    {
        public static LicenseInfoType GetLicenseType() => LicenseInfoType.NONE;
        public static LICENSEINFO GetLicenseInfo(LicenseInfoType type) => new LICENSEINFO { Type = LicenseInfoType.NONE };
    }
}
