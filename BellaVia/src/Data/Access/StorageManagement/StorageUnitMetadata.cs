/*
 * Plain metadata strings for a storage unit. Every field starts as an empty string, not null, and
 * the setters accept any value, including null. Date is kept as text and never parsed.
 */
using System;

namespace BellaVia.Data.Access.StorageManagement {
  class StorageUnitMetadata : IStorageUnitMetadata {
    String m_Comment = "";
    String m_Date = "";
    String m_Description = "";
    String m_SampleId = "";
    String m_SampleName = "";
    String m_User = "";

    public String Comment {
      get { return m_Comment; }
      set { m_Comment = value; }
    }

    public String Date {
      get { return m_Date; }
      set { m_Date = value; }
    }

    public String Description {
      get { return m_Description; }
      set { m_Description = value; }
    }

    public String SampleId {
      get { return m_SampleId; }
      set { m_SampleId = value; }
    }

    public String SampleName {
      get { return m_SampleName; }
      set { m_SampleName = value; }
    }

    public String User {
      get { return m_User; }
      set { m_User = value; }
    }
  }
}
