// Stand-in for Java.Security.MessageDigest, over .NET's hash algorithms.
using System.IO;
using System.Security.Cryptography;

namespace Java.Security
{
    public partial class MessageDigest : Java.Lang.Object
    {
        readonly string algorithm;
        readonly MemoryStream input = new MemoryStream();
        MessageDigest(string algorithm) { this.algorithm = algorithm; }

        public static MessageDigest GetInstance(string algorithm)
        {
            // Only SHA, SHA-1, SHA-256 and MD5 are accepted, so names that Android provides, such
            // as SHA-512, throw here.
            switch (algorithm.ToUpperInvariant().Replace("-", ""))
            {
                case "SHA": case "SHA1": case "SHA256": case "MD5": return new MessageDigest(algorithm.ToUpperInvariant().Replace("-", ""));
                default: throw new NoSuchAlgorithmException(algorithm + " MessageDigest not available");
            }
        }

        public void Update(byte[] input) { this.input.Write(input, 0, input.Length); }

        public byte[] Digest()
        {
            var data = input.ToArray();
            input.SetLength(0);
            switch (algorithm)
            {
                case "SHA256": return SHA256.HashData(data);
                case "MD5": return MD5.HashData(data);
                default: return SHA1.HashData(data);
            }
        }
    }

    public partial class NoSuchAlgorithmException : Java.Lang.Exception
    {
        public NoSuchAlgorithmException(string message) : base(message) { }
    }
}
