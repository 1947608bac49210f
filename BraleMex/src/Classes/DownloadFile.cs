/*
 * Downloads a URL into a local folder at most once per file name for the life of the process,
 * remembering attempted names in a shared static list.
 */
using System;
using System.Net;
using System.Collections;

namespace BraleMex.Classes
{
    public class DownloadFile
    {
        public DownloadFile()
        {
        }

        /// <summary>
        /// Holds the lower-cased names already attempted. It is shared by every call and is never
        /// cleared.
        /// </summary>
        public static ArrayList arrFileServer = new ArrayList();

        public static bool Download(string urlFile, string saveFolder)
        {
            bool isOk = false;

            try
            {
                // Lấy tên file
                string fileName = urlFile.Substring(urlFile.LastIndexOf("/") + 1, urlFile.Length - urlFile.LastIndexOf("/")-1);
                // The check ignores case. For example, ".../Logo.PNG" gives the key "logo.png",
                // and a repeat name returns false.
                if (!arrFileServer.Contains(fileName.ToLower()))
                {
                    // The name is recorded before downloading, so a name whose download throws is
                    // still skipped later.
                    arrFileServer.Add(fileName.ToLower());

                    //Download the file from the URL and save it to specific local folder.
                    using (WebClient webClient = new WebClient())
                    {
                        Uri myUri = new Uri(urlFile);
                        // The name is appended directly, so saveFolder needs a trailing separator.
                        webClient.DownloadFile(myUri, saveFolder + fileName);
                    }

                    isOk = true;
                }                
            }
            catch (Exception)
            {
                isOk = false;
            }
            
            return isOk ;
        }
    }
}
