/*
 * Checks downloading tests, questions, answer options and pictures, on first start and from the
 * sync button, both when offline and when the server cannot be reached. Also checks the profile
 * form: registering, updating, each field check, and failure without a connection or a server.
 * Request counts come from the server log, and stored data from the local repositories.
 */
using System;
using System.IO;
using System.Linq;
using com.ralrira.calrarex.manager;
using Xunit;

namespace Tests
{
    public class SyncAndProfileTests : DeviceTest
    {
        /// <summary>
        /// The space after the path means only that exact path counts: "/api/training" does not
        /// match a longer path or one followed by a query string.
        /// </summary>
        int Requests(string path) { lock (Server.Log) return Server.Log.Count(l => l.StartsWith("GET " + path + " ")); }

        [Fact]
        public void FirstStartDownloadsTestsQuestionsOptionsAndPictures()
        {
            // The sync toast is already on the screen that Boot returns.
            Assert.Contains("toast: Syncing tests to the device", Screen);
            Run("wait");
            Assert.True(File.Exists(Path.Combine(Documents, "K53_Images", "stop_sign.png")));
            Run("item GridView 2");
            // Each of the two trainings comes with 3 questions and has no attempts yet.
            Assert.Contains("0. Road Signs | 3 Questions | 0 Attempts", Screen);
            Assert.Contains("1. Rules of the Road | 3 Questions | 0 Attempts", Screen);
        }

        [Fact]
        public void SyncButtonDownloadsAgainAndRefreshesTheList()
        {
            Run("wait");
            Run("item GridView 2");
            File.Delete(Path.Combine(Documents, "K53_Images", "stop_sign.png"));
            // On the training list, btnDescExpander starts a new sync.
            Run("tap btnDescExpander");
            Run("wait");
            // One request came from the first start and one from the button.
            Assert.Equal(2, Requests("/api/QuestionnaireAnswerOption"));
            Assert.True(File.Exists(Path.Combine(Documents, "K53_Images", "stop_sign.png")));
            Assert.Contains("0. Road Signs | 3 Questions", Screen);
            // No progress indicator is left once the sync has finished.
            Assert.DoesNotContain("progress:", Screen);
        }

        [Fact]
        public void SyncButtonOfflineAndWithTheServerUnreachable()
        {
            Run("wait");
            Run("item GridView 2");
            Run("network off");
            // Without a network the app reports it at once and makes no request.
            Assert.Contains("toast: No active internet connection found", Run("tap btnDescExpander"));
            Run("network on");
            Environment.SetEnvironmentVariable("LEARNERS_PING_HOST", "host.invalid");
            // If the ping host cannot be reached, the app shows this hint, and the training count
            // below stays at the first start's single request.
            Assert.Contains("toast: Tap on the sync button below to load tests", Run("tap btnDescExpander"));
            Assert.Equal(1, Requests("/api/training"));

            Environment.SetEnvironmentVariable("LEARNERS_PING_HOST", "127.0.0.1");
            ServerDown();
            // With the ping answering but the API down, the sync fails with the same hint.
            Assert.Contains("toast: Tap on the sync button below to load tests", Run("tap btnDescExpander"));
            Assert.DoesNotContain("progress:", Run("wait"));
            // A failed sync keeps the earlier data: 2 trainings with 3 questions each make 6.
            Assert.Equal((2, 6), (new Repository<Training>().Get().Count, new Repository<Questionnaire>().Get().Count));
        }

        [Fact]
        public void RegisterCreatesThePersonAndUpdatingKeepsOneProfile()
        {
            Register();
            Assert.Contains("toast: Registration process completed!", Screen);
            Assert.Equal("MainActivity", Activity);
            // Registering turns grid row 0 into My Profile and puts the person's name at the top
            // of the side menu.
            Assert.Contains("0. [ic_images] | My Profile", Screen);
            Assert.Contains("0. [user_in] | Ann", Run("tap menu_icon"));
            var person = UILogic.GetLoggedUser();
            // The local PersonId is the Id the server gave the new person, and the profile stays
            // unactivated until an activate push arrives.
            Assert.Equal(("Ann", "Moyo", (int)Server.People.Single()["Id"]), (person.FirstName, person.LastName, person.PersonId));
            Assert.False(person.Activated);

            // Closes the side menu that is still open before using the grid.
            Run("touch");
            Run("item GridView 0");
            Assert.Contains("editEmail: ann@mail.example", Screen);
            Run("type editLastName Banda");
            Run("tap ctnSubmit");
            Run("wait");
            Assert.Equal("Banda", new Repository<Person>().Get().Single().LastName);
            // Submitting the form again updates the single local person and does not create a
            // second one on the server.
            Assert.Single(Server.People);
        }

        [Fact]
        public void ProfileFieldChecksAndOffline()
        {
            Run("item GridView 0");
            // The checks run in order: empty fields first, then a first name and last name of
            // under 2 characters, then the mobile number.
            Assert.Contains("toast: Please complete all fields!", Run("tap ctnSubmit"));
            Fill("A", "Moyo", "ann@mail.example", "263771234567");
            Assert.Contains("toast: Enter at least 2 characters for your name", Run("tap ctnSubmit"));
            Fill("Ann", "M", "ann@mail.example", "263771234567");
            Assert.Contains("toast: Enter at least 2 characters for your last name", Run("tap ctnSubmit"));
            Fill("Ann", "Moyo", "ann@mail.example", "1234");
            Assert.Contains("toast: Enter valid mobile number", Run("tap ctnSubmit"));
            Fill("Ann", "Moyo", "ann@mail.example", "263771234567");
            Run("network off");
            Assert.Contains("toast: No active internet connection found", Run("tap ctnSubmit"));
            Assert.Equal("ProfileActivity", Activity);
            Run("network on");
            ServerDown();
            // The server is down while the ping host answers, so the registration attempt fails.
            Assert.Contains("toast: Registration failed. Please try again later", Run("tap ctnSubmit"));
            // After the failure the button shows SUBMIT again, no progress is left, nothing was
            // stored anywhere and nobody is logged in.
            Assert.Contains("ctnSubmit: SUBMIT", Screen);
            Assert.DoesNotContain("progress:", Screen);
            Assert.Empty(Server.People);
            Assert.False(UILogic.IsLoggedUser());
        }
    }
}
