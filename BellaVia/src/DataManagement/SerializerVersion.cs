/*
 * Holds the stream header values: a fixed four-byte cookie written first and format version 1
 * written second. DtoDeserializer rejects a stream if either value differs from these.
 */
namespace BellaVia.DataManagement
{
    internal static class SerializerVersion
    {
        private static readonly int m_SerializerVersion;
        private static readonly int m_SerializerCookie;

        static SerializerVersion()
        {
            m_SerializerVersion = 1;
            m_SerializerCookie = unchecked((int) 0xFEAFDEC0);
        }

        public static int SerializerCookie
        {
            get { return m_SerializerCookie; }
        }

        public static int Version
        {
            get { return m_SerializerVersion; }
        }
    }
}
