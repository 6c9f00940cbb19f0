using System;
using System.IO;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Touhou_Doujin_Reader.Model.DataAccess;
using System.Windows.Forms;
using System.Configuration;
using Touhou_Doujin_Reader.Model.Domain;
using Ionic.Zip;
using System.Xml.Serialization;

namespace Touhou_Doujin_Reader.Controller
{
    /// <summary>
    /// This class is dedicated to the Main window of the app.
    /// </summary>
    public class MainWindowBusiness
    {
        /// <summary>
        /// Config file sits in the current working directory, so it follows wherever the process
        /// was started from, not the executable's folder.
        /// </summary>
        private readonly string FICHIER_SAUVEGARDE = Path.Combine(Directory.GetCurrentDirectory(), "conf.xml");

        public MainWindowBusiness()
        {
            // Main calls LoadConfig again right after construction, so a second load must be
            // harmless; it re-reads the file and recreates the folder if needed.
            LoadConfig();
        }

        public bool offlineMode { get; set; }

        /// <summary>
        /// Returns a text corresponding to a regex to retrieve a directory list depending on the url
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public static string GetDirectoryListingRegexForUrl(string url)
        {
            ///Should work with the Touhou-Doujins website. Then we could add other specific regexes for specific websites.
            if (url.Equals(ConfigurationManager.AppSettings["WebsiteLocation"]))
            {
                // Captures the link text, not the href, as the entry name; greedy ".*" assumes one
                // link per line of the listing page.
                return  "<a href=\".*\">(?<name>.*)</a>";
            }

            // Any URL other than the configured site is rejected, so changing WebsiteLocation in
            // code without updating this check makes every online refresh throw.
            throw new NotSupportedException();
        }

        ///object corresponding to the configuration
        private ConfigData Configuration { get; set; }

        public String LocalPath { get { return this.Configuration.DoujinPath; } }

        /// <summary>
        /// Update the list of Doujins for the retrieved files.
        /// </summary>
        /// <param name="itemCollection">object collection</param>
        internal void RetrieveDoujins(ListBox.ObjectCollection itemCollection)
        {
            String url = ConfigurationManager.AppSettings["WebsiteLocation"];
            // Network failures surface here as WebException, which Main catches to switch into
            // offline mode.
            string htmlCode = HtmlConnection.GetInstance().GetHtml(url);
            Regex regex = new Regex(GetDirectoryListingRegexForUrl(url));
            MatchCollection matches = regex.Matches(htmlCode);
            //Checks if there is any valid link on the page
            if (matches.Count > 0)
            {
                //For each link found, the doujin name is added to the list.
                foreach (Match match in matches)
                {
                    // Skips the "Parent Directory" link that directory listings put first.
                    if (match.Success && !match.Groups["name"].ToString().Contains("Parent Directory"))
                    {
                        itemCollection.Add(DoujinNameConverter.GetInstance().ConvertFileToDoujinName(match.Groups["name"].ToString()));
                    }
                }

                // The cache is rewritten only when at least one link was found, so an empty or
                // unparsable page keeps the previous savedlist.dat.
                SaveList(itemCollection);
            }
        }

        private void SaveList(ListBox.ObjectCollection collection)
        {
            // Overwrites the cache each time; it later feeds offline mode and every keystroke of
            // the filter box.
            using (StreamWriter writer = new StreamWriter(Path.Combine(Environment.CurrentDirectory, "savedlist.dat"), false))
            {
                string newLine = "";

                foreach (var t in collection)
                {
                    // Items are stored as strings; a non-string item would be written as an empty
                    // line.
                    newLine = t as string;
                    writer.WriteLine(newLine);
                }
            }
        }

        public void RetrieveDoujinsListOffline(ListBox list)
        {
            using (StreamReader reader = new StreamReader(Path.Combine(Environment.CurrentDirectory, "savedlist.dat")))
            {
                string line = "";

                // Stops at the first empty line as well as at end of file, so an empty name in the
                // middle truncates the list read back.
                while (String.IsNullOrEmpty(line = reader.ReadLine()) == false)
                {
                    list.Items.Add(line);
                }
            }
        }

        /// <summary>
        /// Downloads file that we wish to read from the Touhou-Doujins server.
        /// </summary>
        /// <param name="fileName">Name of the file to download</param>
        /// <param name="file">Path to select for downloading.</param>
        internal void GetFile(string fileName, string file)
        {
            // The file name is appended directly, so WebsiteLocation must end with a separator.
            string url = ConfigurationManager.AppSettings["WebsiteLocation"] + fileName;
            HtmlConnection.GetInstance().GetFile(url, file);
        }

        /// <summary>
        /// Filters the list of Doujins depending on the string given. The user can then find Doujins easier.
        /// </summary>
        /// <param name="objectCollection">List of Doujins to filter</param>
        /// <param name="filter">filter applied</param>
        internal void FilterList(ListBox.ObjectCollection objectCollection, string filter)
        {
            // Matching is case-insensitive and ignores surrounding spaces; an empty or blank
            // filter leaves the list untouched.
            string filterLower = filter.ToLowerInvariant().Trim();

            if (String.IsNullOrEmpty(filterLower) == false)
            {
                // Iterates over a copy because removing from the collection being enumerated would
                // throw.
                foreach (string s in new ListBox.ObjectCollection(new ListBox(), objectCollection))
                {
                    if (s.ToLowerInvariant().Contains(filterLower) == false)
                    {
                        objectCollection.Remove(s);
                    }
                }
            }
        }

        /// <summary>
        /// Retrieve Doujins that the user already downloaded.
        /// </summary>
        /// <param name="objectCollection"></param>
        internal void RetrieveDoujinsLocally(ListBox.ObjectCollection objectCollection)
        {
            string path = Path.Combine(Environment.CurrentDirectory, "locallist.dat");

            using (StreamWriter writer = new StreamWriter(path))
            {
                List<string> files = new List<string>();
                // Only the top level of the doujin folder is scanned, not subfolders.
                files.AddRange(Directory.EnumerateFiles(Configuration.DoujinPath));
                List<string> selectedfiles = new List<string>();

                foreach (string file in files)
                {
                    //we only keep the .zip files as we're supposed to read Doujins only.
                    if(Regex.IsMatch(file, ".zip") == true)
                    {
                        selectedfiles.Add(file);
                    }
                }

                string candidateDoujin;

                foreach (string file in selectedfiles)
                {
                    if (isAValidCompressedDoujinFile(file))
                    {
                        // The folder prefix is stripped to leave just the file name; this relies
                        // on DoujinPath ending with a separator, as the default one does.
                        candidateDoujin = DoujinNameConverter.GetInstance().ConvertFileToDoujinName(file.Replace(Configuration.DoujinPath, ""));
                        
                        if (String.IsNullOrEmpty(candidateDoujin) == false)
                        {
                            writer.WriteLine(candidateDoujin);
                        }
                    }
                }
            }

            // The list is written to locallist.dat and then read back, so entries pass through the
            // name converter twice.
            using (StreamReader reader = new StreamReader(path))
            {
                string line = "";

                while (String.IsNullOrEmpty(line = reader.ReadLine()) == false)
                {
                    objectCollection.Add(DoujinNameConverter.GetInstance().ConvertFileToDoujinName(line));
                }
            }
        }
        /// <summary>
        /// Validates if a file can belong to a doujin. Forbids the user to read any zip file
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        private bool isAValidDoujinFile(String file)
        {
            // Unescaped regex patterns match anywhere in the name, so "a.jpg.txt" is accepted too.
            if (Regex.IsMatch(file, ".jpg", RegexOptions.IgnoreCase) == true)
            {
                return true;
            }
            else if (Regex.IsMatch(file, ".png", RegexOptions.IgnoreCase) == true)
            {
                return true;
            }
            else if (file.ToLowerInvariant() == "readme.txt" || file.ToLowerInvariant() == "desktop.ini")
            {
                return true;
            }
            else if (Regex.IsMatch(file, "/$") == true) //folder
            {
                return true;
            }

            // A single entry of another kind rejects the whole archive.
            return false;       
        }

        /// <summary>
        /// Validates if the file corresponds to a compressed doujin file.
        /// </summary>
        /// <param name="zippedFile">file to check</param>
        /// <returns>true if it's a doujin, false otherwise</returns>
        private bool isAValidCompressedDoujinFile(String zippedFile)
        {
            List<string> contents;

            try
            {
                contents = Unzipper.GetInstance().EnumerateZippedFiles(zippedFile);
            }
            catch
            {
                return false;
            }

            // An empty archive is rejected; otherwise the loop below would accept it vacuously.
            if (contents.Count == 0)
            {
                return false;
            }

            foreach (String f in contents)
            {
                if (isAValidDoujinFile(f) == false)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Save the new path given as parameter in the XML object
        /// </summary>
        /// <param name="path"></param>
        public void SaveNewPath(string path)
        {
            // Kept with a trailing separator, as file names are appended to it.
            this.Configuration.DoujinPath = path.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            SavePath();
        }

        /// <summary>
        /// Save the path in the XML file.
        /// </summary>
        public void SavePath()
        {
            XmlSerializer serializer = new XmlSerializer(typeof(ConfigData));

            // FileMode.Create truncates an existing conf.xml before writing.
            using (FileStream fs = new FileStream(FICHIER_SAUVEGARDE, FileMode.Create))
            {
                serializer.Serialize(fs, this.Configuration);
                fs.Flush();
                fs.Close();
            }
        }

        /// <summary>
        /// Load the configuration file
        /// </summary>
        public void LoadConfig()
        {
            if (File.Exists(FICHIER_SAUVEGARDE))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(ConfigData));

                // OpenOrCreate is only reached after File.Exists, so the file is opened, not
                // created, here.
                using (FileStream stream = new FileStream(FICHIER_SAUVEGARDE, FileMode.OpenOrCreate))
                {
                    Configuration = (ConfigData)serializer.Deserialize(stream);
                    stream.Close();
                }
            }
            else
            {
                Configuration = new ConfigData();
                // Default folder ends with a separator; other code builds paths by plain
                // concatenation with DoujinPath.
                Configuration.DoujinPath = Path.Combine(Directory.GetCurrentDirectory(), "Touhou Doujins") + Path.DirectorySeparatorChar;
                
                if(!Directory.Exists(Configuration.DoujinPath))
                {
                    Directory.CreateDirectory(Configuration.DoujinPath);
                }

            }

            // Also covers a saved path whose folder has since been deleted.
            if (!Directory.Exists(Configuration.DoujinPath))
            {
                Directory.CreateDirectory(Configuration.DoujinPath);
            }
        }
    }
}
