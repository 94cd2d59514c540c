/*
 * Repeats every string value from BuildInfo under different constant names.
 */
namespace ProductMetadata
{
		internal static class ProductInfo
		{
			/// <summary>
			/// Because these are const, each value is copied into calling assemblies at compile
			/// time, so changing one requires rebuilding those callers.
			/// </summary>
			public const string ProductName = "DataObjects.Net";
			public const string CompanyName = "Sample Vendor LLC";
			public const string CopyrightNotice = "© 2003-2016 Sample Vendor LLC";
			public const string BuildLabel = "5.0.8, Net40-Release, 6c67500d76d2:2016-02-15";
			public const string AssemblyVersion = "5.0.0.0";
			public const string FileVersion = "5.0.8.1635";
			public const string PublicKeyToken = "93a6c53d77a5296c";
			public const string ReleaseChannel = "Net40-Release";
		}
}
