/*
 * Maps a command name and the parsed key/value pairs to a concrete ILicenseVerifier. The
 * activation-request command needs no parameters, and activate needs a license file path. Trial
 * activation picks a checker by which identifier keys are present. Reset needs a partner
 * identifier that parses as a Guid, plus the serial number read through WmiManagementObjectReader.
 * Unknown commands and missing or malformed input produce an ErrorLicenseHandler with a resource
 * message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lanlafen.Orm.LicenseManager;
using Lanlafen.Orm.LicenseManager.Properties;
using Utilities;
using LicenseClient;
using LicenseStubs;
using Abstractions;
namespace LicenseFactory
{
    class LicenseCommandFactory
    {
        public ILicenseVerifier Create(string command, IList<KeyValuePair<string, string>> parameters)
        {
            // Case labels match exactly, so any other value, including one that differs only in
            // letter case, falls to the default error.
            switch (command)
            {
                case CommandLineKeySet.CommandsValueKeySet.ActivationRequestCommand:
                    return new HardwareLicenseChecker();
                case CommandLineKeySet.CommandsValueKeySet.ActivateCommand:
                    return activateCommand(parameters);
                case CommandLineKeySet.CommandsValueKeySet.ActivateTrialCommand:
                    return activateTrialCommand(parameters);
                case CommandLineKeySet.CommandsValueKeySet.ResetLicenseCommand:
                    return resetLicenseCommand(parameters);
                default:
                    return new ErrorLicenseHandler(string.Format(Resources.ExCommandXIsNotSupported, command));
            }
        }

        private ILicenseVerifier activateCommand(IList<KeyValuePair<string, string>> parameters)
        {
            var pathParameter = parameters.FirstOrDefault(el => el.Key == CommandLineKeySet.PathToLicenceFileKey);
            // Only an absent key is rejected; '/path:' with an empty value passes and yields an
            // empty path.
            if (pathParameter.Equals(default(KeyValuePair<string, string>)))
                return new ErrorLicenseHandler(Resources.ErrPathToFileWithLicenseKeyIsNotDefined);

            // When invoked, the lambda strips spaces and single or double quotes from both ends,
            // so '"C:\lic.dat"' becomes C:\lic.dat.
            return new CompanyLicenseChecker(() => pathParameter.Value.Trim(' ', '"', '\''));
        }

        private ILicenseVerifier activateTrialCommand(IList<KeyValuePair<string, string>> parameters)
        {
            var companyidentefire = parameters.FirstOrDefault(el => el.Key == CommandLineKeySet.CompanyIdentifierkey);
            var partneridentefire = parameters.FirstOrDefault(el => el.Key == CommandLineKeySet.PartnerIdentifierKey);
            // With neither identifier you get ExtraInfoLicenseChecker(), with only partner
            // ExtraInfoLicenseChecker(partner), with only company TrialLicenseChecker(company),
            // and with both the two-argument TrialLicenseChecker. A key present with an empty
            // value counts as present.
            if (companyidentefire.Equals(default(KeyValuePair<string, string>)) && partneridentefire.Equals(default(KeyValuePair<string, string>)))
            {
                return new ExtraInfoLicenseChecker();
            }
            if (companyidentefire.Equals(default(KeyValuePair<string, string>)))
            {
                return new ExtraInfoLicenseChecker(partneridentefire.Value);
            }
            if (partneridentefire.Equals(default(KeyValuePair<string, string>)))
            {
                return new TrialLicenseChecker(companyidentefire.Value);
            }


            return new TrialLicenseChecker(companyidentefire.Value, partneridentefire.Value);
        }

        private ILicenseVerifier resetLicenseCommand(IList<KeyValuePair<string, string>> parameters)
        {
            var partneridparameter = parameters.FirstOrDefault(el => el.Key == CommandLineKeySet.PartnerIdentifierKey);
            // Checking the value rejects both an absent key, whose default Value is null, and a
            // key given with an empty value.
            if (string.IsNullOrEmpty(partneridparameter.Value))
                return new ErrorLicenseHandler(Resources.ErrPartnerIdentifiredIsNotDefined);

            Guid partnerid;
            try
            {
                // The Guid constructor throws on malformed text, and any exception here becomes a
                // format error.
                partnerid = new Guid(partneridparameter.Value);
            }
            catch (Exception)
            {
                return new ErrorLicenseHandler(Resources.ErrPartnerIdentifiredHasIncorrectFormat);
            }

            // The serial number is read only after the partner Guid has passed validation.
            return createResetLicenseCommand(partnerid, WmiManagementObjectReader.SerialNumber);
        }

        private ILicenseVerifier createResetLicenseCommand(Guid partnerID, string masterSerial)
        {
            return new LicenseHandler(partnerID, masterSerial);
        }
    }
}
