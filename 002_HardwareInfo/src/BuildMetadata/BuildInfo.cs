namespace BuildMetadata
{
		internal static class BuildInfo
		{
			public const string ProductTitle = "DataObjects.Net";
			public const string CompanyName = "Sample Vendor LLC";
			public const string CopyrightLine = "© 2003-2016 Sample Vendor LLC";
			/// <summary>
			/// Combines the file version's first three parts, the release channel and a build
			/// identifier into one comma-separated label.
			/// </summary>
			public const string BuildString = "5.0.8, Net40-Release, 6c67500d76d2:2016-02-15";
			public const string AssemblyVersionText = "5.0.0.0";
			public const string FileVersionText = "5.0.8.1635";
			public const string KeyTokenText = "93a6c53d77a5296c";
			public const string ChannelName = "Net40-Release";
		}
}
