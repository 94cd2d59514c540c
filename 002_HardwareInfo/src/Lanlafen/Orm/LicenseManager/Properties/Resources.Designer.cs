namespace Lanlafen.Orm.LicenseManager.Properties {
    using System.Reflection;
    
    
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс создан автоматически с помощью StronglyTypedResourceBuilder
    // с помощью таких средств, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0"), global::System.Diagnostics.DebuggerNonUserCodeAttribute(), global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Lanlafen.Orm.LicenseManager.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string CompareEditionsUrl {
            get {
                return ResourceManager.GetString("CompareEditionsUrl", resourceCulture);
            }
        }
        
        internal static string ErrCommandNameNotDefined {
            get {
                return ResourceManager.GetString("ErrCommandNameNotDefined", resourceCulture);
            }
        }
        
        internal static string ErrLicenseFileIsNotFoundInstalLicenseBeforeHardwareLockActivation {
            get {
                return ResourceManager.GetString("ErrLicenseFileIsNotFoundInstalLicenseBeforeHardwareLockActivation", resourceCulture);
            }
        }
        
        internal static string ErrPartnerIdentifiredHasIncorrectFormat {
            get {
                return ResourceManager.GetString("ErrPartnerIdentifiredHasIncorrectFormat", resourceCulture);
            }
        }
        
        internal static string ErrPartnerIdentifiredIsNotDefined {
            get {
                return ResourceManager.GetString("ErrPartnerIdentifiredIsNotDefined", resourceCulture);
            }
        }
        
        internal static string ErrPathToFileWithLicenseKeyIsNotDefined {
            get {
                return ResourceManager.GetString("ErrPathToFileWithLicenseKeyIsNotDefined", resourceCulture);
            }
        }
        
        internal static string ErrTheFormatOfExtraInformationIsIncorrect {
            get {
                return ResourceManager.GetString("ErrTheFormatOfExtraInformationIsIncorrect", resourceCulture);
            }
        }
        
        internal static string ErrUnableToFindFheFileX {
            get {
                return ResourceManager.GetString("ErrUnableToFindFheFileX", resourceCulture);
            }
        }
        
        internal static string ErrUnableToGetLicenseAtTheMomentTryToRepeatRequestLater {
            get {
                return ResourceManager.GetString("ErrUnableToGetLicenseAtTheMomentTryToRepeatRequestLater", resourceCulture);
            }
        }
        
        internal static string ErrUnexpectedArgumentX {
            get {
                return ResourceManager.GetString("ErrUnexpectedArgumentX", resourceCulture);
            }
        }
        
        internal static string ExCommandXIsNotSupported {
            get {
                return ResourceManager.GetString("ExCommandXIsNotSupported", resourceCulture);
            }
        }
        
        internal static string HardwareLicenseIsNotFoundAcquireItOrContactUs {
            get {
                return ResourceManager.GetString("HardwareLicenseIsNotFoundAcquireItOrContactUs", resourceCulture);
            }
        }
        
        internal static string InternetActivationError {
            get {
                return ResourceManager.GetString("InternetActivationError", resourceCulture);
            }
        }
        
        internal static string LooksLikeNotCompanyLicense {
            get {
                return ResourceManager.GetString("LooksLikeNotCompanyLicense", resourceCulture);
            }
        }
        
        internal static string LooksLikeNotHardwareLicense {
            get {
                return ResourceManager.GetString("LooksLikeNotHardwareLicense", resourceCulture);
            }
        }
        
        internal static string ManageSubscriptionsUrl {
            get {
                return ResourceManager.GetString("ManageSubscriptionsUrl", resourceCulture);
            }
        }
        
        internal static string StatusActivated {
            get {
                return ResourceManager.GetString("StatusActivated", resourceCulture);
            }
        }
        
        internal static string StatusInvalidLicense {
            get {
                return ResourceManager.GetString("StatusInvalidLicense", resourceCulture);
            }
        }
        
        internal static string StatusKeyIsInvalid {
            get {
                return ResourceManager.GetString("StatusKeyIsInvalid", resourceCulture);
            }
        }
        
        internal static string StatusNotActivated {
            get {
                return ResourceManager.GetString("StatusNotActivated", resourceCulture);
            }
        }
        
        internal static string StatusNotInstalled {
            get {
                return ResourceManager.GetString("StatusNotInstalled", resourceCulture);
            }
        }
        
        internal static string TheVersionIsOutdated {
            get {
                return ResourceManager.GetString("TheVersionIsOutdated", resourceCulture);
            }
        }
        
        internal static string ValidationError {
            get {
                return ResourceManager.GetString("ValidationError", resourceCulture);
            }
        }
        
        internal static string XOfY {
            get {
                return ResourceManager.GetString("XOfY", resourceCulture);
            }
        }
        
        internal static string YourHardwareLicenseIsInvalidAcquireItOrContactUs {
            get {
                return ResourceManager.GetString("YourHardwareLicenseIsInvalidAcquireItOrContactUs", resourceCulture);
            }
        }
        
        internal static string YourLicenseIsInvalidPleaseContactUs {
            get {
                return ResourceManager.GetString("YourLicenseIsInvalidPleaseContactUs", resourceCulture);
            }
        }
        
        internal static string YourSubscriptionExpired {
            get {
                return ResourceManager.GetString("YourSubscriptionExpired", resourceCulture);
            }
        }
        
        internal static string YourSubscriptionIsAboutToExpireInXDays {
            get {
                return ResourceManager.GetString("YourSubscriptionIsAboutToExpireInXDays", resourceCulture);
            }
        }
        
        internal static string YourSubscriptionIsValid {
            get {
                return ResourceManager.GetString("YourSubscriptionIsValid", resourceCulture);
            }
        }
        
        internal static string YourTrialIsExpiredPleaseAcquireCommercialLicense {
            get {
                return ResourceManager.GetString("YourTrialIsExpiredPleaseAcquireCommercialLicense", resourceCulture);
            }
        }
        
        internal static string YourTrialLicenseIsAboutExpireInXDays {
            get {
                return ResourceManager.GetString("YourTrialLicenseIsAboutExpireInXDays", resourceCulture);
            }
        }
    }
}
