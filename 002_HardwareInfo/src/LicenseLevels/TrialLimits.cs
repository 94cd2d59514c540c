using System.Security.Cryptography;
using System.Management;

namespace LicenseLevels
{
	/// <summary>
	/// Kinds of trial limit: a number of days or minutes of runtime.
	/// </summary>
	internal enum TrialLimits
	{
		/// <summary>
		/// Trial days
		/// </summary>
		Trial_Days,
		/// <summary>
		/// Runtime minutes
		/// </summary>
		Runtime_Minutes
	}
}
