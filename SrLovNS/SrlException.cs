using System;

namespace SrLovNS {
    /// <summary>
    /// Ends an action. With FileName the file opens in the editor at ErrLine (1-based, 0 = top)
    /// with the message.
    /// </summary>
    public sealed class SrlException : Exception {
        internal String FileName { get; private set; }
        internal Int32 ErrLine { get; private set; }
        internal SrlException(String message) : base(message) { }
        internal SrlException(String message, String fileName, Int32 errLine) : base(message) {
            FileName = fileName;
            ErrLine = errLine;
        }
    }
}
