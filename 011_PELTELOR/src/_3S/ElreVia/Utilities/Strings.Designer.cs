/*
 * Typed access to the string resources of Strings.resx (resource base name _3S.ElreVia.Utilities.Strings).
 */
using System.Globalization;
using System.Resources;

namespace _3S.ElreVia.Utilities
{
    internal class Strings
    {
        private static ResourceManager _resourceManager;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (_resourceManager == null)
                {
                    _resourceManager = new ResourceManager("_3S.ElreVia.Utilities.Strings", typeof(Strings).Assembly);
                }
                return _resourceManager;
            }
        }

        internal static CultureInfo Culture { get; set; }

        internal static string EmptyParameter
        {
            get { return ResourceManager.GetString("EmptyParameter", Culture); }
        }

        internal static string FileTooLong
        {
            get { return ResourceManager.GetString("FileTooLong", Culture); }
        }

        internal static string IllegalParameterStart
        {
            get { return ResourceManager.GetString("IllegalParameterStart", Culture); }
        }

        internal static string InvalidParameter
        {
            get { return ResourceManager.GetString("InvalidParameter", Culture); }
        }

        internal static string OptionOrSwitchExpected
        {
            get { return ResourceManager.GetString("OptionOrSwitchExpected", Culture); }
        }

        internal static string OptionValueMissing
        {
            get { return ResourceManager.GetString("OptionValueMissing", Culture); }
        }

        internal static string SharedFileAccessDenied
        {
            get { return ResourceManager.GetString("SharedFileAccessDenied", Culture); }
        }

        internal static string WeightOfItemIsNegative
        {
            get { return ResourceManager.GetString("WeightOfItemIsNegative", Culture); }
        }

        internal static string Online
        {
            get { return ResourceManager.GetString("Online", Culture); }
        }

        internal static string Offline
        {
            get { return ResourceManager.GetString("Offline", Culture); }
        }
    }
}
