using System;

namespace BellaVia.Storage
{
	/// <summary>
	/// Indicates all relations (or the type of relation) of a blob resource to a memory GUID.
	/// </summary>
	public struct GuidRelation : IEquatable<GuidRelation>
	{
		private Guid m_Guid;
		private RelationTypeValue m_RelationType;

		/// <summary>
		/// Other GUID.
		/// </summary>
		public Guid OtherGuid
		{
			get { return m_Guid; }
			// This is a mutable struct. Setting a property on a copy, such as one read from a list
			// indexer, leaves the stored element unchanged.
			set { m_Guid = value; }
		}
		/// <summary>
		/// Type of relation.
		/// </summary>
		public RelationTypeValue RelationType
		{
			get { return m_RelationType; }
			set { m_RelationType = value; }
		}

		/// <summary>
		/// Creates a new GuidRelation instance.
		/// </summary>
		/// <param name="otherGuid">Other GUID.</param>
		/// <param name="relationType">Type of relation.</param>
		public GuidRelation(Guid otherGuid, RelationTypeValue relationType)
		{
			m_Guid = otherGuid;
			m_RelationType = relationType;
		}

		#region Overrides
		/// <summary>
		/// Checks whether the GuidRelations are equal.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj == null || GetType() != obj.GetType()) {
				return false;
			}

			// Unboxing here is safe because the exact-type check above guarantees obj holds a
			// GuidRelation.
			GuidRelation other = (GuidRelation)obj;
			return this.Equals(other);
		}

		/// <summary>
		/// Hash code for this object (based on the OtherGuid only).
		/// </summary>
		public override int GetHashCode()
		{
			// The hash uses OtherGuid only. Relations that differ only in RelationType collide in
			// the hash but still compare unequal, which keeps the Equals and GetHashCode contract
			// intact.
			return m_Guid.GetHashCode();
		}
		#endregion

		#region IEquatable<GuidRelation> Members

		/// <summary>
		/// Checks whether the GuidRelations are equal.
		/// </summary>
		public bool Equals(GuidRelation other)
		{
			// Both the GUID and the relation type must match for two relations to be equal.
			return (this.m_Guid == other.m_Guid) && (this.m_RelationType == other.m_RelationType);
		}

		/// <summary>
		/// Checks whether the GuidRelations are equal (== operator).
		/// </summary>
		public static bool operator ==(GuidRelation left, GuidRelation right)
		{
			return left.Equals(right);
		}

		/// <summary>
		/// Checks whether the GuidRelations are equal (!= operator).
		/// </summary>
		public static bool operator !=(GuidRelation left, GuidRelation right)
		{
			return !left.Equals(right);
		}
		#endregion
	}

	/// <summary>
	/// For use by IBlobCalls (such as BlobResource.ParseFromMemoryString()).
	/// </summary>
	public struct ParsedInformationFromString
	{
		/// <summary>
		/// Indicates the resource type (R3D, OBJECT, BLOB...).
		/// </summary>
		public ParsedTypeFromStringValue Type
		{
			get { return m_Type; }
			set { m_Type = value; }
		}

		/// <summary>
		/// Repository guid.
		/// </summary>
		public Guid RepositoryGuid
		{
			get { return m_RepositoryGuid; }
			set { m_RepositoryGuid = value; }
		}
		/// <summary>
		/// Project guid.
		/// </summary>
		public Guid ProjectGuid
		{
			get { return m_ProjectGuid; }
			set { m_ProjectGuid = value; }
		}
		/// <summary>
		/// Sandbox guid.
		/// </summary>
		public Guid SandboxGuid
		{
			get { return m_SandboxGuid; }
			set { m_SandboxGuid = value; }
		}
		/// <summary>
		/// Object guid.
		/// </summary>
		public Guid ObjectGuid
		{
			get { return m_ObjectGuid; }
			set { m_ObjectGuid = value; }
		}

		/// <summary>
		/// Until they are set, all fields hold defaults: Type is enum value 0 and every GUID is
		/// Guid.Empty.
		/// </summary>
		private ParsedTypeFromStringValue m_Type;
		private Guid m_RepositoryGuid;
		private Guid m_ProjectGuid;
		private Guid m_SandboxGuid;
		private Guid m_ObjectGuid;
	}
}
