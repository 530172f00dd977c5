using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Net;

namespace Converter
{
    /// <summary>
    /// Cache paths are built by plain string concatenation, so path is appended to the cache folder
    /// exactly as given.
    /// </summary>
    class FileCache
    {
        /// <summary>
        /// Download file from URI to cache (if possible) and than retrieve the filestream from the cache
        /// </summary>
        /// <param name="path"></param>
        /// <param name="uri"></param>
        /// <returns></returns>
        public static Stream DownloadToCache(string path, string uri)
        {
            WebClient webClient = new WebClient();

            string target = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + Texts.CacheFolder;
            Directory.CreateDirectory(target);
            target += path;

            // Only WebException is swallowed. IO errors from the delete or the move reach the
            // caller.
            try
            {
                // The file is downloaded beside the target first, so a failed download never
                // replaces an existing cached copy.
                webClient.DownloadFile(uri, target + Texts.DownloadSuffix);

                FileInfo cachedFile = new FileInfo(target + Texts.DownloadSuffix);
                FileInfo originalFile = new FileInfo(target);

                // The old file is deleted first, because FileInfo.MoveTo fails when the
                // destination already exists.
                if (originalFile.Exists)
                {
                    originalFile.Delete();
                }
                cachedFile.MoveTo(target);
            }

            catch (WebException)
            {
                // Do not throw exception, because cached file may already exist
            }
            webClient.Dispose();

            // Returns the fresh copy, an earlier cached copy, or the add-in folder's copy. It
            // returns null if none of these exists.
            return OpenFromCommonCache(path);
        }

        /// <summary>
        /// Save a given stream in the local file system as given path
        /// </summary>
        /// <param name="path"></param>
        /// <param name="input"></param>
        public static void SaveToCommonCache(string path, Stream input)
        {
            string file = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + Texts.CacheFolder;
            Directory.CreateDirectory(file);
            file += path;

            // FileMode.Create overwrites an existing file. The input is read from its current
            // position and is left open.
            using (FileStream output = new FileStream(file, FileMode.Create))
            {
                Copy(input, output);
            }
        }


        /// <summary>
        /// Save a given stream in the temp folder, so that no admin rights are necessary
        /// </summary>
        /// <param name="path"></param>
        /// <param name="input"></param>
        public static void SaveToTempCache(string path, Stream input)
        {
            // The temp path belongs to the user, so writing here needs no access to the shared
            // application data folder.
            string tempFile = System.IO.Path.GetTempPath() + Texts.CacheFolder;
            Directory.CreateDirectory(tempFile);
            tempFile += path;

            using (FileStream output = new FileStream(tempFile, FileMode.Create))
            {
                Copy(input, output);
            }
        }


        /// <summary>
        /// Copies a stream into another stream
        /// </summary>
        /// <param name="input"></param>
        /// <param name="output"></param>
        private static void Copy(Stream input, Stream output)
        {
            byte[] buffer = new byte[8 * 1024];
            int len;
            // Read returns 0 only at the end of the stream, which ends the loop.
            while ((len = input.Read(buffer, 0, buffer.Length)) > 0)
            {
                output.Write(buffer, 0, len);
            }
        }

        /// <summary>
        /// Retrieve given path from Cache
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static Stream OpenFromCommonCache(string path)
        {
            string file = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + Texts.CacheFolder;
            file += path;

            Stream fileStream = null;
            try
            {
                // Open failures are ignored, so that the add-in folder can be tried next.
                fileStream = new FileStream(file, FileMode.Open, FileAccess.Read);
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }

            // if no cached file has been found, try to find file in folder of executable
            if (fileStream == null)
            {
                // CodeBase is a file URI, so its prefix is stripped to get a plain directory path.
                string addinFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().CodeBase);
                addinFolder = addinFolder.Replace(Texts.FileUriPrefix, string.Empty);

                try
                {
                    // Every failure here is ignored and null is returned. The caller owns and must
                    // close a returned stream.
                    fileStream = new FileStream(addinFolder + Texts.DirectorySeparator + path, FileMode.Open, FileAccess.Read);
                }
                catch (Exception)
                {
                }
            }

            return fileStream;
        }

        /// <summary>
        /// Return Cached File from Temp Folder
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static Stream OpenFromTempCache(string path)
        {
            // Same lookup as OpenFromCommonCache, but rooted in the temp folder.
            string tempFile = System.IO.Path.GetTempPath() + Texts.CacheFolder;
            tempFile += path;

            Stream fileStream = null;
            try
            {
                fileStream = new FileStream(tempFile, FileMode.Open, FileAccess.Read);
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }

            // if no cached file has been found, try to find file in folder of executable
            if (fileStream == null)
            {
                string addinFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().CodeBase);
                addinFolder = addinFolder.Replace(Texts.FileUriPrefix, string.Empty);

                try
                {
                    fileStream = new FileStream(addinFolder + Texts.DirectorySeparator + path, FileMode.Open, FileAccess.Read);
                }
                catch (Exception)
                {
                }
            }

            return fileStream;
        }
    }
}
