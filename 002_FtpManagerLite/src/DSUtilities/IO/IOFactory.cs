/*
 * A single shared factory that hands out a new validator on each call. The validator classes are
 * internal, so other assemblies reach them only through these interfaces.
 */
namespace DSUtilities.IO
{
    public sealed class IOFactory
    {
        private static readonly IOFactory _instance = new IOFactory();

        private IOFactory()
        {
        }

        public static IOFactory Instance
        {
            get { return _instance; }
        }

        public IDirectoryValidator CreateDirectoryValidator()
        {
            return new DirectoryValidator();
        }

        public IFileValidator CreateFileValidator()
        {
            return new FileValidator();
        }
    }
}
