// Stand-in for the host SDK's DXP.Utils hash members (file and string MD5), which library reading
// and the model hashes need.
namespace DXP
{
    public static partial class Utils
    {
        /// <summary>The MD5 of the file's bytes, as 32 upper-case hex digits.</summary>
        public static string GetFileMD5Hash(string fileName)
        {
            return HostStandIn.LibraryFile.Md5(System.IO.File.ReadAllBytes(fileName));
        }

        /// <summary>The MD5 of the string's UTF-8 bytes, as 32 upper-case hex digits.</summary>
        public static string GetStringMD5Hash(string text)
        {
            return HostStandIn.LibraryFile.Md5(text);
        }
    }
}
