/*
 * Marker values for the container file layout, plus the mode a container is opened in.
 */
namespace BellaVia.Storage
{
	/// <summary>
	/// Each format enum reserves zero as None and all bits set as its unknown value, with the real
	/// marker in between.
	/// </summary>
	public enum ContainerFormat : uint
	{
		None = 0x00000000,
		CONTAINER_FORMAT = 0xBFACF001,
		CONTAINER_FORMAT_UNKOWN = 0xFFFFFFFF
	}

	public enum ContainerVersion : uint
	{
		None = 0x00000000,
		CONTAINER_VERSION_1 = 0xBCF00001,
		CONTAINER_VERSION_UNKNOWN = 0xFFFFFFFF
	}

	public enum SessionFooterFormat : uint
	{
		None = 0x00000000,
		SESSION_FOOTER_FORMAT_1 = 0xBCFF0001,
		SESSION_FOOTER_FORMAT_UNKNOWN = 0xFFFFFFFF
	}

	/// <summary>
	/// Entry header and footer markers are 16-bit, while container, version and session footer
	/// markers are 32-bit.
	/// </summary>
	public enum EntryHeaderFormat : ushort
	{
		None = 0x0000,
		ENTRY_HEADER_FORMAT_1 = 0xCFA1,
		ENTRY_HEADER_FORMAT_UNKNOWN = 0xFFFF
	}

	public enum EntryFooterFormat : ushort
	{
		None = 0x0000,
		ENTRY_FOOTER_FORMAT_1 = 0xCFF1,
		ENTRY_FOOTER_FORMAT_UNKNOWN = 0xFFFF
	}

	
	/// <summary>
	/// Plain values, not bit flags.
	/// </summary>
	public enum ContainerMode
	{
		ReadOnlyExisting = 0x0001,
		ReadWriteExisting = 0x002,
		ReadWriteCreate = 0x003
	}
}
