// Stand-ins for the converters of the older Itipro file versions (.tp4 to .tp8). Their formats are not known here,
// so Convert hands back the file as it is: BinaryFormatter then reads it if it already has the current layout, and
// otherwise fails with the SerializationException that ItiApp reports as an unreadable file.
namespace Selnodor.Extension.Itipro4Linker
{
    public static class Itipro4Linker
    {
        public static string Convert(string strFileName)
        {
            return strFileName;
        }
    }
}

namespace Selnodor.Extension.Itipro5Linker
{
    public static class Itipro5Linker
    {
        public static string Convert(string strFileName)
        {
            return strFileName;
        }
    }
}

namespace Selnodor.Extension.Itipro6Linker
{
    public static class Itipro6Linker
    {
        public static string Convert(string strFileName)
        {
            return strFileName;
        }
    }
}

namespace Selnodor.Extension.Itipro7Linker
{
    public static class Itipro7Linker
    {
        public static string Convert(string strFileName)
        {
            return strFileName;
        }
    }
}

namespace Selnodor.Extension.Itipro8Linker
{
    public static class Itipro8Linker
    {
        public static string Convert(string strFileName)
        {
            return strFileName;
        }
    }
}
