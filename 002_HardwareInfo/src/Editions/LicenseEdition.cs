namespace Editions
{

    /// <summary>
    /// License product
    /// </summary>
    public enum LicenseEdition
    {
        /// <summary>
        /// Trial
        /// </summary>
        Trial,
        /// <summary>
        /// Basic
        /// </summary>
        Basic,

        /// <summary>
        /// Standard
        /// </summary>
        Standard,

        /// <summary>
        /// Professional
        /// </summary>
        Professional,

        /// <summary>
        /// Ultimate
        /// </summary>
        Ultimate,

        /// <summary>
        /// Community
        /// </summary>
        Community,

        /// <summary>
        /// Hardware
        /// </summary>
        Hardware,

        /// <summary>
        /// OemUltimate
        /// </summary>
        OemUltimate,

        /// <summary>
        /// Undefined
        /// </summary>
        Undefined
    }

}
