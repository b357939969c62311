/*
 * Carries eleven instrument and software identity values, two UInt32 ids and nine strings, as a
 * DtoBase that round-trips through .NET ISerializable. GetObjectData writes each field under a
 * fixed name, and the deserialization constructor walks the entries and matches the same names. A
 * key renamed on only one side therefore leaves that field at its default after a round trip, with
 * no error. The class GUID appears twice, in the Guid attribute and in s_TypeGuid, which TypeGuid
 * reports. Instances can also be built empty or from all eleven values, and each property is a
 * plain get/set over its field.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace BellaVia.Data.Transfer.ObjectModel
{
    [Serializable]
    [Guid("BA941248-4444-45e7-A97E-6221DFA0C3FC")]
    public class InstrumentInfo : DtoBase, ISerializable
    {
        /// <summary>
        /// Must stay equal to the Guid attribute on the class; TypeGuid returns this static value
        /// rather than reading the attribute at run time.
        /// </summary>
        private static readonly Guid s_TypeGuid = new Guid("BA941248-4444-45e7-A97E-6221DFA0C3FC");
        public override Guid TypeGuid
        {
            get
            {
                return s_TypeGuid;
            }
        }

        #region ISerializable implementation

        /// <summary>
        /// Deserialization constructor, called with the entries GetObjectData wrote. Entries are
        /// matched by exact, case-sensitive name. Unknown names are skipped, and absent ones leave
        /// the field at 0 or null, so partial data still loads. The context argument is never read,
        /// which is why the factory can pass a default one.
        /// </summary>
        public InstrumentInfo(SerializationInfo info, StreamingContext context)
        {
            if (info == null) throw new ArgumentNullException("info");

            SerializationInfoEnumerator enumerator;
            enumerator = info.GetEnumerator();

            while (enumerator.MoveNext())
            {
                if ("SoftwareId" == enumerator.Name)
                {
                    // Unboxing requires a boxed UInt32 exactly; a boxed Int32 or Int64 stored
                    // under this name throws InvalidCastException instead of converting.
                    softwareId = (System.UInt32)enumerator.Value;
                }
                else if ("SoftwareSubId" == enumerator.Name)
                {
                    softwareSubId = (System.UInt32)enumerator.Value;
                }
                else if ("SerialNumber" == enumerator.Name)
                {
                    // A null entry casts to a null string, so any of the string fields can come
                    // back null.
                    serialNumber = (String)enumerator.Value;
                }
                else if ("ProductId" == enumerator.Name)
                {
                    productId = (String)enumerator.Value;
                }
                else if ("ProductName" == enumerator.Name)
                {
                    productName = (String)enumerator.Value;
                }
                else if ("ControlProgramName" == enumerator.Name)
                {
                    controlProgramName = (String)enumerator.Value;
                }
                else if ("ControlProgramVersion" == enumerator.Name)
                {
                    controlProgramVersion = (String)enumerator.Value;
                }
                else if ("FirmwareProgramVersion" == enumerator.Name)
                {
                    firmwareProgramVersion = (String)enumerator.Value;
                }
                else if ("RegisteredUser" == enumerator.Name)
                {
                    registeredUser = (String)enumerator.Value;
                }
                else if ("RegisteredOrganization" == enumerator.Name)
                {
                    registeredOrganization = (String)enumerator.Value;
                }
                else if ("LicenseNumber" == enumerator.Name)
                {
                    licenseNumber = (String)enumerator.Value;
                }
            }
        }

        #region ISerializable Members

        /// <summary>
        /// Writes all eleven fields under the names the constructor expects, so a key must be
        /// changed in both places together. The UInt32 fields use the UInt32 AddValue overload,
        /// which keeps them readable by the constructor's UInt32 unboxing. The method is virtual,
        /// so a subclass override can call it to keep these entries.
        /// </summary>
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null) throw new ArgumentNullException("info");
            info.AddValue("SoftwareId", softwareId);
            info.AddValue("SoftwareSubId", softwareSubId);
            info.AddValue("SerialNumber", serialNumber);
            info.AddValue("ProductId", productId);
            info.AddValue("ProductName", productName);
            info.AddValue("ControlProgramName", controlProgramName);
            info.AddValue("ControlProgramVersion", controlProgramVersion);
            info.AddValue("FirmwareProgramVersion", firmwareProgramVersion);
            info.AddValue("RegisteredUser", registeredUser);
            info.AddValue("RegisteredOrganization", registeredOrganization);
            info.AddValue("LicenseNumber", licenseNumber);
        }

        #endregion ISerializable Members

        #endregion ISerializable implementation

        /// <summary>
        /// Leaves both ids at 0 and every string null; InstrumentInfoFactory's Create(Guid) returns
        /// an object built this way.
        /// </summary>
        public InstrumentInfo()
        {
        }

        /// <summary>
        /// Copies each argument into its field without validation; null strings are accepted and
        /// later serialized as null.
        /// </summary>
        public InstrumentInfo(
            System.UInt32 softwareId,
            System.UInt32 softwareSubId,
            System.String serialNumber,
            System.String productId,
            System.String productName,
            System.String controlProgramName,
            System.String controlProgramVersion,
            System.String firmwareProgramVersion,
            System.String registeredUser,
            System.String registeredOrganization,
            System.String licenseNumber
        )
        {
            this.softwareId = softwareId;
            this.softwareSubId = softwareSubId;
            this.serialNumber = serialNumber;
            this.productId = productId;
            this.productName = productName;
            this.controlProgramName = controlProgramName;
            this.controlProgramVersion = controlProgramVersion;
            this.firmwareProgramVersion = firmwareProgramVersion;
            this.registeredUser = registeredUser;
            this.registeredOrganization = registeredOrganization;
            this.licenseNumber = licenseNumber;
        }

        /// <summary>
        /// This and the following properties are plain accessors with no checks, so whatever is set
        /// is exactly what GetObjectData writes.
        /// </summary>
        private System.UInt32 softwareId;
        public System.UInt32 SoftwareId
        {
            get { return softwareId; }
            set { softwareId = value; }
        }

        private System.UInt32 softwareSubId;
        public System.UInt32 SoftwareSubId
        {
            get { return softwareSubId; }
            set { softwareSubId = value; }
        }

        private System.String serialNumber;
        public System.String SerialNumber
        {
            get { return serialNumber; }
            set { serialNumber = value; }
        }

        private System.String productId;
        public System.String ProductId
        {
            get { return productId; }
            set { productId = value; }
        }

        private System.String productName;
        public System.String ProductName
        {
            get { return productName; }
            set { productName = value; }
        }

        private System.String controlProgramName;
        public System.String ControlProgramName
        {
            get { return controlProgramName; }
            set { controlProgramName = value; }
        }

        private System.String controlProgramVersion;
        public System.String ControlProgramVersion
        {
            get { return controlProgramVersion; }
            set { controlProgramVersion = value; }
        }

        private System.String firmwareProgramVersion;
        public System.String FirmwareProgramVersion
        {
            get { return firmwareProgramVersion; }
            set { firmwareProgramVersion = value; }
        }

        private System.String registeredUser;
        public System.String RegisteredUser
        {
            get { return registeredUser; }
            set { registeredUser = value; }
        }

        private System.String registeredOrganization;
        public System.String RegisteredOrganization
        {
            get { return registeredOrganization; }
            set { registeredOrganization = value; }
        }

        private System.String licenseNumber;
        public System.String LicenseNumber
        {
            get { return licenseNumber; }
            set { licenseNumber = value; }
        }
    }
}
