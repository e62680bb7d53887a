// Stand-in for Java.IO.File: a path on this machine's file system.
using System.IO;

namespace Java.IO
{
    public partial class File : Java.Lang.Object
    {
        public File(string pathname) { Path = pathname; }
        public File(string parent, string child) { Path = System.IO.Path.Combine(parent, child); }
        public File(File parent, string child) : this(parent.Path, child) { }

        public string Path { get; }
        public string AbsolutePath => System.IO.Path.GetFullPath(Path);
        public bool Exists() { return System.IO.File.Exists(Path) || Directory.Exists(Path); }
        public bool Mkdirs()
        {
            if (Directory.Exists(Path)) return false;
            // A failure throws here, unlike Java's mkdirs, which returns false.
            Directory.CreateDirectory(Path);
            return true;
        }
        public override string ToString() { return Path; }
    }
}
