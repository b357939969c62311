/*
 * Holds six descriptive strings about a data source in plain get/set properties with no checks, so
 * each stays null until something assigns it. DataSourceFactory hands out fresh instances, and the
 * filesystem storage unit and sandbox attach one from the data source factory to every sandbox
 * info they build.
 */
using System;

using BellaVia.Data;

namespace BellaVia.Data.Access.StorageManagement {
  class DataSource : IDataSource {
    String m_LicenseNumber;
    String m_ProgramName;
    String m_ProgramVersion;
    String m_RegisteredOrganization;
    String m_RegisteredUser;
    String m_SerialNumber;

    public string LicenseNumber {
      get { return m_LicenseNumber; }
      set { m_LicenseNumber = value; }
    }

    public string ProgramName {
      get { return m_ProgramName; }
      set { m_ProgramName = value; }
    }

    public string ProgramVersion {
      get { return m_ProgramVersion; }
      set { m_ProgramVersion = value; }
    }

    public string RegisteredOrganization {
      get { return m_RegisteredOrganization; }
      set { m_RegisteredOrganization = value; }
    }

    public string RegisteredUser {
      get { return m_RegisteredUser; }
      set { m_RegisteredUser = value; }
    }

    public string SerialNumber {
      get { return m_SerialNumber; }
      set { m_SerialNumber = value; }
    }
  }
}
