/*
 * Lists the entry names of a zip archive through a single shared instance created lazily under a
 * lock.
 */
using System;
using System.Collections.Generic;
using Ionic.Zip;

namespace Touhou_Doujin_Reader.Model.DataAccess
{
    /// <summary>
    /// Singleton to unzip files and folders.
    /// </summary>
    public class Unzipper
    {
        private static Unzipper Instance;
        private readonly static Object padlock = new Object();

        private Unzipper()
        {
        }

        public static Unzipper GetInstance()
        {
            // The lock ensures that concurrent first calls still create only one instance.
            lock (padlock)
            {
                if (Instance == null)
                {
                    Instance = new Unzipper();
                }    

                return Instance; 
            }
        }

        /// <summary>
        /// Returns the entry names in archive order, including folder entries. Any read failure,
        /// such as a missing or invalid archive, is rethrown to the caller.
        /// </summary>
        public List<String> EnumerateZippedFiles(String path)
        {        
            List<string> files = new List<string>();

            try
            {
                using (ZipFile file = ZipFile.Read(path))
                {
                    foreach (ZipEntry ent in file)
                    {
                        files.Add(ent.FileName);
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            return files;
        }
    }
}
