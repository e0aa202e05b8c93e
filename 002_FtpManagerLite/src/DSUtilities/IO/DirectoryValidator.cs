/*
 * Checks a folder path step by step and returns a DirectoryValidationResult with the outcome, the
 * path and a user message built by Result. Validate first rejects empty input and bad characters,
 * then resolves the full path and checks its length, whether it names a file, and the state of the
 * drive or share, and only then looks at the folder itself. CreateFolder runs last, and only when
 * creation is asked for and the folder is missing. IsNetworkPath chooses between the two
 * missing-root results, and IsReadPermissionAvailable also serves the other permission queries.
 */
using System;
using System.IO;
using FtpManagerLite.StringResources;

namespace DSUtilities.IO
{
    internal sealed class DirectoryValidator : IDirectoryValidator
    {
        /// <summary>
        /// Full paths of this length or more are refused, so at most 247 characters pass.
        /// </summary>
        private const int MaxPathLength = 248;
        /// <summary>
        /// Limits for a folder that Validate creates: the path may be at most 180 characters long,
        /// and at most two levels may be missing.
        /// </summary>
        private const int MaxCreatedPathLength = 180;
        private const int MaxCreatedLevels = 2;

        public DirectoryValidationResult Validate(string folderPath, bool checkReadPermission)
        {
            return Validate(folderPath, checkReadPermission, false);
        }

        public DirectoryValidationResult Validate(string folderPath, bool checkReadPermission, bool createFolder)
        {
            if (string.IsNullOrWhiteSpace(folderPath))
            {
                return Result(DirectoryValidationResultType.InvalidPath, folderPath);
            }
            // Tested before the path is resolved, so invalid characters get their own result type.
            if (folderPath.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
            {
                return Result(DirectoryValidationResultType.InvalidCharacters, folderPath);
            }
            string fullPath;
            try
            {
                fullPath = Path.GetFullPath(folderPath);
            }
            catch (PathTooLongException)
            {
                return Result(DirectoryValidationResultType.PathTooLong, folderPath);
            }
            catch (Exception)
            {
                // Any other failure to resolve the path counts as InvalidPath. Results before this
                // point carry the input as given, and later ones carry fullPath.
                return Result(DirectoryValidationResultType.InvalidPath, folderPath);
            }
            if (fullPath.Length >= MaxPathLength)
            {
                return Result(DirectoryValidationResultType.PathTooLong, fullPath);
            }
            if (File.Exists(fullPath))
            {
                return Result(DirectoryValidationResultType.PathIsAFile, fullPath);
            }
            string root = Path.GetPathRoot(fullPath);
            if (!Directory.Exists(root))
            {
                // A missing root means an absent drive or an unreachable share. A mapped drive
                // whose root is gone reports DriveNotFound, because IsNetworkPath needs the root
                // to exist to see it as a network drive.
                return Result(IsNetworkPath(fullPath) ? DirectoryValidationResultType.NetworkPathNotFound : DirectoryValidationResultType.DriveNotFound, fullPath);
            }
            // Only local drives are asked whether they are ready.
            if (!IsNetworkPath(fullPath) && !new DriveInfo(root).IsReady)
            {
                return Result(DirectoryValidationResultType.DriveNotReady, fullPath);
            }
            if (Directory.Exists(fullPath))
            {
                if (checkReadPermission && !IsReadPermissionAvailable(fullPath))
                {
                    return Result(DirectoryValidationResultType.InsufficientPermission, fullPath);
                }
                // The caller's mode decides the success name: Successful when creation was
                // allowed, FolderFound for a plain check.
                return Result(createFolder ? DirectoryValidationResultType.Successful : DirectoryValidationResultType.FolderFound, fullPath);
            }
            if (!createFolder)
            {
                return Result(DirectoryValidationResultType.FolderNotFound, fullPath);
            }
            // No read-permission check is made on a folder created here.
            return CreateFolder(fullPath);
        }

        private static DirectoryValidationResult CreateFolder(string fullPath)
        {
            // Counts the folder and each missing ancestor up to the first one that exists. For
            // example, if C:\Data exists, C:\Data\A\B gives 2 and may be created, while
            // C:\Data\A\B\C gives 3 and is refused.
            int missingLevels = 0;
            for (DirectoryInfo folder = new DirectoryInfo(fullPath); folder != null && !folder.Exists; folder = folder.Parent)
            {
                missingLevels++;
            }
            if (missingLevels > MaxCreatedLevels)
            {
                return Result(DirectoryValidationResultType.CanBeCreatedButMorethan2SubLevels, fullPath);
            }
            // Tested after the level count, so a path that is both too deep and too long reports
            // the level result.
            if (fullPath.Length > MaxCreatedPathLength)
            {
                return Result(DirectoryValidationResultType.CanBeCreatedButMoreThan180Charaters, fullPath);
            }
            try
            {
                Directory.CreateDirectory(fullPath);
                return Result(DirectoryValidationResultType.Successful, fullPath);
            }
            catch (UnauthorizedAccessException)
            {
                return Result(DirectoryValidationResultType.InsufficientPermission, fullPath);
            }
            catch (IOException)
            {
                // Any other I/O failure during creation is reported as UnknownError with the
                // generic message.
                return Result(DirectoryValidationResultType.UnknownError, fullPath);
            }
        }

        private static DirectoryValidationResult Result(DirectoryValidationResultType type, string folderPath)
        {
            string errorMessage;
            // Only the two success types get an empty message. PathTooLong, InsufficientPermission
            // and NetworkPathNotFound have their own texts, and every other type, including
            // FolderNotFound and both creation refusals, falls to the generic text.
            switch (type)
            {
                case DirectoryValidationResultType.FolderFound:
                case DirectoryValidationResultType.Successful:
                    errorMessage = string.Empty;
                    break;
                case DirectoryValidationResultType.PathTooLong:
                    errorMessage = Strings.FolderPathMustBeLessThan247Characters;
                    break;
                case DirectoryValidationResultType.InsufficientPermission:
                    errorMessage = Strings.FolderNotAccessiblePleaseCheckFolderPermissions;
                    break;
                case DirectoryValidationResultType.NetworkPathNotFound:
                    errorMessage = Strings.FolderNotAccessiblePleaseCheckNetworkSettings;
                    break;
                default:
                    errorMessage = Strings.FolderIsNotAccessible;
                    break;
            }
            return new DirectoryValidationResult(type, folderPath, errorMessage);
        }

        public bool IsNetworkPath(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return false;
            }
            // UNC paths count as network paths from their prefix alone, without touching the
            // network.
            if (path.StartsWith(@"\\", StringComparison.Ordinal) || path.StartsWith("//", StringComparison.Ordinal))
            {
                return true;
            }
            try
            {
                string root = Path.GetPathRoot(Path.GetFullPath(path));
                // A drive-letter path is a network path only when its root exists and is a network
                // drive. Any failure while resolving it gives false.
                return Directory.Exists(root) && new DriveInfo(root).DriveType == DriveType.Network;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool IsReadPermissionAvailable(string folderPath)
        {
            try
            {
                // Listing the entries is the test. Access and I/O errors mean the folder is not
                // readable, and other exceptions pass to the caller.
                Directory.GetFileSystemEntries(folderPath);
                return true;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
            catch (IOException)
            {
                return false;
            }
        }

        public string GetAccessDeniedFolderPath(string folderPath)
        {
            string denied = GetReadAccessDeniedFolderPath(folderPath);
            // Turns the empty string of GetReadAccessDeniedFolderPath into null.
            return denied.Length == 0 ? null : denied;
        }

        public string GetReadAccessDeniedFolderPath(string folderPath)
        {
            DirectoryInfo folder = new DirectoryInfo(folderPath);
            string denied = string.Empty;
            // Walks from the folder up to its root and overwrites the result at each unreadable
            // folder, so the one nearest the root wins. For example, with C:\A and C:\A\B\C
            // unreadable, C:\A is returned. Missing folders are skipped.
            for (; folder != null; folder = folder.Parent)
            {
                if (folder.Exists && !IsReadPermissionAvailable(folder.FullName))
                {
                    denied = folder.FullName;
                }
            }
            return denied;
        }

        public ulong GetFreeDiskSpace(string root)
        {
            if (string.IsNullOrEmpty(root))
            {
                // With no root given, the drive of the process's current directory is used.
                root = Path.GetPathRoot(Environment.CurrentDirectory);
            }
            // Counts only the bytes available to the current user, which may be fewer than the
            // drive's total free space.
            return (ulong)new DriveInfo(root).AvailableFreeSpace;
        }
    }
}
