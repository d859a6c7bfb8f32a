// Stand-in for KeyLibrary, the maker's licence-key client, and for the licence server it asks.
// The real server and keys are not available: there is no key, and every licence check refuses.
namespace KeyLibrary
{
    public enum Products
    {
        DelayAnalyzer
    }

    public static class LicenseClient
    {
        /// Whether the server accepts a licence for this product and version on this machine: never.
        public static bool Validate(Products product, string version) => false;
    }
}
