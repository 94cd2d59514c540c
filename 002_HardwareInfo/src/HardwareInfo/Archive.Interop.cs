namespace HardwareInfo
{
    internal sealed partial class Archive
    {
        /// <summary>
        /// The property asked for by the storage query; the default (0) is the device descriptor.
        /// </summary>
        private enum PrimarySlot
        {
        }

        /// <summary>
        /// The kind of storage query; the default (0) is the standard query.
        /// </summary>
        private enum QueryKind
        {
        }

        /// <summary>
        /// The bus type in the device descriptor, four bytes wide.
        /// </summary>
        private enum ReservedSlot
        {
        }
    }
}
