/*
 * Value-type key that pairs a sandbox guid with an object guid and serves as the key in the
 * delay-removed dictionaries. Two pairs are equal only when both guids match.
 */
using System;

namespace BellaVia.Storage
{
    public struct SandboxGuidObjectGuidPair
    {
        public SandboxGuidObjectGuidPair(Guid sandboxGuid, Guid objectGuid) {
            m_SandboxGuid = sandboxGuid;
            m_ObjectGuid = objectGuid;
        }
        public Guid SandboxGuid { get { return m_SandboxGuid; } }
        public Guid ObjectGuid { get { return m_ObjectGuid; } }
        /// <summary>
        /// The type check rejects null and other types before the unboxing cast.
        /// </summary>
        public override bool Equals(object obj) {
            if (obj == null || this.GetType() != obj.GetType()) {
                return false;
            }
            SandboxGuidObjectGuidPair sgPair = (SandboxGuidObjectGuidPair)obj;
            if (!m_SandboxGuid.Equals(sgPair.m_SandboxGuid)) {
                return false;
            }
            if (!m_ObjectGuid.Equals(sgPair.m_ObjectGuid)) {
                return false;
            }
            return true;
        }
        /// <summary>
        /// XOR of both hashes. Swapping the two guids gives the same hash, but Equals still tells
        /// such pairs apart.
        /// </summary>
        public override int GetHashCode() {
            return m_ObjectGuid.GetHashCode() ^ m_SandboxGuid.GetHashCode();
        }
        private readonly Guid m_SandboxGuid;
        private readonly Guid m_ObjectGuid;
    }
}
