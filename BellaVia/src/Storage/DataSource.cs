using BellaVia.Storage.Utilities;

namespace BellaVia.Storage
{

	/// <Summary>
	/// Represents information about program that created and uses projects with plug-ins developed using the SDK.
	/// </Summary>
	public class DataSource : BellaVia.Storage.IDataSource
	{
		#region Construction
		/// <Summary>
		/// Initializes a new instance of the DataSource class.
		/// </Summary>
		/// <Param name="programName">The name of the program that uses the project.</Param>
		/// <Param name="programVersion">The version of the program that uses the project.</Param>
		/// <Param name="registeredUser">The registered user.</Param>
		/// <Param name="registeredOrganization">The registered organization.</Param>
		/// <Param name="serialNumber">The serial number.</Param>
		/// <Param name="licenseNumber">The license number.</Param>
		public DataSource(string programName, string programVersion, string registeredUser,
			string registeredOrganization, string serialNumber, string licenseNumber)
		{
			// Values are stored exactly as passed; null or empty strings are kept and later
			// returned unchanged by the properties.
			m_ProgramName = programName;
			m_ProgramVersion = programVersion;
			m_RegUser = registeredUser;
			m_RegOrganization = registeredOrganization;
			m_SerialNumber = serialNumber;
			m_LicenseNumber = licenseNumber;
		}
		#endregion

		#region Public properties
		/// <Summary>
		/// Gets the name of the program that uses the project.
		/// </Summary>
		public string ProgramName
		{
			// Each property only returns the value fixed at construction, since all backing fields
			// are readonly and have no setters.
			get { return m_ProgramName; }
		}

		/// <Summary>
		/// Gets the version of the program that uses the project.
		/// </Summary>
		public string ProgramVersion
		{
			get { return m_ProgramVersion; }
		}

		/// <Summary>
		/// Gets the registered user of the program.
		/// </Summary>
		public string RegisteredUser
		{
			get { return m_RegUser; }
		}

		/// <Summary>
		/// Gets the registered organization of the program.
		/// </Summary>
		public string RegisteredOrganization
		{
			get { return m_RegOrganization; }
		}

		/// <Summary>
		/// Gets the serial number of the program.
		/// </Summary>
		public string SerialNumber
		{
			get { return m_SerialNumber; }
		}

		/// <Summary>
		/// Gets the license number of the program.
		/// </Summary>
		public string LicenseNumber
		{
			get { return m_LicenseNumber; }
		}
		#endregion

		#region Construction
		/// <summary>
		/// Fields are set once in the constructor, so an instance is immutable after creation and
		/// can be shared between projects that report the same program and licence.
		/// </summary>
		readonly string m_ProgramName;
		readonly string m_ProgramVersion;
		readonly string m_RegUser;
		readonly string m_RegOrganization;
		readonly string m_SerialNumber;
		readonly string m_LicenseNumber;
		#endregion
	}
}
