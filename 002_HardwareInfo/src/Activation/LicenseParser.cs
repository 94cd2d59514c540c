/*
 * Turns command-line arguments into an ILicenseVerifier. Parse first splits arguments that begin
 * with '/' into key/value pairs. It then rejects the input if any key is outside the supported
 * set. Finally it looks up the command key and passes the command value and all pairs to
 * LicenseCommandFactory. Problems found here come back as an ErrorLicenseHandler carrying a
 * resource message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lanlafen.Orm.LicenseManager;
using Lanlafen.Orm.LicenseManager.Properties;
using LicenseFactory;
using LicenseStubs;
using Abstractions;
namespace Activation
{
    class LicenseParser
    {
        readonly LicenseCommandFactory commandFactory;

        public ILicenseVerifier Parse(string[] args)
        {
            var parsedArgs = tokenizeArgs(args);

            var unsupportedArgs = filterparameters(parsedArgs);
            // Only the first unsupported key is named in the error, and key matching is exact and
            // case-sensitive.
            if (unsupportedArgs.Length != 0)
                return new ErrorLicenseHandler(string.Format(Resources.ErrUnexpectedArgumentX, unsupportedArgs[0].Key));

            return getCommand(parsedArgs);
        }

        private List<KeyValuePair<string, string>> tokenizeArgs(string[] args)
        {
            List<KeyValuePair<string, string>> parsedArgs = new List<KeyValuePair<string, string>>();

            foreach (var current in args)
            {
                // Arguments that do not start with '/' are dropped without notice.
                if (current.StartsWith('/'.ToString()))
                {
                    var splitArray = current.Split(':');
                    var parameter = getParameterFromArray(splitArray);
                    // A '/' argument with no colon gives null and is skipped, so a bare '/flag' is
                    // never reported as unsupported; leading slashes are trimmed only from the
                    // key.
                    if (parameter!=null)
                        parsedArgs.Add(new KeyValuePair<string, string>(parameter.Value.Key.TrimStart('/'), parameter.Value.Value));
                }
            }
            return parsedArgs;
        }

        private ILicenseVerifier getCommand(IList<KeyValuePair<string, string>> preparedparameters)
        {
            // If the command key appears more than once, the first occurrence wins.
            var commandpair = FindParameter(preparedparameters, CommandLineKeySet.Commandkey);
            if (commandpair==null)
                return new ErrorLicenseHandler(Resources.ErrCommandNameNotDefined);

            return commandFactory.Create(commandpair.Value.Value, preparedparameters);
        }

        public KeyValuePair<string, string>? FindParameter(IList<KeyValuePair<string, string>> parameters, string key)
        {
            var defaultvalue = new KeyValuePair<string, string>();
            var found = parameters.FirstOrDefault(el => el.Key == key);
            // A missing key makes FirstOrDefault return the default pair, with null key and value,
            // which is mapped to null here.
            if (found.Equals(defaultvalue))
                return null;
            return found;
        }

        private KeyValuePair<string, string>? getParameterFromArray(string[] array)
        {
            // No colon means no value, so the token is ignored.
            if (array.Length == 1)
                return null;
            if (array.Length == 2)
                return new KeyValuePair<string, string>(array[0], array[1]);

            // Pieces after the first colon are joined again so values may contain colons:
            // '/path:C:\lic.txt' splits into '/path', 'C' and '\lic.txt' and yields the value
            // 'C:\lic.txt'. '/key:' gives an empty value, not null.
            var value = array[1];
            for (var i = 2; i < array.Length; i++)
            {
                value = value + ':' + array[i];
            }
            return new KeyValuePair<string, string>(array[0], value);
        }

        private KeyValuePair<string, string>[] filterparameters(IList<KeyValuePair<string, string>> parameters)
        {
            var supportedParameters = new string[] { CommandLineKeySet.Commandkey, CommandLineKeySet.CompanyIdentifierkey, CommandLineKeySet.FeaturesToActivateKey, CommandLineKeySet.PathToLicenceFileKey, CommandLineKeySet.PayloadKey, CommandLineKeySet.PartnerIdentifierKey };
            return parameters.Where(el => !supportedParameters.Contains(el.Key)).ToArray();
        }

        public LicenseParser()
        {
            commandFactory = new LicenseCommandFactory();
        }
    }
}
