using System;
using System.IO;

namespace Home.Utils
{
    public class FileService
    {

        public static bool isFileExists(string filePath)
        {
            return File.Exists(filePath);
        }

        /// <summary>
        /// Returns true whenever opening throws an IOException, which also covers a missing file.
        /// It opens for read/write, so a read-only file raises UnauthorizedAccessException, which
        /// propagates.
        /// </summary>
        public static bool isFileLocked(string filePath)
        {
            FileStream stream = null;
            try
            {
                stream = new FileStream(filePath, FileMode.Open);
            }
            catch (IOException)
            {
                //the file is unavailable because it is:
                //still being written to
                //or being processed by another thread
                //or does not exist (has already been processed)
                return true;
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // The handle is closed at once, so the check itself does not leave the file
                // locked.
                if (stream != null)
                    stream.Close();
            }
            return false;
        }

        public static void DeleteFile(string filePath)
        {
            try
            {
                File.Delete(filePath);
            }
            catch (Exception)
            {
                throw;
            }

        }

    }
}
