/*
 * Holds the fields of one license (edition, payload, signature and expiry flags, seat and device
 * limits) plus string constants for keys and tags, and derives validity and the need for a
 * hardware license from them.
 */
using System;
using Editions;

namespace Licensing
{
  public sealed partial class LicenseInfo {
    public const string CompanyNameKey = "Company Name";
    public const string LicenseTypeKey = "License Type";
    public const string SubscrExpiration = "Subscription Expires";
    public const string LicenseResourceName = "DataObjects.Net.license";
    public const string HardwareLicenseTag = "hwl";
    public const string HardwareLicenseTag3 = "hwl3";

    public LicenseEdition Edition;
    public object Payload;
    public bool SignatureVerified;
    /// <summary>
    /// True only when both flags are set, so a verified but expired license is invalid.
    /// </summary>
    public bool IsValid { get { return SignatureVerified && NotExpired; } }
    public bool NotExpired;
    public bool IsHardwareBound;
    public DateTime ExpiresOn;
    public int LicensedSeats;
    public int MaxDevices;
    public object Metadata;
    public bool RequiresHardwareLicense
    {
      // A new instance returns false here until Edition is assigned, because the constructor sets
      // it to Undefined.
      get { return Edition!=LicenseEdition.Undefined 
        && Edition!=LicenseEdition.Ultimate; }
    }

    public LicenseInfo()
    {
      SetDefaults(this);
    }

    private static void SetDefaults(LicenseInfo license)
    {
      license.Edition = LicenseEdition.Undefined;
    }
  }
}
