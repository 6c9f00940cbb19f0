using System;
using System.Collections.Generic;
using System.IO;
using Ionic.Zip;


using Touhou_Doujin_Reader.Model.Domain;

namespace Touhou_Doujin_Reader.Controller
{
    /// <summary>
    /// This class is dedicated to the Reader window of the app.
    /// </summary>
    public class ReaderBusiness
    {
        /// <summary>
        /// contains path + data about the download of the doujin.
        /// </summary>
        public DownloadData DoujinData;

        /// <summary>
        /// Page number currently shown on screen.
        /// </summary>
        public Int32 PageNumber;

        /// <summary>
        /// Returns the path of the temp doujin + folder
        /// </summary>
        public String TempPath { get { return this.DoujinData.DoujinPath; } }
        
        /// <summary>
        /// Returns the total number of pages
        /// </summary>
        public int TotalPages { get { return this.FileList.Count; } }
        
        private List<String> FileList = new List<string>();

        /// <summary>
        /// Default constructor of the Business of the Reader.
        /// </summary>
        /// <param name="data">Doujin to read</param>
        public ReaderBusiness(DownloadData data)
        {
            DoujinData = data;

            //If it's not already extracted, it's gonna extract the file and then retrieves the content. 
            if (!data.IsExtracted)
            {
                ExtractDoujin();
            }

            // The pages are read from the extracted folder; the ".zip" suffix is removed just as
            // when the folder was created.
            GetFilesInPath(this.TempPath.Replace(".zip", ""));
        }

        /// <summary>
        /// return the name of the current displayed file.
        /// </summary>
        /// <returns>file to show</returns>
        public string GetCurrentPage()
        {
            // Throws when the archive held no images, because the list is empty.
            return this.FileList[this.PageNumber];
        }

        /// <summary>
        /// Go to the next page of the doujin.
        /// </summary>
        /// <returns>file to show</returns>
        public string GoToNextPage()
        {
            this.PageNumber++;

            if (this.PageNumber >= this.FileList.Count)
            {
                // Past the last page it stays on the last page instead of wrapping.
                this.PageNumber--;
            }

            return this.FileList[this.PageNumber];
        }

        /// <summary>
        /// Go to the previous page of the doujin.
        /// </summary>
        /// <returns>file to show</returns>
        public string GoToPreviousPage()
        {
            this.PageNumber--;

            if (this.PageNumber < 0)
            {
                this.PageNumber = 0;
            }

            return this.FileList[this.PageNumber];
        }

        /// <summary>
        /// Go to a specific page of the doujin
        /// </summary>
        /// <returns>file to show</returns>
        public string GoToPage(int numberPage)
        {
            // Page numbers from the user start at 1; e.g. 5 selects index 4, 0 or less selects the
            // first page, and anything above the count selects the last.
            if (numberPage <= 1)
            {
                this.PageNumber = 0;
            }
            else if (numberPage > this.FileList.Count)
            {
                this.PageNumber = this.FileList.Count - 1;
            }
            else
            {
                this.PageNumber = numberPage - 1;
            }
   
            return this.FileList[this.PageNumber];
        }

        /// <summary>
        /// Extract the file.
        /// </summary>
        public void ExtractDoujin()
        {
            // Length 0 is rejected separately, as a zero-byte file is left when a download fails.
            if (File.Exists(TempPath) == false)
            {
                throw new Exception("The zip file corresponding to the doujin is missing. Please re-download it.");
            }
            else if (new FileInfo(TempPath).Length == 0)
            {
                throw new Exception("The zip file doesn't exist anymore.");
            }

            try
            {
                // Same folder name that Main checks to decide the doujin is already extracted.
                string extractFolder = TempPath.Replace(".zip", "");

                using (ZipFile file = ZipFile.Read(TempPath))
                {
                    foreach (ZipEntry ent in file)
                    {
                        // Entries such as "../x.jpg" that resolve outside the target folder are
                        // skipped instead of written.
                        if (!IsInsideFolder(extractFolder, ent.FileName))
                        {
                            continue;
                        }

                        ent.Extract(extractFolder, ExtractExistingFileAction.OverwriteSilently);
                    }
                }
            }
            catch (Exception)
            {
                // Any extraction failure deletes the archive so that the next attempt downloads it
                // again.
                File.Delete(TempPath);

                throw new Exception("The zip file corresponding to the doujin is corrupted and has been removed. Please re-download it.");
            }
        }

        /// <summary>
        /// Checks that an archive entry resolves to a location inside the given folder.
        /// </summary>
        /// <param name="baseFolder">folder the entry is extracted into</param>
        /// <param name="entryName">name of the entry inside the archive</param>
        /// <returns>true if the entry stays inside the folder</returns>
        private static bool IsInsideFolder(string baseFolder, string entryName)
        {
            string fullBase = Path.GetFullPath(baseFolder);
            // Adding the trailing separator stops a sibling like "Doujin2" from passing as being
            // inside "Doujin".
            if (!fullBase.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                fullBase += Path.DirectorySeparatorChar;
            }

            string fullTarget = Path.GetFullPath(Path.Combine(fullBase, entryName));
            // Case-insensitive because Windows paths are case-insensitive.
            return fullTarget.StartsWith(fullBase, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Gets all the files inside a current directory or inside a .zip folder.
        /// </summary>
        /// <param name="path">path of the file/folder to analyze</param>
        public void GetFilesInPath(string path)
        {
            if (File.Exists(path))
            {
                ProcessFile(path);
            }
            else if (Directory.Exists(path))
            {
                ProcessDirectory(path);
            }

            //Sorts the pages by their file name.
            FileList.Sort();
        }

        /// <summary>
        /// Process all the files of the folder that contains the doujin. Recursive function.
        /// </summary>
        /// <param name="targetDirectory">folder to analyze</param>
        public void ProcessDirectory(string targetDirectory)
        {
            // Process the list of files found in the directory.
            string[] fileEntries = Directory.GetFiles(targetDirectory);
            foreach (string fileName in fileEntries)
                ProcessFile(fileName);

            // Recurse into subdirectories of this directory.
            string[] subdirectoryEntries = Directory.GetDirectories(targetDirectory);
            foreach (string subdirectory in subdirectoryEntries)
                ProcessDirectory(subdirectory);
        }

        public void ProcessFile(string path)
        {
            string file = path.ToLowerInvariant();

            // Plain substring test on the lowercased path, so a folder name containing ".jpg"
            // would also let its other files through.
            if (file.Contains(".jpg") || file.Contains(".png"))
            {
                FileList.Add(path);
            }
        }
    }
}
