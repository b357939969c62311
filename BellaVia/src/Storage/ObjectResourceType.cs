using System.Globalization;

namespace BellaVia.Storage
{
	/// <summary>
	/// Indicates the (sub) type of an object resource (ObjectResource).
	/// </summary>
	public struct ObjectResourceType : System.IComparable<ObjectResourceType>, System.IComparable, System.IEquatable<ObjectResourceType>, System.IFormattable
	{
		/// <summary>
		/// Creates a new instance of the type ObjectResourceType.
		/// </summary>
		public ObjectResourceType(ResourceTypeValue value)
		{
			// Narrowed to ushort without a check, so enum values above 65535 lose their high bits.
			m_value = (ushort)value;
		}

		/// <summary>
		/// Returns the value associated with this ObjectResourceType.
		/// </summary>
		public ushort Value
		{
			get { return m_value; }
		}


		/// <summary>
		/// Returns a string representation of this ObjectResourceType.
		/// </summary>
		public override string ToString()
		{
			// Shows the enum name; codes without a named member come out as plain digits.
			return ((ResourceTypeValue)m_value).ToString(System.Globalization.CultureInfo.InvariantCulture);
		}

        /// <summary>
        /// Compares the current instance with another <see cref="ObjectResourceType"/>.
        /// </summary>
        /// <param name="other">An instance of <see cref="ObjectResourceType"/> to compare with this instance.</param>
        /// <returns>
        /// A 32-bit signed integer that indicates the relative order of the objects being compared.
        /// The return value has the following meanings: Less than zero This instance is less than value.
        /// Zero This instance is equal to value. Greater than zero This instance is greater than value.
        /// </returns>
        public int CompareTo(ObjectResourceType other)
        {
            // Compares the raw ushort codes, so the order is numeric, not alphabetical by name.
            return m_value.CompareTo(other.m_value);
        }

		int System.IComparable.CompareTo(object obj)
		{
			// Unlike Equals(object), a mismatched or null argument is rejected with
			// ArgumentException rather than false.
			if (!(obj is ObjectResourceType)) {
				string message = Properties.InterfaceResource.notObjectResourceType;
				throw new System.ArgumentException(message, "obj");
			}

			ObjectResourceType other = (ObjectResourceType)obj;
			return CompareTo(other);
		}

        /// <summary>
        /// Determines whether the specified <see cref="ObjectResourceType"/> is equal to the current instance.
        /// </summary>
        /// <param name="other">The <see cref="ObjectResourceType"/> to compare with the current <see cref="ObjectResourceType"/>.</param>
        /// <returns>
        /// true if the specified <see cref="ObjectResourceType"/> is equal to the current instance, otherwise false.
        /// </returns>
        public bool Equals(ObjectResourceType other)
        {
            return this.m_value == other.m_value;
        }

        /// <summary>
        /// Determines whether the specified <see cref="System.Object"/> is equal to the current instance.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object"/> to compare with the current <see cref="ObjectResourceType"/>.</param>
        /// <returns>
        /// true if the specified <see cref="System.Object"/> is a <see cref="ObjectResourceType"/> and is equal to the current instance, otherwise false.
        /// </returns>
        public override bool Equals(object obj)
        {
            // An exact GetType match is required; a BlobResourceType with the same code is never
            // equal to an ObjectResourceType.
            if (obj == null || GetType() != obj.GetType()) {
                return false;
            }

            return this.m_value == ((ObjectResourceType)obj).m_value;
        }

        /// <summary>
        /// Returns a 32-bit signed integer hash code based on the value of this instance.
        /// </summary>
        /// <returns>A 32-bit signed integer hash code.</returns>
        public override int GetHashCode()
        {
            // Hashes the same single field that Equals compares, so equal values always share a
            // hash.
            return m_value.GetHashCode();
        }

        /// <summary>
        /// Compares the <see cref="ObjectResourceType"/> instance on the left with the instance on the right for equality.
        /// </summary>
        /// <param name="left">The instance of type <see cref="ObjectResourceType"/> on the left side of the operator.</param>
        /// <param name="right">The instance of type <see cref="ObjectResourceType"/> on the right side of the operator.</param>
        /// <returns>true if left is equal to right, otherwise false.</returns>
        public static bool operator ==(ObjectResourceType left, ObjectResourceType right)
        {
            return left.Equals(right);
        }

        /// <summary>
        /// Compares the <see cref="ObjectResourceType"/> instance on the left with the instance on the right for inequality.
        /// </summary>
        /// <param name="left">The instance of type <see cref="ObjectResourceType"/> on the left side of the operator.</param>
        /// <param name="right">The instance of type <see cref="ObjectResourceType"/> on the right side of the operator.</param>
        /// <returns>true if left is not equal to right, otherwise false.</returns>
        public static bool operator !=(ObjectResourceType left, ObjectResourceType right)
        {
            return !left.Equals(right);
        }

        /// <summary>
        /// Indicates whether the <see cref="ObjectResourceType"/> instance on the left is smaller than the instance on the right.
        /// </summary>
        /// <param name="left">The instance of type <see cref="ObjectResourceType"/> on the left side of the operator.</param>
        /// <param name="right">The instance of type <see cref="ObjectResourceType"/> on the right side of the operator.</param>
        /// <returns>true if left is smaller than right, otherwise false.</returns>
        public static bool operator <(ObjectResourceType left, ObjectResourceType right)
        {
            return left.CompareTo(right) < 0;
        }

        /// <summary>
        /// Indicates whether the <see cref="ObjectResourceType"/> instance on the left is greater than the instance on the right.
        /// </summary>
        /// <param name="left">The instance of type <see cref="ObjectResourceType"/> on the left side of the operator.</param>
        /// <param name="right">The instance of type <see cref="ObjectResourceType"/> on the right side of the operator.</param>
        /// <returns>true if left is greater than right, otherwise false.</returns>
        public static bool operator >(ObjectResourceType left, ObjectResourceType right)
        {
            return left.CompareTo(right) > 0;
        }

        string System.IFormattable.ToString(string format, System.IFormatProvider formatProvider)
        {
            // The provider's ICustomFormatter wins if it has one; the fallback formats the number
            // invariantly, so "D5" on code 7 gives "00007".
            if (formatProvider != null) {
                System.ICustomFormatter formatter = formatProvider.GetFormat(GetType()) as System.ICustomFormatter;
                if (formatter != null) {
                    return formatter.Format(format, this, formatProvider);
                }
            }

            return m_value.ToString(format, System.Globalization.CultureInfo.InvariantCulture);
        }

		/// <summary>
		/// The sole field. An unset ObjectResourceType carries code 0.
		/// </summary>
		private readonly ushort m_value;
	}
}
