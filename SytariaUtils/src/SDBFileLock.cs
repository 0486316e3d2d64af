/*
 * Claims a file by creating a sibling "<name>.lock" with no sharing and writing the machine name
 * into it. Unlock closes and deletes that lock file. LockFile returns null when the target file is
 * missing or the lock file cannot be opened.
 */
using System;
using System.IO;

namespace Sytaria.Utils
{
    public class SDBFileLock
    {
        private FileStream _lockFile;

        private SDBFileLock(FileStream lockFile)
        {
            _lockFile = lockFile;
        }

        /// <summary>
        /// Close and delete errors are ignored. The delete needs only the stored path, so it is
        /// still tried after a failed close.
        /// </summary>
        public void Unlock()
        {
            try
            {
                _lockFile.Close();
            }
            catch (Exception) { }

            try
            {
                File.Delete(_lockFile.Name);
            }
            catch (Exception) { }
        }

        static string GetLockFileName(string fileName)
        {
            return fileName + ".lock";
        }

        public static SDBFileLock LockFile(string fileName)
        {
            if (!File.Exists(fileName))
            {
                return null;
            }

            string lockFile = GetLockFileName(fileName);

            try
            {
                // FileShare.None makes another open fail while this stream stays open;
                // FileMode.Create truncates a leftover lock file that no process holds.
                FileStream stream = File.Open(lockFile, FileMode.Create, FileAccess.ReadWrite, FileShare.None);

                StreamWriter writer = new StreamWriter(stream);
                writer.Write(Environment.MachineName);
                writer.Flush();

                return new SDBFileLock(stream);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
