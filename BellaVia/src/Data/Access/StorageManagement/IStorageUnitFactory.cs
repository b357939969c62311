/*
 * Declares how storage units are made and opened: from a file path and name (with or without
 * metadata), from a repository guid plus a hierarchy of names, or by opening a path. CanOpen lets
 * a caller test a path before calling Open.
 */
using System;
using System.Collections.Generic;

namespace BellaVia.Data.Access.StorageManagement
{
	public interface IStorageUnitFactory
	{
		IStorageUnit CreateOldFileSystem(string path, string name);
		IStorageUnit CreateStorageFileSystem(string path, string name, IStorageUnitMetadata metadata);
		IStorageUnit CreateStorage(Guid repository, IEnumerable<string> hierarchy, string name, IStorageUnitMetadata metadata);

		IStorageUnit Open(string path, bool writable);
		bool CanOpen(string path);
	}
}
