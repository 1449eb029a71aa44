/*
 * Checks the dashboard's extra actions: sharing from the grid and from the side menu, the rating
 * prompt that appears after repeated starts, and the settings button that counts downloaded
 * pictures and adds a sample profile. Each test sends Run commands to the booted app and checks
 * the returned screen text, the server log or the local repository.
 */
using System.IO;
using System.Linq;
using com.ralrira.calrarex.manager;
using StandIn;
using Xunit;

namespace Tests
{
    public class DashboardTests : DeviceTest
    {
        [Fact]
        public void ShareHandsTheShareSheetTheLinkMessageAndTitle()
        {
            // Grid row 4 and side-menu item 6 both open the share sheet, but their subjects
            // differ, and MainActivity stays on top.
            var link = "https://play.google.com/store/apps/details?id=com.ralrira.calrarex.manager";
            Assert.Contains("share sheet: Provisional Learners Learners Guide helps you prepare for your Learner's licence test. " + link + " | subject: Provisional Learners Learners Guide (ZIMBABWE | type: text/plain", Run("item GridView 4"));
            Run("tap menu_icon");
            Assert.Contains("| subject: Provisional Learners Learners Guide (CALRAREX) |", Run("item menu 6"));
            Assert.Equal("MainActivity", Activity);
        }

        /// <summary>
        /// Opens the training list and goes back, which the app counts as another start; returns
        /// the dashboard screen after back, which is where the rating dialog shows.
        /// </summary>
        string Restart()
        {
            Run("item GridView 2");
            return Run("back");
        }

        [Fact]
        public void TheFifthStartAsksForAReviewAndTheStoreIsNotFound()
        {
            Assert.DoesNotContain("dialog:", Screen);
            // Boot was use 1, so these restarts are uses 2 to 4, and the next one is use 5.
            for (int use = 2; use < 5; use++) Assert.DoesNotContain("dialog:", Restart());
            Assert.Contains("dialog: Rate this app: If you enjoy using this app, would you mind taking a moment to rate it? [Rate it now][Remind me in 30 minutes][No, thanks]", Restart());
            Assert.Contains("toast: Cannot find appstore", Run("press Rate it now"));
            Assert.Contains("dialog: Rate this app", Restart());
            // After choosing to be reminded, the next start shows no prompt, but grid row 5 still
            // opens it.
            Run("press Remind me in 30 minutes");
            Assert.DoesNotContain("dialog:", Restart());
            Assert.Contains("dialog: Rate this app", Run("item GridView 5"));
        }

        [Fact]
        public void SettingsButtonCountsPicturesAndAddsTheSampleProfileOnce()
        {
            // The first sync has to finish so that K53_Images holds its single picture.
            Run("wait");
            Assert.Contains("toast: 1Files\ntoast: 1 Saved", Run("tap btn_settings"));
            Run("wait");
            Directory.Delete(Path.Combine(Documents, "K53_Images"), true);
            Assert.Contains("toast: 0Files\ntoast: 0 Saved", Run("tap btn_settings"));
            Run("wait");
            // After two taps there is still one Sample person, and the server logged one
            // RegisterDevice call for it.
            var person = new Repository<Person>().Get().Single();
            Assert.Equal(("Sample", 2956), (person.FirstName, person.PersonId));
            lock (Server.Log) Assert.Single(Server.Log, l => l.StartsWith("GET /api/person/RegisterDevice?personId=2956&"));
            Assert.Empty(Platform.Dialogs);
        }
    }
}
