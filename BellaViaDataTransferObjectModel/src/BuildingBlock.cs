using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace BellaVia.Data.Transfer.ObjectModel
{
 /// <summary>
 /// This transport object class represents an monomer/atom of a molecule.
 /// </summary>
 [Serializable]
 [Guid("3B614D38-0DBC-4785-9F5F-97DA8DC96D03")]
 public class BuildingBlock : DtoBase, ISerializable
 {
  #region Member variables

  private string abbreviation;
  private string categoryName;
  private string fullName;
  private string molecularFormula;
  private string singleLetterCode;
  private double? averageMass;
  private double? monoisotopicMass;
  private double? nominalMass;

  /// <summary>
  /// This value must stay equal to the Guid attribute on the class, since the type is identified by
  /// it on both sides of a transfer.
  /// </summary>
  private static readonly Guid s_TypeGuid = new Guid("3B614D38-0DBC-4785-9F5F-97DA8DC96D03");

  #endregion Member variables

  /// <summary>
  /// Gets the <see cref="Guid"/> associated with the type of the current instance.
  /// </summary>
  /// <value>The <see cref="Guid"/> associated with the current type of this instance.</value>
  public override Guid TypeGuid
  {
   get { return s_TypeGuid; }
  }

  #region Construction and termination

  /// <summary>
  /// Initializes a new instance of the <see cref="BuildingBlock"/> class with the serialized data.
  /// </summary>
  /// <param name="info">The <see cref="SerializationInfo"/> that holds the serialized object data.</param>
  /// <param name="context">The <see cref="StreamingContext"/> that contains contextual information about the source or destination.</param>
  /// <exception cref="ArgumentNullException">
  /// The <paramref name="info"/> parameter is a null reference (Nothing in Visual Basic).
  /// </exception>
  public BuildingBlock(SerializationInfo info, StreamingContext context)
  {
   if (info == null)
    throw new ArgumentNullException("info");

   // Entries are matched by name rather than read with GetValue, so a missing name leaves its
   // field at the default (null) instead of throwing, and an unknown name is ignored.
   foreach (SerializationEntry entry in info)
   {
    // Names here must match the keys written in GetObjectData exactly, including case; renaming
    // one side alone silently drops that field on reload.
    if ("Abbreviation" == entry.Name)
    {
     abbreviation = (string) entry.Value;
     continue;
    }
    if ("AverageMass" == entry.Name)
    {
     // The cast to double? accepts a stored null as well as a boxed double; a value of another
     // numeric type would throw InvalidCastException.
     averageMass = (double?) entry.Value;
     continue;
    }
    if ("CategoryName" == entry.Name)
    {
     categoryName = (string) entry.Value;
     continue;
    }
    if ("FullName" == entry.Name)
    {
     fullName = (string) entry.Value;
     continue;
    }
    if ("MolecularFormula" == entry.Name)
    {
     molecularFormula = (string) entry.Value;
     continue;
    }
    if ("MonoisotopicMass" == entry.Name)
    {
     monoisotopicMass = (double?) entry.Value;
     continue;
    }
    if ("NominalMass" == entry.Name)
    {
     nominalMass = (double?) entry.Value;
     continue;
    }
    if ("SingleLetterCode" == entry.Name)
    {
     singleLetterCode = (string) entry.Value;
     continue;
    }
   }
  }

  /// <summary>
  /// <para>When overridden in a derived class, sets the <see cref="SerializationInfo"/> with information about the object.</para>
  /// </summary>
  /// <param name="info">The <see cref="SerializationInfo"/> that holds the serialized object data.</param>
  /// <param name="context">The <see cref="StreamingContext"/> that contains contextual information about the source or destination.</param>
  /// <exception cref="ArgumentNullException">
  /// The <paramref name="info"/> parameter is a null reference (Nothing in Visual Basic).
  /// </exception>
  /// <filterpriority>1</filterpriority>
  /// <PermissionSet>
  /// 	<IPermission class="System.Security.Permissions.SecurityPermission, mscorlib, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Flags="SerializationFormatter"/>
  /// </PermissionSet>
  [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
  public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
  {
   if (info == null)
    throw new ArgumentNullException("info");

   // Each key written here is read back by name in the serialization constructor, so the two lists
   // must change together.
   info.AddValue("Abbreviation", abbreviation);
   // A null mass is stored as null, and the reading side turns it back into an empty double?.
   info.AddValue("AverageMass", averageMass);
   info.AddValue("CategoryName", categoryName);
   info.AddValue("FullName", fullName);
   info.AddValue("MolecularFormula", molecularFormula);
   info.AddValue("MonoisotopicMass", monoisotopicMass);
   info.AddValue("NominalMass", nominalMass);
   info.AddValue("SingleLetterCode", singleLetterCode);
  }

  /// <summary>
  /// Initializes a new instance of the <see cref="BuildingBlock"/> class.
  /// </summary>
  public BuildingBlock()
  {
  }

  /// <summary>
  /// Initializes a new instance of the <see cref="BuildingBlock"/> class.
  /// </summary>
  /// <param name="abbreviation">The abbreviation.</param>
  /// <param name="categoryName">The category name.</param>
  /// <param name="fullName">The full name.</param>
  /// <param name="molecularFormula">The molecular formula.</param>
  /// <param name="singleLetterCode">The single letter code.</param>
  public BuildingBlock(string abbreviation, string categoryName, string fullName, string molecularFormula,
          string singleLetterCode)
  {
   // This overload leaves all three masses null.
   this.abbreviation = abbreviation;
   this.categoryName = categoryName;
   this.fullName = fullName;
   this.molecularFormula = molecularFormula;
   this.singleLetterCode = singleLetterCode;
  }

  /// <summary>
  /// Initializes a new instance of the <see cref="BuildingBlock"/> class.
  /// </summary>
  /// <param name="abbreviation">The abbreviation.</param>
  /// <param name="averageMass">The average mass.</param>
  /// <param name="categoryName">The category name.</param>
  /// <param name="fullName">The full name.</param>
  /// <param name="molecularFormula">The molecular formula.</param>
  /// <param name="monoisotopicMass">The monoisotopic mass.</param>
  /// <param name="nominalMass">The nominal mass.</param>
  /// <param name="singleLetterCode">The single letter code.</param>
  public BuildingBlock(string abbreviation, double? averageMass, string categoryName, string fullName,
          string molecularFormula, double? monoisotopicMass, double? nominalMass, string singleLetterCode)
  {
   this.abbreviation = abbreviation;
   this.averageMass = averageMass;
   this.categoryName = categoryName;
   this.fullName = fullName;
   this.molecularFormula = molecularFormula;
   this.monoisotopicMass = monoisotopicMass;
   this.nominalMass = nominalMass;
   this.singleLetterCode = singleLetterCode;
  }

  #endregion Construction and termination

  #region TransportObject Specific

  /// <summary>Gets or sets the abbreviation.</summary>
  public string Abbreviation
  {
   get { return abbreviation; }
   set { abbreviation = value; }
  }

  /// <summary>Gets or sets the average mass.</summary>
  public double? AverageMass
  {
   get { return averageMass; }
   set { averageMass = value; }
  }

  /// <summary>Gets or sets the name of the category.</summary>
  public string CategoryName
  {
   get { return categoryName; }
   set { categoryName = value; }
  }

  /// <summary>Gets or sets the full name.</summary>
  public string FullName
  {
   get { return fullName; }
   set { fullName = value; }
  }

  /// <summary>Gets or sets the molecular formula.</summary>
  public string MolecularFormula
  {
   get { return molecularFormula; }
   set { molecularFormula = value; }
  }

  /// <summary>Gets or sets the monoisotopic mass.</summary>
  public double? MonoisotopicMass
  {
   get { return monoisotopicMass; }
   set { monoisotopicMass = value; }
  }

  /// <summary>Gets or sets the nominal mass.</summary>
  public double? NominalMass
  {
   get { return nominalMass; }
   set { nominalMass = value; }
  }

  /// <summary>Gets or sets the single letter code.</summary>
  public string SingleLetterCode
  {
   get { return singleLetterCode; }
   set { singleLetterCode = value; }
  }

  #endregion TransportObject Specific
 }
}
