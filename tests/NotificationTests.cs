/*
 * Checks the push-message path: registering the device and its token with the server, handling
 * incoming messages by their action, the notifications screen, and messages that arrive before the
 * app was ever opened. Messages are given as "action|text", either through the console push
 * command or by calling GCMNotification directly. The tests check the server log, the status bar
 * and the NotificationMessage repository.
 */
using System;
using System.IO;
using System.Linq;
using Android.Gms.Gcm;
using Android.OS;
using com.ralrira.calrarex.manager;
using StandIn;
using Xunit;

namespace Tests
{
    public class NotificationTests : DeviceTest
    {
        /// <summary>
        /// Counts log lines that contain the text anywhere, so query strings are counted too.
        /// </summary>
        int Logged(string text) { lock (Server.Log) return Server.Log.Count(l => l.Contains(text)); }

        /// <summary>
        /// Joins the texts of the notifications on show; gives an empty string when none are left.
        /// </summary>
        string StatusBar() { lock (Platform.StatusBar) return string.Join("\n", Platform.StatusBar.Values.Select(n => n.Text)); }

        [Fact]
        public void RegistrationRegistersTheDeviceAndATokenRefreshDoesItAgain()
        {
            Register();
            var person = UILogic.GetLoggedUser();
            var onServer = Server.People.Single();
            // The server gets the device serial and the token the app stored for the person.
            Assert.Equal((Build.Serial, person.Token), ((string)onServer["DeviceId"], (string)onServer["TokenId"]));
            Assert.Equal(Build.Serial, person.DeviceId);
            Assert.Contains("This device have been registered", StatusBar());
            Assert.Contains("/topics/learners " + person.Token, GcmPubSub.Subscriptions);
            Run("token-refresh");
            Run("wait");
            // One call comes from registration and one from the token refresh.
            Assert.Equal(2, Logged("GET /api/person/RegisterDevice"));
        }

        [Fact]
        public void PushMessagesAreStoredShownAndActedOn()
        {
            Register();
            var data = new Bundle();
            data.PutString("message", "activate|paid");
            // Called directly because the console push command does not send activate, as the next
            // check shows.
            new GCMNotification().OnMessageReceived("/topics/learners", data);
            Assert.True(UILogic.GetLoggedUser().Activated);
            Assert.Contains("Your profile have been activated", StatusBar());

            Assert.StartsWith("the console sends no activate push", Run("push activate|x"));
            Run("push notify|Road closed on Monday");
            Run("wait");
            Assert.Contains("Road closed on Monday", StatusBar());
            // A notify message is saved in the repository with its action and text split apart.
            Assert.Contains(new Repository<NotificationMessage>().Get(), m => m.Action == "notify" && m.Message == "Road closed on Monday");

            Run("push images|now");
            Run("wait");
            // An images push makes stop_sign.png appear in the server's ReceivedFolder.
            Assert.True(File.Exists(Path.Combine(Server.ReceivedFolder, "stop_sign.png")));
            Run("push sync|now");
            Run("wait");
            // The first start fetched the options once, and the sync push fetches them a second
            // time.
            Assert.Equal(2, Logged("GET /api/QuestionnaireAnswerOption"));
        }

        [Fact]
        public void NotificationsScreenListsOpensAndClearsMessages()
        {
            Run("wait");
            new Repository<NotificationMessage>().Insert(new NotificationMessage { Action = "notify", Message = "Old news", Date = new DateTime(2026, 1, 2, 3, 4, 5) });
            Run("push update|Version 2 is out");
            Run("wait");
            // Opening the notification clears the status bar and shows the list with the newest
            // message first.
            Run("open 0");
            Assert.Equal("NotificationHandler", Activity);
            Assert.Equal("", StatusBar());
            Assert.Matches(@"0\. \[messagedetail\] \| Version 2 is out \| \d\d \w+ 2026", Screen);
            Assert.Contains("1. [messagedetail] | Old news | 02 Jan 2026 03:04:05", Screen);
            // Tapping a notify message opens a dialog with its text; tapping an update message
            // opens the store page in the browser.
            Assert.Contains("dialog: Old news [OK]", Run("item listNotifications 1"));
            Run("press OK");
            Assert.Contains("browser: http://play.google.com/store/apps/details?id=com.ralrira.calrarex.manager", Run("item listNotifications 0"));
            // Leaving with the back button deletes every stored message.
            Assert.DoesNotContain("Old news", Run("tap notificationBtnBack"));
            Assert.Empty(new Repository<NotificationMessage>().Get());
            Run("tap notificationBtnHome");
            Assert.Equal("MainActivity", Activity);
        }

        [Fact]
        public void PushBeforeTheFirstStartIsStored()
        {
            // Shuts down the device booted by the constructor and installs the app on a new folder
            // without opening it.
            Device.Phone.Shutdown();
            Boot(launch: false, folder: "fresh");
            Run("push notify|Welcome");
            Run("wait");
            Assert.Contains("Welcome", StatusBar());
            Assert.Equal("Welcome", new Repository<NotificationMessage>().Get().Single().Message);
        }
    }
}
