// Unity stand-in (stubs/): WWW — reads a local file (a path or file:// URL) at once; no network. Written for this project, not Unity's code.
using System;
using System.IO;

namespace UnityEngine
{
    public sealed class WWW : IDisposable
    {
        public WWW(string url)
        {
            string path = url.StartsWith("file://") ? url.Substring("file://".Length) : url;
            try { bytes = File.ReadAllBytes(path); }
            catch (Exception e) { error = e.Message; }
            isDone = true;
        }

        public byte[] bytes { get; private set; }
        public string error { get; private set; }
        public bool isDone { get; private set; }

        /// Lets go of the bytes read.
        public void Dispose()
        {
            bytes = null;
        }
    }
}
