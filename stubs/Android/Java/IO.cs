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
        public string Name => System.IO.Path.GetFileName(Path);
        public bool Exists() { return System.IO.File.Exists(Path) || Directory.Exists(Path); }
        public bool IsDirectory => Directory.Exists(Path);
        public long Length() { return System.IO.File.Exists(Path) ? new FileInfo(Path).Length : 0; }
        public bool Mkdirs()
        {
            if (Directory.Exists(Path)) return false;
            Directory.CreateDirectory(Path);
            return true;
        }
        public bool Delete()
        {
            if (System.IO.File.Exists(Path)) System.IO.File.Delete(Path);
            else if (Directory.Exists(Path) && Directory.GetFileSystemEntries(Path).Length == 0) Directory.Delete(Path);
            else return false;
            return true;
        }
        public override string ToString() { return Path; }
    }
}
