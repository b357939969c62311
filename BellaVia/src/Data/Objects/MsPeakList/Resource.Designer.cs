using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace BellaVia.Data.Objects.MsPeakList
{
	/// <summary>
	/// Strongly typed resource class for looking up localized strings.
	/// </summary>
	[DebuggerNonUserCode]
	[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
	internal class Resource
	{
		private static ResourceManager resourceMan;

		private static CultureInfo resourceCulture;

		internal Resource()
		{
		}

		/// <summary>
		/// Cached ResourceManager instance used by this class.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static ResourceManager ResourceManager
		{
			get
			{
				if (object.ReferenceEquals(resourceMan, null))
				{
					ResourceManager temp = new ResourceManager("BellaVia.Data.Objects.MsPeakList.Resource", typeof(Resource).Assembly);
					resourceMan = temp;
				}
				return resourceMan;
			}
		}

		/// <summary>
		/// Overrides the current thread's CurrentUICulture property for all
		/// resource lookups using this strongly typed resource class.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static CultureInfo Culture
		{
			get
			{
				return resourceCulture;
			}
			set
			{
				resourceCulture = value;
			}
		}

		internal static string Pl_Obj_Not_PeakList
		{
			get
			{
				return ResourceManager.GetString("Pl_Obj_Not_PeakList", resourceCulture);
			}
		}

		internal static string Pl_Obj_Not_PeakSnap
		{
			get
			{
				return ResourceManager.GetString("Pl_Obj_Not_PeakSnap", resourceCulture);
			}
		}

		internal static string Pl_Obj_Not_PeakStandard
		{
			get
			{
				return ResourceManager.GetString("Pl_Obj_Not_PeakStandard", resourceCulture);
			}
		}

		internal static string Pl_Obj_Not_PeakTag
		{
			get
			{
				return ResourceManager.GetString("Pl_Obj_Not_PeakTag", resourceCulture);
			}
		}
	}
}
