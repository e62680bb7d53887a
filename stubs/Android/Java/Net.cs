// Stand-in for Java.Net.URL: opens the address through .NET's web request (and its proxy setting).
using System.IO;
using System.Net;

namespace Java.Net
{
    public partial class URL : Java.Lang.Object
    {
        readonly string spec;
        public URL(string spec) { this.spec = spec; }

        public Stream OpenStream()
        {
            return WebRequest.Create(spec).GetResponse().GetResponseStream();
        }

        public override string ToString() { return spec; }
    }
}
