// Stand-in: the system's default web browser is a host program that this machine lacks (and Mono
// cannot hand a link to one). A link it is asked to open is printed; nothing opens.
using System;

namespace DSUtilities
{
    internal static class DefaultWebBrowser
    {
        internal static void Open(string link)
        {
            Console.WriteLine("Web browser asked to open: {0} (stand-in: nothing opens)", link);
        }
    }
}
