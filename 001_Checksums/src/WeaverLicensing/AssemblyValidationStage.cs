using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using App.Startup;
using HardwareLicensing;
using LicenseGate;
using LicenseModels;
using LicensingModels;
using Mono.Cecil;
using StringTable;
using ValidationModels;
using Lanlafen.Orm.Weaver;

namespace WeaverLicensing
{
    /// <summary>
    /// Checks the product license before the target assembly is processed.
    /// </summary>
    [LicenseProvider(typeof (LicenseProviders.LicenseProvider))]
    internal sealed partial class AssemblyValidationStage : ProcessorStage
    {
        public AssemblyValidationStage()
        {
            // LicenseManager.Validate throws when the provider grants no license, so construction
            // stops before Bootstrapper runs.
            LicenseManager.Validate(typeof (AssemblyValidationStage));
            Bootstrapper.Initialize();
            InitializeInstance(this);
        }

        /// <inheritdoc/>
        public override ActionResult Execute(ProcessorContext context)
        {
            // Non-interactive builds, such as build servers and services, skip every license check
            // and succeed.
            if (!Environment.UserInteractive)
                return ActionResult.Success;
            // A target that already references the looked-up assembly with the Lanlafen public key
            // token passes without any license check.
            if (ReferencesLanlafenAssembly(context))
                return ActionResult.Success;
            if (IsVendorAssembly(context))
                return ActionResult.Success;

            var loader = new LicenseLoader(context.ApplicationDirectory);
            var license = loader.FindLicense();
            if (license.Kind == LicenseKind.LicenseKeyAndEulaAvailable && !HasRequiredReference(context))
                return ActionResult.Failure;
            if (!CheckLicense(context, loader, license))
                return ActionResult.Failure;
            if (!CheckSubscription(context, license))
                return ActionResult.Failure;
            if (license.Kind == LicenseKind.Expired && !CheckEntityLimit(context))
                return ActionResult.Failure;
            return ActionResult.Success;
        }

        private bool CheckEntityLimit(ProcessorContext context)
        {
            var entityCount = context.PersistentTypes.Count(IsEntity);
            // More than 20 entities fails, and exactly 20 passes. Execute only applies this limit
            // to an Expired license.
            if (entityCount > 20) {
                context.Logger.Write(MessageCode.ErrorEntityLimitIsExceeded);
                return false;
            }
            return true;
        }

        private bool CheckSubscription(ProcessorContext context, LicenseInfo license)
        {
            var ormAssembly = context.AssemblyResolver.Resolve(context.References.OrmAssembly);
            var buildDate = GetBuildDate(ormAssembly);
            // A library built on the subscription date itself still passes, because the comparison
            // is inclusive.
            if (buildDate <= license.ExpirationDate)
                return true;
            context.Logger.Write(MessageCode.ErrorSubscriptionExpired);
            ShowLicenseMessage(context);
            return false;
        }

        private bool IsVendorAssembly(ProcessorContext context)
        {
            // The vendor's own assemblies, signed with its key, are processed without a check.
            return context.TargetModule.Assembly.Name.GetPublicKeyTokenText() == WellKnown.LanlafenPublicKeyToken;
        }

        private bool ReferencesLanlafenAssembly(ProcessorContext context)
        {
            return Extensions.HasReferenceTo(context.TargetModule, StringLookup.GetString(182), WellKnown.LanlafenPublicKeyToken);
        }

        private DateTime GetBuildDate(AssemblyDefinition assembly)
        {
            // This date is used when the attribute is missing, has no argument, holds a short
            // string or fails to parse. Any subscription date on or after it then passes.
            var defaultDate = new DateTime(2010, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            var attribute = assembly.CustomAttributes.FirstOrDefault(IsBuildInfoAttribute);
            if (attribute == null)
                return defaultDate;
            var argument = attribute.ConstructorArguments.FirstOrDefault();
            // CustomAttributeArgument is a struct, so an attribute with no arguments yields a
            // default whose Type is null.
            if (argument.Type == null)
                return defaultDate;
            var value = argument.Value as string;
            if (value == null || value.Length < StringLookup.GetString(258).Length)
                return defaultDate;
            // The date is taken from the end of the string, so any prefix before it is ignored.
            var datePart = value.Substring(value.Length - StringLookup.GetString(282).Length);
            DateTime buildDate;
            // A parsed value with no zone is read as UTC, which keeps it comparable with the UTC
            // fallback.
            if (DateTime.TryParseExact(datePart, StringLookup.GetString(306), CultureInfo.InvariantCulture,
                    DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out buildDate))
                return buildDate;
            return defaultDate;
        }

        private bool HasRequiredReference(ProcessorContext context)
        {
            var filter = (VendorReferenceFilter) VendorReferenceFilter.GetInstance();
            if (context.TargetModule.AssemblyReferences.Any(filter.IsVendorReference))
                return true;
            context.Logger.Write(MessageCode.ErrorLicenseIsInvalid, StringLookup.GetString(330));
            return false;
        }

        private bool CheckLicense(ProcessorContext context, LicenseLoader loader, LicenseInfo license)
        {
            // Only a valid license that is outdated gets refreshed. IsValid is read again
            // afterwards rather than cached.
            if (license.IsValid && loader.IsLicenseOutdated())
                RefreshLicense(loader, license);
            if (license.IsValid)
                return true;
            context.Logger.Write(MessageCode.ErrorLicenseIsInvalid, license.Messages);
            ShowLicenseMessage(context);
            return false;
        }

        private void RefreshLicense(LicenseLoader loader, LicenseInfo license)
        {
            // The default kind sends no license text.
            var licenseText = license.Kind == default(LicenseKind) ? null : loader.ReadLicenseText();
            var record = new LicenseRecord(licenseText, license.ExpirationDate, (string) loader.Version, (string) loader.ProductId);
            var status = LicenseServiceHelper.ValidateLicense(record);
            // A rejected license has its files deleted, and an accepted one gets a new file.
            if (status.IsValid == false) {
                loader.DeleteLicenseFiles();
                license.IsActivated = false;
            }
            else
                loader.CreateLicenseFile();
        }

        private void ShowLicenseMessage(ProcessorContext context)
        {
            var path = Path.Combine(context.ApplicationDirectory, StringLookup.GetString(416));
            // The notice tool runs only interactively, on Windows NT, and when the file exists.
            // Otherwise nothing is shown.
            var canShow = Environment.UserInteractive
                && Environment.OSVersion.Platform == PlatformID.Win32NT
                && File.Exists(path);
            if (!canShow)
                return;
            var startInfo = new ProcessStartInfo(path);
            startInfo.UseShellExecute = false;
            // The build does not wait for the started process.
            Process.Start(startInfo);
        }

        private static bool IsEntity(TypeInfo type)
        {
            return type.Kind == PersistentTypeKind.Entity;
        }

        private static bool IsBuildInfoAttribute(CustomAttribute attribute)
        {
            return attribute.AttributeType.FullName == StringLookup.GetString(456);
        }
    }
}
