/*
 * Adapts an ISProject to the IMetadataIdProvider interface. Each member passes its arguments
 * unchanged to the project given at construction and returns that project's result, so lookups,
 * string registration and the transaction calls all act on one shared project.
 */
using System;
using System.Runtime.InteropServices;
using BellaVia.Storage;
using BellaVia.Data.Access.StorageManagement;

namespace BELLAVIA.AIDA.MINOS.c
{
    class MetadataIdProviderImpl : IMetadataIdProvider
    {
        public MetadataIdProviderImpl(ISProject pProject)
        {
            m_pProject = pProject;
        }

        public virtual long GetMetadataStringId(System.String permanentName)
        {
            return m_pProject.GetMetadataStringId(permanentName);
        }

        /// <summary>
        /// When this crosses into unmanaged code, the result is marshalled as a single byte, so
        /// callers there read a one-byte boolean.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)]
        public virtual bool HasMetadataStringId(System.String permanentName)
        {
            return m_pProject.HasMetadataString(permanentName);
        }

        public virtual long RegisterString(String permanentName, String displayName)
        {
            return m_pProject.RegisterMetadataStrings(permanentName, displayName);
        }

        public virtual void StartTransaction()
        {
            m_pProject.StartTransaction();
        }

        public virtual void CommitTransaction()
        {
            m_pProject.CommitTransaction();
        }

        ISProject m_pProject;
    }
}
