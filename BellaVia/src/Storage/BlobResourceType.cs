using System.Globalization;

namespace BellaVia.Storage
{
	/// <summary>
	/// Indicates the type of a blob resource (BlobResource).
	/// </summary>
	public struct BlobResourceType : System.IComparable<BlobResourceType>, System.IComparable, System.IEquatable<BlobResourceType>, System.IFormattable
	{
		/// <summary>
		/// Creates a new instance of the type BlobResourceType.
		/// </summary>
		public BlobResourceType(ResourceTypeValue value)
		{
			// The enum value is narrowed to ushort in an unchecked context, so a member outside
			// 0..65535 wraps silently; for example, 65536 would be stored as 0.
			m_value = (ushort)value;
		}

		/// <summary>
		/// Returns the value associated with this BlobResourceType.
		/// </summary>
		public ushort Value
		{
			get { return m_value; }
		}

		

		/// <summary>
		/// Returns a string representation of this BlobResourceType.
		/// </summary>
		public override string ToString()
		{
			// Casts back to the enum for a readable name. A stored value with no named member
			// prints as its number instead.
			return ((ResourceTypeValue)m_value).ToString(System.Globalization.CultureInfo.InvariantCulture);
		}

        /// <summary>
        /// Compares the current instance with another <see cref="BlobResourceType"/>.
        /// </summary>
        /// <param name="other">An instance of <see cref="BlobResourceType"/> to compare with this instance.</param>
        /// <returns>
        /// A 32-bit signed integer that indicates the relative order of the objects being compared.
        /// The return value has the following meanings: Less than zero This instance is less than value.
        /// Zero This instance is equal to value. Greater than zero This instance is greater than value.
        /// </returns>
        public int CompareTo(BlobResourceType other)
        {
            // Ordering follows the numeric code, not the enum name, so sorting puts lower codes
            // first.
            return m_value.CompareTo(other.m_value);
        }

		int System.IComparable.CompareTo(object obj)
		{
			// A boxed null or any other type throws ArgumentException here, whereas Equals(object)
			// returns false for the same input.
			if (!(obj is BlobResourceType)) {
				string message = Properties.InterfaceResource.notBlobResourceType;
				throw new System.ArgumentException(message, "obj");
			}

			BlobResourceType other = (BlobResourceType)obj;
			return CompareTo(other);
		}

        /// <summary>
        /// Determines whether the specified <see cref="BlobResourceType"/> is equal to the current instance.
        /// </summary>
        /// <param name="other">The <see cref="BlobResourceType"/> to compare with the current <see cref="BlobResourceType"/>.</param>
        /// <returns>
        /// true if the specified <see cref="BlobResourceType"/> is equal to the current instance, otherwise false.
        /// </returns>
        public bool Equals(BlobResourceType other)
        {
            return this.m_value == other.m_value;
        }

        /// <summary>
        /// Determines whether the specified <see cref="System.Object"/> is equal to the current instance.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object"/> to compare with the current <see cref="BlobResourceType"/>.</param>
        /// <returns>
        /// true if the specified <see cref="System.Object"/> is a <see cref="BlobResourceType"/> and is equal to the current instance, otherwise false.
        /// </returns>
        public override bool Equals(object obj)
        {
            // The exact runtime type must match, so a boxed ObjectResourceType with the same code
            // is not equal to this value.
            if (obj == null || GetType() != obj.GetType()) {
                return false;
            }

            return this.m_value == ((BlobResourceType)obj).m_value;
        }

        /// <summary>
        /// Returns a 32-bit signed integer hash code based on the value of this instance.
        /// </summary>
        /// <returns>A 32-bit signed integer hash code.</returns>
        public override int GetHashCode()
        {
            // The hash depends only on m_value, which keeps it consistent with Equals and
            // CompareTo.
            return m_value.GetHashCode();
        }

        /// <summary>
        /// Compares the <see cref="BlobResourceType"/> instance on the left with the instance on the right for equality.
        /// </summary>
        /// <param name="left">The instance of type <see cref="BlobResourceType"/> on the left side of the operator.</param>
        /// <param name="right">The instance of type <see cref="BlobResourceType"/> on the right side of the operator.</param>
        /// <returns>true if left is equal to right, otherwise false.</returns>
        public static bool operator ==(BlobResourceType left, BlobResourceType right)
        {
            return left.Equals(right);
        }

        /// <summary>
        /// Compares the <see cref="BlobResourceType"/> instance on the left with the instance on the right for inequality.
        /// </summary>
        /// <param name="left">The instance of type <see cref="BlobResourceType"/> on the left side of the operator.</param>
        /// <param name="right">The instance of type <see cref="BlobResourceType"/> on the right side of the operator.</param>
        /// <returns>true if left is not equal to right, otherwise false.</returns>
        public static bool operator !=(BlobResourceType left, BlobResourceType right)
        {
            return !left.Equals(right);
        }

        /// <summary>
        /// Indicates whether the <see cref="BlobResourceType"/> instance on the left is smaller than the instance on the right.
        /// </summary>
        /// <param name="left">The instance of type <see cref="BlobResourceType"/> on the left side of the operator.</param>
        /// <param name="right">The instance of type <see cref="BlobResourceType"/> on the right side of the operator.</param>
        /// <returns>true if left is smaller than right, otherwise false.</returns>
        public static bool operator <(BlobResourceType left, BlobResourceType right)
        {
            return left.CompareTo(right) < 0;
        }

        /// <summary>
        /// Indicates whether the <see cref="BlobResourceType"/> instance on the left is greater than the instance on the right.
        /// </summary>
        /// <param name="left">The instance of type <see cref="BlobResourceType"/> on the left side of the operator.</param>
        /// <param name="right">The instance of type <see cref="BlobResourceType"/> on the right side of the operator.</param>
        /// <returns>true if left is greater than right, otherwise false.</returns>
        public static bool operator >(BlobResourceType left, BlobResourceType right)
        {
            return left.CompareTo(right) > 0;
        }

        string System.IFormattable.ToString(string format, System.IFormatProvider formatProvider)
        {
            // A custom formatter supplied by the provider takes precedence. Otherwise the numeric
            // code is formatted, not the enum name that ToString() gives. For example, "X4" on
            // code 10 yields "000A".
            if (formatProvider != null) {
                System.ICustomFormatter formatter = formatProvider.GetFormat(GetType()) as System.ICustomFormatter;
                if (formatter != null) {
                    return formatter.Format(format, this, formatProvider);
                }
            }

            return m_value.ToString(format, System.Globalization.CultureInfo.InvariantCulture);
        }

		/// <summary>
		/// This is the only state. default(BlobResourceType) holds 0 whether or not the enum
		/// defines a member for 0.
		/// </summary>
		private readonly ushort m_value;
	}
}
