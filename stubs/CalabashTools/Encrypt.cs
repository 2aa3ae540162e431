// Stand-in for the maker's CalabashTools library (not served by any registry): Encrypt.
// BGM's strings are plain text already, so TEXT returns them unchanged and decodes nothing.
namespace CalabashTools
{
    public class Encrypt
    {
        public static string TEXT(string text)
        {
            return text;
        }
    }
}

// Namespaces that BGM imports without using anything from them.
namespace CalabashTools.Download
{
}

namespace CalabashTools.CusForm
{
}
