/*
 * Holds the fixed GUID identifiers and short display names for the four hash choices (MD5, SHA1,
 * CRC32 and NOP) and exposes them as static get-only properties. The factory classes report these
 * values, and HashableStreamFactoryFactory.Create matches incoming GUIDs against them. Changing a
 * GUID here therefore changes which identifiers that method accepts. The private constructor keeps
 * the class from being instantiated, since it only holds these static values.
 */
using System;

namespace BellaVia.Storage.Utilities {
public sealed class HashableStream_HashID {
    private static Guid m_HashID_MD5 = new Guid("48D95395-3E38-44A5-8B0C-0250B1831F85");
    private static string m_HashDesc_MD5 = "MD5";

    private static Guid m_HashID_SHA1 = new Guid("6CD3E18D-8E49-4101-BD81-27CBA6C27FBD");
    private static string m_HashDesc_SHA1 = "SHA1";

    private static Guid m_HashID_CRC32 = new Guid("14F64CA1-3AC3-465B-B703-919D96ACF156");
    private static string m_HashDesc_CRC32 = "CRC32";

    private static Guid m_HashID_NOP = new Guid("7EF682C8-4E91-4343-9FE8-16D876A42202");
    private static string m_HashDesc_NOP = "NOP";

    public static Guid HashID_MD5 {
        get {
            return m_HashID_MD5;
        }
    }

    public static string HashDesc_MD5 {
        get {
            return m_HashDesc_MD5;
        }
    }
    public static Guid HashID_SHA1 {
        get {
            return m_HashID_SHA1;
        }
    }

    public static string HashDesc_SHA1 {
        get {
            return m_HashDesc_SHA1;
        }
    }

    public static Guid HashID_CRC32 {
        get {
            return m_HashID_CRC32;
        }
    }

    public static string HashDesc_CRC32 {
        get {
            return m_HashDesc_CRC32;
        }
    }

    public static Guid HashID_NOP {
        get {
            return m_HashID_NOP;
        }
    }

    public static string HashDesc_NOP {
        get {
            return m_HashDesc_NOP;
        }
    }

    private HashableStream_HashID() {
    }
}

}
