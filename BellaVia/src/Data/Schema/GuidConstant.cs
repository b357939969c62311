/*
 * Holds named schema GUIDs as static read-only instances, each parsed once from its text when the
 * class is first used.
 */
namespace BellaVia.Data.Schema
{
	public class GuidConstant
	{
		private System.Guid m_Value = System.Guid.Empty;
		/// <summary>
		/// A malformed string makes new Guid throw, which fails the static initialization of the
		/// whole type.
		/// </summary>
		protected GuidConstant(string sValue)
		{
			m_Value = new System.Guid(sValue);
		}
		public override string ToString()
		{
			// Guid's default format gives lowercase hyphenated text, whatever casing the source
			// string used.
			return m_Value.ToString();
		}
		public System.Guid Value
		{
			get { return m_Value; }
		}

		public static readonly GuidConstant SchemaAida = new GuidConstant("1182af04-e6f4-4006-9605-2762abe290fc");
		public static readonly GuidConstant SchemaBlobResult = new GuidConstant("CCB5870A-27AA-4c5f-856D-E805C126FED7");
		public static readonly GuidConstant SchemaCalibration = new GuidConstant("C7CFE237-2AB2-4DFF-A2CC-1C34F0360E1A");
		public static readonly GuidConstant SchemaLc = new GuidConstant("52E18B90-E792-44b1-A7E6-079D1E27C143");
		public static readonly GuidConstant SchemaMaldi = new GuidConstant("498F83D1-657D-4860-BDFA-62FF0806E64B");
	}
}
