using System.IO.Compression;

namespace namespace_LORSATO
{
    /// <summary>
    /// Static holder for shared constants; no instance is ever created.
    /// </summary>
    static class Constants
    {
        /// <summary>
        /// Compile-time const, copied into callers when they are compiled.
        /// </summary>
        public const int none = 50;
    }
}
