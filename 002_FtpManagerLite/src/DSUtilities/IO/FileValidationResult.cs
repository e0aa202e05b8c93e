/*
 * Outcome of FileValidator.FileExists; AccessDenied covers both access and I/O failures when an
 * existing file is opened.
 */
namespace DSUtilities.IO
{
    public enum FileValidationResult
    {
        Accessible,
        FileNotFound,
        AccessDenied
    }
}
