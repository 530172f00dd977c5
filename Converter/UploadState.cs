using System;
using System.IO;
using System.Net;

namespace Converter
{
    /// <summary>
    ///     State that is passed to the asynchronous upload callback.
    /// </summary>
    internal class UploadState
    {
        public HttpWebRequest Request;
        public FileStream UploadFile;
        public FormatItem Item;
        /// <summary>
        /// Public fields with no constructor: each stays null until the caller assigns it.
        /// </summary>
        public byte[] TrailerBytes;
    }
}
