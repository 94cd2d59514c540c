using System;
using System.IO;
using System.Xml;

namespace Utilities
{
    internal static class SafeFileLoader
    {
        /// <summary>
        /// A value starting with '@' names a file whose text is read; any other value is the text
        /// itself. False when the file can't be read.
        /// </summary>
        public static bool TryLoadText(string value, out string text)
        {
            text = value;
            if (!value.StartsWith("@"))
                return true;
            try
            {
                text = File.ReadAllText(value.Trim('@'));
                return true;
            }
            catch (Exception)
            {
                text = null;
                return false;
            }
        }

        /// <summary>
        /// True when the text is well-formed XML.
        /// </summary>
        public static bool TryLoadConfiguration(string text)
        {
            try
            {
                new XmlDocument().LoadXml(text);
                return true;
            }
            catch (XmlException)
            {
                return false;
            }
        }
    }
}
