/*
 * Holds shared string constants: a service namespace URI, grouped code strings whose values match
 * their names, and a null-value message.
 */
namespace PRIROVEL.ValriLix.Domain
{
    public static class Strings
    {
        // URI to the ValriLix WCF Services.
        public const string DefaultNamespace = "http://www.prirovel.example/";

        /// <summary>
        /// Each value spells out its constant's name, but renaming a constant leaves the stored
        /// text unchanged.
        /// </summary>
        public const string ECUKAI = "ECUKAI";
        public const string EKOMPAUN = "EKOMPAUN";
        public const string EPEMBEKAL = "EPEMBEKAL";

        public const string EKEJURUTERAAN = "EKEJURUTERAAN";
        public const string EBANGUNAN = "EBANGUNAN";
        public const string ELANDSKAP = "ELANDSKAP";
        public const string ERANCANG = "ERANCANG";

        public const string EADUAN = "EADUAN";

        public const string NULL_EXCEPTION = "VALUE CANNOT BE NULL";
    }
}
