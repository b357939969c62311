/*
 * Stand-in for the Windows kernel32.dll on Linux: only CreateFile, which
 * BellaVia.Storage.Utilities.NativeMethods calls. It opens the file with the access rights and
 * the creation disposition that UnmanagedFileLoader maps, keeps the share mode with advisory
 * locks (no sharing: exclusive lock; any sharing: shared lock, so that a second exclusive open
 * is refused) and returns the file descriptor, or -1 (INVALID_HANDLE_VALUE) on failure.
 */
#include <fcntl.h>
#include <stdint.h>
#include <sys/file.h>
#include <unistd.h>

#define GENERIC_READ 0x80000000u
#define GENERIC_WRITE 0x40000000u
#define CREATE_NEW 1u
#define CREATE_ALWAYS 2u
#define OPEN_EXISTING 3u
#define OPEN_ALWAYS 4u
#define TRUNCATE_EXISTING 5u

intptr_t CreateFile(const char *fileName, uint32_t desiredAccess, uint32_t shareMode, void *securityAttributes,
                    uint32_t creationDisposition, uint32_t flagsAndAttributes, void *templateFile)
{
    int flags = O_CLOEXEC;
    int fd;
    (void)securityAttributes;
    (void)flagsAndAttributes;
    (void)templateFile;

    if ((desiredAccess & GENERIC_READ) && (desiredAccess & GENERIC_WRITE))
        flags |= O_RDWR;
    else if (desiredAccess & GENERIC_WRITE)
        flags |= O_WRONLY;
    else
        flags |= O_RDONLY;

    switch (creationDisposition) {
    case CREATE_NEW:
        flags |= O_CREAT | O_EXCL;
        break;
    case CREATE_ALWAYS:
    case OPEN_ALWAYS:
        flags |= O_CREAT;
        break;
    case OPEN_EXISTING:
    case TRUNCATE_EXISTING:
        break;
    default:
        return -1;
    }

    fd = open(fileName, flags, 0666);
    if (fd < 0)
        return -1;
    /* The lock is taken before truncating, so a refused open leaves the file as it was. */
    if (flock(fd, (0 == shareMode ? LOCK_EX : LOCK_SH) | LOCK_NB) != 0 ||
        ((CREATE_ALWAYS == creationDisposition || TRUNCATE_EXISTING == creationDisposition) && ftruncate(fd, 0) != 0)) {
        close(fd);
        return -1;
    }
    return fd;
}
