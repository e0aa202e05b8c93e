/*
 * Tells whether a file exists and can be opened for reading, and builds a usable file name from
 * text. HasReadAccessToFile reduces FileExists to a yes-or-no answer.
 */
using System;
using System.IO;
using System.Linq;

namespace DSUtilities.IO
{
    internal sealed class FileValidator : IFileValidator
    {
        public bool HasReadAccessToFile(string filePath)
        {
            return FileExists(filePath) == FileValidationResult.Accessible;
        }

        public FileValidationResult FileExists(string filePath)
        {
            if (!File.Exists(filePath))
            {
                return FileValidationResult.FileNotFound;
            }
            try
            {
                // Opening and at once closing the file proves read access. A file locked by
                // another process, or denied to the user, reports AccessDenied.
                using (File.OpenRead(filePath))
                {
                    return FileValidationResult.Accessible;
                }
            }
            catch (UnauthorizedAccessException)
            {
                return FileValidationResult.AccessDenied;
            }
            catch (IOException)
            {
                return FileValidationResult.AccessDenied;
            }
        }

        public string GetDefaultFileName(string fileName)
        {
            char[] invalidChars = Path.GetInvalidFileNameChars();
            // Drops each invalid character, then trims, so "a:b?.txt " becomes "ab.txt". A null
            // name throws.
            return new string(fileName.Where(c => !invalidChars.Contains(c)).ToArray()).Trim();
        }
    }
}
