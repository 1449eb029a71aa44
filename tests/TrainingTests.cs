/*
 * Checks taking tests: free and paid tests, resuming an unfinished attempt, scoring, sending
 * results, attempt details, score colours and the results and score board lists. The helpers
 * answer questions by reading the current question from the screen and finding its options in the
 * local database. The constructor leaves every test on the training list with the first sync done.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Android.Widget;
using com.ralrira.calrarex.manager;
using StandIn;
using Xunit;

namespace Tests
{
    public class TrainingTests : DeviceTest
    {
        public TrainingTests()
        {
            // Waits for the first sync so the list and the pictures are there, then opens the
            // training list.
            Run("wait");
            Run("item GridView 2");
        }

        /// <summary>
        /// The text after "Question: " on its own screen line; empty if no such line is shown.
        /// </summary>
        string Question => Regex.Match(Screen, @"(?m)^Question: (.*)$").Groups[1].Value;

        /// <summary>Chooses the right (or a wrong) option of the question on screen and taps Next.</summary>
        void Answer(bool right)
        {
            // Needs exactly one stored question with that text. The tap below assumes AnswerList
            // shows the options in the order the repository returns them.
            var question = new Repository<Questionnaire>().Get().Single(q => q.Question == Question);
            var options = new Repository<QuestionnaireAnswerOption>().Get().Where(o => o.QuestionnaireId == question.Id).ToList();
            // Taps the first option whose Correct flag equals right; with no such option the index
            // is -1.
            Run("item AnswerList " + options.FindIndex(o => o.Correct == right));
            Run("tap btnNext");
        }

        /// <summary>
        /// Opens a test from the list and answers it in order; three answers complete Road Signs.
        /// </summary>
        void Take(int row, params bool[] answers)
        {
            Run("item viewSwitcher2 " + row);
            foreach (var right in answers) Answer(right);
        }

        void Home()
        {
            // Presses back until the dashboard is on top with no dialog open; the limit of 8 stops
            // the loop if it never gets there.
            for (int i = 0; i < 8 && (Activity != "MainActivity" || Platform.Dialogs.Count > 0); i++) Run("back");
        }

        void Click(string activity, string id)
        {
            // Clicks the button on the last instance of the named activity even when another
            // activity is above it, and runs the click through Platform.Invoke.
            Platform.Invoke(() => Platform.Stack.Last(a => a.GetType().Name == activity).ContentView
                .FindViewById<Button>(Platform.ResourceValue("Id", id)).PerformClick());
            Platform.WaitIdle(150, 5000);
        }

        [Fact]
        public void AFreeTestStartsAndAnUnfinishedOneContinues()
        {
            Run("item viewSwitcher2 0");
            Assert.Equal("CompleteTrainingActivity", Activity);
            Assert.Contains("textHeader: Road Signs", Screen);
            Assert.Contains("PageNumber: 1/3", Screen);
            Answer(true);
            Assert.Contains("PageNumber: 2/3", Screen);
            Run("back");
            Assert.Equal("TrainingActivity", Activity);
            // Reopening the test resumes at the saved page without starting a second attempt.
            Assert.Contains("PageNumber: 2/3", Run("item viewSwitcher2 0"));
            Assert.Single(new Repository<PersonTraining>().Get());
        }

        [Fact]
        public void PaidTestsNeedAnActivatedProfileAndUnregisteredPeopleAreAskedToRegister()
        {
            var message = "dialog: This test is part of the paid version.";
            // Row 1 is a paid test, which an unregistered person cannot take.
            Assert.Contains(message, Run("item viewSwitcher2 1"));
            Run("press Okay");
            Run("network off");
            Assert.Contains("toast: No active internet connection found", Run("item viewSwitcher2 1"));
            Run("network on");
            var url = Environment.GetEnvironmentVariable("LEARNERS_API_URL");
            ServerDown();
            // With the API down this check gives the same toast as being offline.
            Assert.Contains("toast: No active internet connection found", Run("item viewSwitcher2 1"));
            Environment.SetEnvironmentVariable("LEARNERS_API_URL", url);

            Take(0, true, true, true);
            Home();
            Run("item GridView 2");
            // After a free test has been completed once, the next start asks the unregistered
            // person to register.
            Assert.Contains("dialog: Kindly Complete the registration form.", Run("item viewSwitcher2 0"));
            Run("press Register");
            Assert.Equal("ProfileActivity", Activity);

            Fill("Ann", "Moyo", "ann@mail.example", "263771234567");
            Run("tap ctnSubmit");
            Run("item GridView 2");
            // A new profile is not activated, so the paid test stays locked and the list stays on
            // top.
            Assert.Contains(message, Run("item viewSwitcher2 1"));
            Assert.Equal("TrainingActivity", Activity);
        }

        [Fact]
        public void AnsweringEveryQuestionScoresTheAttempt()
        {
            Take(0, true, false, true);
            var attempt = new Repository<PersonTraining>().Get().Single();
            // 2 correct out of 3 gives 2/3 × 100 = 66.67 after rounding to two places.
            Assert.Equal((true, 2, 3, 66.67m), (attempt.Completed, attempt.Correct, attempt.TotalQuestion, attempt.Score));
            Run("wait");
            // Without a registered person the result is sent with PersonId 0.
            Assert.Equal(0, (int)Server.TrainingResults.Single()["PersonId"]);
            // When the test finishes, CompleteTrainingActivity leaves the stack and the two result
            // screens sit above the list.
            Assert.Equal(new[] { "TrainingActivity", "TrainingResultActivity", "TrainingAttemptResultActivity" }, Platform.Stack.Select(a => a.GetType().Name));
        }

        [Fact]
        public void NextWithNothingChosenAndAPictureFromTheServer()
        {
            // Without the local file, the sign question loads its picture from the server's
            // uploads.
            File.Delete(Path.Combine(Documents, "K53_Images", "stop_sign.png"));
            Run("item viewSwitcher2 0");
            // Tapping Next with no option chosen keeps page 1 and the NEXT label.
            Assert.Contains("toast: Please select answer from the list", Run("tap btnNext"));
            Assert.Contains("PageNumber: 1/3", Screen);
            Assert.Contains("btnNext: NEXT", Screen);
            while (!Screen.Contains("What does this sign mean?")) Answer(true);
            Assert.Contains("QuestionImage: picture", Run("wait"));
            Assert.Contains(Server.Log, l => l.StartsWith("GET /uploads/stop_sign.png"));
        }

        [Fact]
        public void ResultIsShownAndSentWithThePersonId()
        {
            // Leaves the training list opened by the constructor so Register can start from the
            // dashboard.
            Home();
            Register();
            Run("item GridView 2");
            Take(0, true, false, false);
            Run("wait");
            var result = Server.TrainingResults.Single();
            // 1 correct out of 3 gives 33.33, and this is attempt 1 of training 1.
            Assert.Equal(((int)Server.People.Single()["Id"], 1, 1, 33.33m, 1, 3), ((int)result["PersonId"], (int)result["TrainingId"], (int)result["AttemptNumber"], (decimal)result["Score"], (int)result["Correct"], (int)result["TotalQuestion"]));
            var screen = Platform.Stack.Single(a => a is TrainingResultActivity).ContentView;
            string Text(string id) => screen.FindViewById<TextView>(Platform.ResourceValue("Id", id)).Text;
            Assert.Equal((": 3", ": 33.33 %", ": 1", "Road Signs"), (Text("lbltotalqstn"), Text("lblpercentage"), Text("lblcorrect"), Text("page_title")));
            Assert.Equal("TrainingAttemptResultActivity", Activity);
            // btnResult opens another attempt-details screen above the one already shown.
            Click("TrainingResultActivity", "btnResult");
            Assert.Equal(2, Platform.Stack.Count(a => a is TrainingAttemptResultActivity));
            Click("TrainingResultActivity", "btnNext");
            // btnNext puts the dashboard above the result screens.
            Assert.Equal("MainActivity", Platform.Stack.Last(a => !(a is TrainingAttemptResultActivity)).GetType().Name);

            // A test whose questions a sync removed while the list still shows it scores 0.
            Home();
            Run("item GridView 2");
            using (var db = new SQLite.SQLiteConnection(Path.Combine(Documents, UILogic.DBName())))
                db.Execute("DELETE FROM Questionnaire WHERE TrainingId = ?", 1);
            Assert.Contains("TrainingAttempts_Score: 0 % (0/0)", Run("item viewSwitcher2 0"));
        }

        [Fact]
        public void AttemptDetailsShowEachAnswer()
        {
            // Two correct out of three scores 66.67, which is in the Blue band.
            Take(0, true, true, false);
            Assert.Contains("TrainingAttempts_Title: Road Signs", Screen);
            Assert.Contains("TrainingAttempts_Score: 66.67 % (2/3) [Blue]", Screen);
            Assert.Matches(@"TrainingAttempts_Date: \d\d \w+ \d{4} \d\d:\d\d", Screen);
            Assert.Matches(@"0\. Question 1 \| .+ \| MY ANSWER : .+ \| CORRECT : .+ \| \[icontickblack\]", Screen);
            Assert.Matches(@"2\. Question 3 \| .+ \| MY ANSWER : .+ \| CORRECT : .+ \| \[iconcrossblack\]", Screen);
            // The sign question also shows its picture in the details.
            Assert.Matches(@"What does this sign mean\? \| MY ANSWER : .+ \| CORRECT : Stop completely \| \[icon\w+\] \| picture", Screen);
        }

        [Fact]
        public void ScoreColourBands()
        {
            var repo = new Repository<PersonTraining>();
            foreach (var score in new[] { 49.99m, 50m, 75m, 75.01m })
                repo.Insert(new PersonTraining { TrainingId = 1, Score = score, Completed = true, DateCreated = DateTime.Now });
            Run("back");
            Run("item GridView 3");
            // Select runs lazily, so these commands only run when Assert.Equal goes through the
            // colours.
            var colours = Enumerable.Range(0, 4).Select(i =>
            {
                var screen = Run("item TrainingAttempts_List " + i);
                Run("back");
                return Regex.Match(screen, @"TrainingAttempts_Score: .* \[(\w+)\]").Groups[1].Value;
            });
            // Below 50 is Red, 50 to 75 is Blue and above 75 is DarkGreen.
            Assert.Equal(new[] { "Red", "Blue", "Blue", "DarkGreen" }, colours);
        }

        [Fact]
        public void MyResultsListsCompletedAttemptsAndTheScoreBoardFiltersThem()
        {
            Home();
            Register();
            Run("item GridView 2");
            Take(0, true, true, true);
            Home();
            Run("item GridView 2");
            Take(0, false, false, false);
            Home();
            Run("item GridView 2");
            // Opens a third attempt and leaves it unfinished.
            Run("item viewSwitcher2 0");
            Home();
            Run("item GridView 3");
            Assert.Matches(@"0\. Road Signs \| Date \| : \d\d \w+ \d{4} \d\d:\d\d \| Questions \| : 3 \| Correct \| : 3 \| Score \| : 100 %", Screen);
            Assert.Contains("1. Road Signs | Date", Screen);
            Assert.Contains("Correct | : 0 | Score | : 0 %", Screen);
            // My Results lists only the two completed attempts.
            Assert.DoesNotContain("  2. ", Screen);
            Assert.Contains("TrainingAttempts_Score: 0 % (0/3)", Run("item TrainingAttempts_List 1"));
            Home();

            Run("item GridView 1");
            // Attempts counts all three Road Signs attempts, including the unfinished one; a
            // training with no attempts shows N/A.
            Assert.Contains("0. Road Signs | Score : 100 % | Attempts : 3", Screen);
            Assert.Contains("1. Rules of the Road | Score :N/A | Attempts : 0", Screen);
            // Saved after the score board was drawn, so the next screen shows whether it filters
            // by training.
            new Repository<PersonTraining>().Insert(new PersonTraining { TrainingId = 2, Score = 50m, Completed = true, DateCreated = DateTime.Now });
            Run("item lstAudits 0");
            Assert.Equal("TrainingAttemptActivity", Activity);
            Assert.Contains("  1. Road Signs", Screen);
            // The attempts opened from a score-board row belong only to that row's training.
            Assert.DoesNotContain("Rules of the Road", Screen);
        }
    }
}
