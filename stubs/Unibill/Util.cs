// Stand-in for Unibill's file helper (namespace Unibill.Impl): reads a text file.
using System.IO;

namespace Unibill.Impl
{
    public static class Util
    {
        public static string ReadAllText(string path)
        {
            return File.ReadAllText(path);
        }
    }
}
