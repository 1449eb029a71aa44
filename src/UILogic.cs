/*
 * Static helpers shared by the screens. They provide the server and site addresses, the SQLite
 * database path, the logged user from the local Person table, the side menu's text and icon
 * arrays, and syncing with the server. SyncData downloads trainings, questions and answer options,
 * replaces the local tables with them, then fetches any question images missing from a K53_Images
 * folder under the documents directory. SyncImageRecords sends images from that same folder back
 * to the server, and both image routines check each path with IsInsideFolder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Http;
using Newtonsoft.Json;
using Android.Content;
using SQLite;
using System.IO;
using System.Threading.Tasks;

namespace com.ralrira.calrarex.manager
{
    public class UILogic
    {
        /// <summary>
        /// Reads the API base address from LEARNERS_API_URL, falling back to a fixed default when
        /// the variable is unset.
        /// </summary>
        public static string BaseURL()
        {
            return Environment.GetEnvironmentVariable("LEARNERS_API_URL") ?? "https://api.provisional.example";
        }

        /// <summary>
        /// The same lookup, for the site address that SyncData uses to build image download links.
        /// </summary>
        public static string SiteURL()
        {
            return Environment.GetEnvironmentVariable("LEARNERS_SITE_URL") ?? "https://www.provisional.example";
        }

        /// <summary>
        /// File name combined with the documents folder by every database helper in this class.
        /// </summary>
        public static string DBName()
        {
            return "Provisional.db";
        }

        public static string AppTitle()
        {
            return "Provisional Leaners Guide";
        }

        /// <summary>
        /// Sends one ping to the host named in LEARNERS_PING_HOST, or to a fixed default. Any
        /// non-success status or any exception returns false.
        /// </summary>
        public static bool IsServerReachable()
        {
            try
            {
                Ping myPing = new Ping();
                String host = Environment.GetEnvironmentVariable("LEARNERS_PING_HOST") ?? "www.google.com";
                PingReply reply = myPing.Send(host);
                if (reply.Status == IPStatus.Success)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the first Person row, or null when the table is empty. If opening or reading the
        /// database throws, an empty Person is returned instead.
        /// </summary>
        public static Person GetLoggedUser()
        {
            try
            {
                var documents = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments);
                var dbPath = Path.Combine(documents, DBName());
                using var _database = new SQLite.SQLiteConnection(dbPath);
                return _database.Table<Person>().FirstOrDefault();
            }
            catch
            {
                return new Person();
            }
        }

        public static bool IsLoggedUser()
        {
            try
            {
                var documents = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments);
                var dbPath = Path.Combine(documents, DBName());
                using var _database = new SQLite.SQLiteConnection(dbPath);
                var auth = _database.Table<Person>().FirstOrDefault();
                // With an empty table auth is null, so this line throws and the catch returns
                // false. Only a first row with a positive Id counts as logged in.
                if (auth.Id > 0)
                {
                    return true;
                }else
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
        }


        /// <summary>
        /// Menu labels, index-aligned with the eight icons from strMnuUrl. The first label is the
        /// user's first name once a Person with a positive Id exists, and Register otherwise.
        /// </summary>
        public static String[] strMnuText()
        {
            string profile = "Register";
            var data = UILogic.GetLoggedUser();
            if (data != null && data.Id > 0)
            {
                profile = data.FirstName;
            }
            String[] mnuText = new String[] { 
                profile,
                "Dashboard" , 
                "ScoreBoard" ,
                "Take Test" , 
                "My Results" , 
                "Notifications" ,
                "Share the App",
                "Close" 
            };
            return mnuText;
        }

        public static int[] strMnuUrl()
        {
            int[] mnuUrl = new int[] {
                Resource.Drawable.user_in,
                Resource.Drawable.panel,
                Resource.Drawable.error_list,
                Resource.Drawable.menu_tests,
                Resource.Drawable.tree,
                Resource.Drawable.info,
                Resource.Drawable.share, 
                Resource.Drawable.logout
            };

            return mnuUrl;
        }

        /// <summary>
        /// Uploads each locally stored question image to the server, one multipart POST per file,
        /// blocking on each response before the next.
        /// </summary>
        public static void SyncImageRecords()
        {
            IRepository<Questionnaire> repo = new Repository<Questionnaire>();
            var questions = repo.Get(x => x.TrainingId > 0);
            var records = questions.Where(x => !String.IsNullOrEmpty(x.QuestionImage)).ToList();
            var sysPath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            string localfileUrl = Path.Combine(sysPath, "K53_Images");
            string[] localfileEntries;
            localfileEntries = Directory.GetFiles(localfileUrl);
            using var client = new HttpClient();
            foreach (Questionnaire question in records)
            {
                string path = Path.Combine(localfileUrl, question.QuestionImage);
                // Skips image names that resolve outside the images folder, and files that are not
                // on disk.
                if(IsInsideFolder(localfileUrl, path) && File.Exists(path))
                {
                    var imageModel = new ImageUploadModel();
                    imageModel.FileName = question.QuestionImage;
                    imageModel.ImageFile = File.ReadAllBytes(path);
                    using MultipartFormDataContent form = new MultipartFormDataContent();
                    // The JSON part uses camelCase property names. The file part is always
                    // labelled image/png and is named after the current time in Windows file-time
                    // ticks.
                    var jsonToSend = Newtonsoft.Json.JsonConvert.SerializeObject(imageModel, new Newtonsoft.Json.JsonSerializerSettings { ContractResolver = new Newtonsoft.Json.Serialization.CamelCasePropertyNamesContractResolver() });
                    form.Add(new StringContent(jsonToSend, Encoding.UTF8, "application/json"), "imageset");
                    var file = new ByteArrayContent(imageModel.ImageFile);
                    file.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("image/png");
                    form.Add(file, "image1", DateTime.Now.ToFileTime().ToString());
                    using var response = client.PostAsync(BaseURL() + "/api/Person/SynImagesFromDevices", form).Result;
                }
            }
        }

        /// <summary>
        /// Downloads trainings, questions and answer options in that order. EnsureSuccessStatusCode
        /// throws on any non-success status, so a failed request ends the call before the database
        /// is touched. After that the three tables are emptied and refilled, so an empty list from
        /// the server leaves its table empty.
        /// </summary>
        public static async Task<int> SyncData(int mode=0)
        {
            var documents = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments);
            var dbPath = Path.Combine(documents, DBName());
            using var _database = new SQLite.SQLiteConnection(dbPath);
            using var client = new HttpClient();
            /* this is to load training */
            var result = await client.GetAsync(BaseURL()+"/api/training");
            result.EnsureSuccessStatusCode();
            var trainings = JsonConvert.DeserializeObject<List<Training>>(await result.Content.ReadAsStringAsync());
            /* this is to load training questions */
            result = await client.GetAsync(BaseURL()+"/api/Questionnaire");
            result.EnsureSuccessStatusCode();
            var questions = JsonConvert.DeserializeObject<List<Questionnaire>>(await result.Content.ReadAsStringAsync());
            /* this is to load training questions options */
            result = await client.GetAsync(BaseURL()+"/api/QuestionnaireAnswerOption");
            result.EnsureSuccessStatusCode();
            var options = JsonConvert.DeserializeObject<List<QuestionnaireAnswerOption>>(await result.Content.ReadAsStringAsync());
            /* Remove previous records, once all three lists have downloaded */
            _database.Execute("DELETE FROM Training ");
            _database.Execute("DELETE FROM Questionnaire ");
            _database.Execute("DELETE FROM QuestionnaireAnswerOption ");
            if (trainings.Count > 0)
            {
                var repo = new Repository<Training>();
                repo.InsertMultiple(trainings);
            }
            if (questions.Count > 0)
            {
                var repo2 = new Repository<Questionnaire>();
                repo2.InsertMultiple(questions);
            }
            if (options.Count > 0)
            {
                var repo3 = new Repository<QuestionnaireAnswerOption>();
                repo3.InsertMultiple(options);
            }
            /* START DOWNLOADING IMAGES */
            try
            {
                // The outer catch swallows image errors: a failure here stops the remaining
                // downloads, but SyncData still returns 1.
                var records = questions.Where(x => !String.IsNullOrEmpty(x.QuestionImage)).ToList();
                string localfileUrl = Path.Combine(documents, "K53_Images");
                try
                {
                    // Creating a directory that already exists does not fail. Any other error is
                    // ignored here and shows up as a download failure, which the outer catch
                    // absorbs.
                    Directory.CreateDirectory(localfileUrl);
                }
                catch { }
                foreach (Questionnaire question in records)
                {
                    using WebClient wc = new WebClient();
                    var stringPath = Path.Combine(localfileUrl, question.QuestionImage);
                    if (!IsInsideFolder(localfileUrl, stringPath))
                    {
                        continue;
                    }
                    // Images already on disk are kept, so a changed image with the same name is
                    // not fetched again.
                    if (!File.Exists(stringPath))
                    {
                        // The link is built as the site address, then /uploads/, then the stored
                        // image name.
                        Uri URL = new Uri(string.Format("{0}/uploads/{1}", SiteURL(), question.QuestionImage));
                        wc.Encoding = System.Text.Encoding.UTF8;
                        Java.IO.File file = new Java.IO.File(stringPath);
                        if (file.Exists()) { file.Delete(); }
                        wc.DownloadFile(URL, stringPath);
                    }
                }
            }
            catch { }
            /* END IMAGE DOWNLOADING */
            return 1;
        }

        /// <summary>
        /// Resolves both paths and requires path to start with folder plus a trailing separator.
        /// With folder /docs/K53_Images, a.png passes. ../x.png resolves to /docs/x.png and fails,
        /// and the added separator also rejects a sibling such as /docs/K53_ImagesOld/a.png.
        /// </summary>
        private static bool IsInsideFolder(string folder, string path)
        {
            var root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(root, StringComparison.Ordinal);
        }


    }


}
