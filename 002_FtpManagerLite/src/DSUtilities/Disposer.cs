using System;

namespace DSUtilities
{
    /// <summary>
    /// Disposes an object held in a field and clears the field.
    /// </summary>
    public static class Disposer
    {
        public static void Dispose<T>(ref T disposable) where T : class
        {
            var item = disposable as IDisposable;
            disposable = null;
            if (item != null)
                item.Dispose();
        }
    }
}
