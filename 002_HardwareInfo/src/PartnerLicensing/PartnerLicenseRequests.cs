#pragma warning disable 1591,1573,0168,0219,1570,1584,1587

namespace PartnerLicensing
{
    public abstract partial class LicenseRequestBase
    {
        private System.Guid partnerIdentifier;

        protected System.Guid PartnerIdentifier
        {
            get {
                return partnerIdentifier;
            }
            private set {
                partnerIdentifier = value;
            }
        }

        protected abstract System.Net.HttpWebRequest CreateRequest();
        protected abstract System.Collections.Generic.IDictionary<string, string> BuildParameters();

        public System.Net.HttpWebResponse SendRequest()
        {
            System.Net.HttpWebRequest request = CreateRequest();
            byte[] body = GetRequestBody(BuildParameters());
            request.ContentLength = body.Length;
            using (System.IO.Stream stream = request.GetRequestStream()) {
                stream.Write(body, 0, body.Length);
            }
            return ReadResponse(request);
        }

        protected string GenerateSecurityData()
        {
            return System.DateTime.Now.ToString(System.Globalization.CultureInfo.InvariantCulture) + System.Guid.NewGuid();
        }

        protected string ComputeSignature(string value, string key)
        {
            using (System.Security.Cryptography.MD5CryptoServiceProvider md5 = new System.Security.Cryptography.MD5CryptoServiceProvider()) {
                byte[] hash = md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(value + key));
                System.Text.StringBuilder result = new System.Text.StringBuilder();
                for (int i = 0; i < hash.Length; i++) {
                    result.Append(hash[i].ToString(StringTable.StringTable.Get(922)).ToLower());
                }
                return result.ToString();
            }
        }

        private byte[] GetRequestBody(System.Collections.Generic.IDictionary<string, string> parameters)
        {
            if (parameters.Count == 0) {
                return new byte[0];
            }
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            foreach (System.Collections.Generic.KeyValuePair<string, string> parameter in parameters) {
                builder.Append(builder.Length == 0 ? string.Format(StringTable.StringTable.Get(950), parameter.Key, parameter.Value) : string.Format(StringTable.StringTable.Get(930), parameter.Key, parameter.Value));
            }
            return System.Text.Encoding.UTF8.GetBytes(builder.ToString());
        }

        private System.Net.HttpWebResponse ReadResponse(System.Net.HttpWebRequest request)
        {
            System.Net.HttpWebResponse response;
            try {
                response = (System.Net.HttpWebResponse) request.GetResponse();
            }
            catch (System.Net.WebException exception) {
                response = (System.Net.HttpWebResponse) exception.Response;
            }
            if (response == null) {
                throw new System.Exception(StringTable.StringTable.Get(968));
            }
            return response;
        }

        internal LicenseRequestBase(System.Guid partnerIdentifier)
        {
            RegisterInstance(this);
            PartnerIdentifier = partnerIdentifier;
        }
    }
}

namespace GetPartnerLicense
{
    public partial class GetPartnerLicenseRequest : PartnerLicensing.LicenseRequestBase
    {
        private readonly object licenseKey;

        protected override System.Net.HttpWebRequest CreateRequest()
        {
            System.Net.HttpWebRequest request = (System.Net.HttpWebRequest) System.Net.WebRequest.Create(new System.Uri(StringTable.StringTable.Get(1082)));
            request.Method = StringTable.StringTable.Get(1192);
            request.ContentType = StringTable.StringTable.Get(1204);
            return request;
        }

        protected override System.Collections.Generic.IDictionary<string, string> BuildParameters()
        {
            System.Collections.Generic.Dictionary<string, string> parameters = new System.Collections.Generic.Dictionary<string, string>();
            string securityData = GenerateSecurityData();
            string signature = ComputeSignature(securityData, (string) licenseKey);
            parameters.Add(StringTable.StringTable.Get(1274), securityData);
            parameters.Add(StringTable.StringTable.Get(1304), signature);
            parameters.Add(StringTable.StringTable.Get(1334), PartnerIdentifier.ToString());
            return parameters;
        }

        public GetPartnerLicenseRequest(System.Guid partnerIdentifier, string licenseKey)
            : base(partnerIdentifier)
        {
            this.licenseKey = licenseKey;
        }
    }
}

namespace PartnerLicensing
{
    public partial class ProductLicenseRequest : PartnerLicensing.LicenseRequestBase
    {
        private readonly object licenseKey;

        protected override System.Net.HttpWebRequest CreateRequest()
        {
            System.Net.HttpWebRequest request = (System.Net.HttpWebRequest) System.Net.WebRequest.Create(new System.Uri(StringTable.StringTable.Get(1372)));
            request.Method = StringTable.StringTable.Get(1482);
            request.ContentType = StringTable.StringTable.Get(1494);
            return request;
        }

        protected override System.Collections.Generic.IDictionary<string, string> BuildParameters()
        {
            System.Collections.Generic.Dictionary<string, string> parameters = new System.Collections.Generic.Dictionary<string, string>();
            string securityData = GenerateSecurityData();
            parameters.Add(StringTable.StringTable.Get(1564), securityData);
            parameters.Add(StringTable.StringTable.Get(1594), ComputeSignature(securityData, (string) licenseKey));
            parameters.Add(StringTable.StringTable.Get(1624), PartnerIdentifier.ToString());
            parameters.Add(StringTable.StringTable.Get(1662), StringTable.StringTable.Get(1680));
            return parameters;
        }

        public ProductLicenseRequest(System.Guid partnerIdentifier, string licenseKey)
            : base(partnerIdentifier)
        {
            this.licenseKey = licenseKey;
        }
    }
}

namespace BinarySerialization
{
    internal static class BinarySerializer
    {
        public static void Serialize(object item, object stream)
        {
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            formatter.Serialize((System.IO.Stream) stream, item);
        }
    }
}

namespace LicenseConfiguration
{
    internal static partial class LicenseConstants
    {
        internal partial class PipeConfiguration
        {
            public const string PipeName = "DataObjectsLicenseManagerPipe";

            public PipeConfiguration()
            {
                RegisterInstance(this);
            }

            internal static class PathSeparators
            {
                public const char PathSeparator = '/';
                public const char VolumeSeparator = ':';
            }

            internal static class RequestKeys
            {
                public const string ProductCode = "c";
                public const string LicenseFormat = "lf";
                public const string HashedLicenseFormat = "hlf";
                public const string ExtraData = "extra";
                public const string PartnerId = "partnerId";
            }
        }

        public static class ServiceConstants
        {
            public static class EndpointUrls
            {
                public const string GetLicenseUrl = "http://licensing.example/License/GetPartnerLicense/";
                public const string NewLicenseUrl = "http://licensing.example/License/NewPartnerLicense/";
            }

            public static class SecurityKeys
            {
                public const string PartnerIdentifierKey = "PartnerIdentifier";
                public const string ProductKey = "Product";
                public const string SecurityDataKey = "security_data";
                public const string SecurityHashKey = "security_hash";
                public const string ProductSecret = "YOUR_PRODUCT_SECRET";
                public const string ProductEdition = "DataObjects.Net Ultimate Oem";
            }
        }
    }
}
