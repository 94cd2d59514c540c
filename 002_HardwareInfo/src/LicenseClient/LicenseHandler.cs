/*
 * Fetches a license text over HTTP and applies it. Verify first asks the partner-license endpoint,
 * and if that yields no text it asks the product-license endpoint instead. Both fetch methods turn
 * the HTTP status into a SettingsBinding that holds either the text or an error message. A text
 * that is long enough is then parsed and saved only when its signature verifies.
 */
using System.IO;
using System.Net;
using AssemblyResources;
using Bindings;
using Execution;
using GetPartnerLicense;
using Licensing;
using Results;
using Sessions;
using PartnerLicensing;

namespace LicenseClient
{
    internal sealed class LicenseHandler : AssemblyResourceLocatorBase
    {
        /// <summary>
        /// Texts below this character count are rejected before parsing; a 1999-character reply,
        /// for example, fails with the not-company-license message.
        /// </summary>
        private const int MinimalLicenseLength = 2000;

        private readonly System.Guid partnerId;
        private readonly string licenseCode;

        public override OperationResult Verify(LicenseRequestHandler request)
        {
            SettingsBinding response = GetPartnerLicense();
            if (response.HasError)
                return new SessionState(response.Error);

            // An empty license text comes from a NoContent reply or an empty OK body.
            if (string.IsNullOrEmpty(response.GetLicenseText()))
            {
                // The second response replaces the first, so its error or text is what the length
                // check and ApplyLicense see.
                response = GetLicense();
                if (response.HasError)
                    return new SessionState(response.Error);
            }

            string license = response.GetLicenseText();
            if (license.Length < MinimalLicenseLength)
                return new SessionState(Lanlafen.Orm.LicenseManager.Properties.Resources.LooksLikeNotCompanyLicense);

            // Any non-error result is swapped for the shared success value, while an error from
            // ApplyLicense is passed back unchanged.
            OperationResult result = ApplyLicense(license);
            if (!result.HasError)
                return (OperationResult)OperationResult.SuccessValue;
            return result;
        }

        private SettingsBinding GetPartnerLicense()
        {
            GetPartnerLicenseRequest request = new GetPartnerLicenseRequest(partnerId, licenseCode);
            HttpWebResponse response = request.SendRequest();
            HttpStatusCode statusCode = response.StatusCode;

            // The whole response body is read as the license text.
            if (statusCode == HttpStatusCode.OK)
                return new SettingsBinding(new StreamReader(response.GetResponseStream()).ReadToEnd());

            if (statusCode == HttpStatusCode.NoContent)
                return new SettingsBinding("");

            switch (statusCode)
            {
                case HttpStatusCode.BadRequest:
                case HttpStatusCode.Forbidden:
                    // BadRequest and Forbidden report the server's status description only when it
                    // is non-empty; otherwise they break out to the generic message below.
                    if (!string.IsNullOrEmpty(response.StatusDescription))
                        return new SettingsBinding(null, response.StatusDescription);
                    break;
                case HttpStatusCode.NotFound:
                    return new SettingsBinding(null, Lanlafen.Orm.LicenseManager.Properties.Resources.ErrUnableToGetLicenseAtTheMomentTryToRepeatRequestLater);
            }

            // Every other status, and BadRequest or Forbidden without a description, gets a
            // string-table format filled with the status code.
            return new SettingsBinding(null, string.Format(StringTable.StringTable.Get(446), response.StatusCode));
        }

        /// <summary>
        /// Maps statuses the same way GetPartnerLicense does, but has no NoContent case, so
        /// NoContent here ends in the generic error, which uses a different string-table entry.
        /// </summary>
        private SettingsBinding GetLicense()
        {
            ProductLicenseRequest request = new ProductLicenseRequest(partnerId, licenseCode);
            HttpWebResponse response = request.SendRequest();
            HttpStatusCode statusCode = response.StatusCode;

            if (statusCode == HttpStatusCode.OK)
                return new SettingsBinding(new StreamReader(response.GetResponseStream()).ReadToEnd());

            switch (statusCode)
            {
                case HttpStatusCode.BadRequest:
                case HttpStatusCode.Forbidden:
                    if (!string.IsNullOrEmpty(response.StatusDescription))
                        return new SettingsBinding(null, response.StatusDescription);
                    break;
                case HttpStatusCode.NotFound:
                    return new SettingsBinding(null, Lanlafen.Orm.LicenseManager.Properties.Resources.ErrUnableToGetLicenseAtTheMomentTryToRepeatRequestLater);
            }

            return new SettingsBinding(null, string.Format(StringTable.StringTable.Get(490), response.StatusCode));
        }

        private OperationResult ApplyLicense(string license)
        {
            LicenseInfo info = licenseLoader.ParseLicense(license, null);
            // When the signature fails, the metadata is cast to string and used as the error
            // message.
            if (!info.SignatureVerified)
                return new SessionState((string)info.Metadata);

            // Saving comes only after the signature check, so a text that fails it is never
            // stored.
            licenseLoader.SaveLicense(license);
            return (OperationResult)OperationResult.SuccessValue;
        }

        public LicenseHandler(System.Guid partnerId, string licenseCode)
        {
            this.partnerId = partnerId;
            this.licenseCode = licenseCode;
        }
    }
}
