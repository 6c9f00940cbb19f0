/*
 * Maps each DoujinLocationType to the label shown for it and back again; the two switches must use
 * the same strings.
 */
namespace Touhou_Doujin_Reader.Model.Domain
{
    using System;

    public static class DoujinLocationTypeConverter
    {
        public static String GetString(DoujinLocationType type)
        {
            switch (type)
            {
                case DoujinLocationType.Internet:
                    return "Internet doujins";
                case DoujinLocationType.Local:
                    return "Downloaded doujins";
                default:
                    // Any enum value other than Internet or Local throws.
                    throw new NotImplementedException();
            }
        }

        public static DoujinLocationType GetType(String str)
        {
            switch (str)
            {
                case "Internet doujins":
                    return DoujinLocationType.Internet;
                case "Downloaded doujins":
                    return DoujinLocationType.Local;
                default:
                    // Matching is exact and case-sensitive; any other string, including null,
                    // throws.
                    throw new NotImplementedException();
            }
        }
    }
}
