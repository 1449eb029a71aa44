/*
 * Base class for the device tests. The constructor starts the replacement server and sets the
 * environment variables that point the app at it, then boots the app so its first start can reach
 * that server. The helpers run commands and keep the latest screen text in Screen. Dispose shuts
 * the app down before it stops the server.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using ApiServer;
using Device;
using StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>Each test: the server replacement on a free loopback port, and the app booted on a fresh data folder.</summary>
    public abstract class DeviceTest : IDisposable
    {
        protected readonly Server Server;
        /// <summary>
        /// A new Guid per test instance keeps each test's server and device files apart.
        /// </summary>
        protected readonly string Folder = Path.Combine(Path.GetTempPath(), "learners-test-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The text returned by the most recent Boot or Run call.
        /// </summary>
        protected string Screen;

        protected DeviceTest(bool boot = true)
        {
            var port = FreePort();
            Server = Server.Start(port, Path.Combine(Folder, "server"));
            // These are set before Boot because booting starts a sync that already uses them.
            Environment.SetEnvironmentVariable("LEARNERS_API_URL", "http://127.0.0.1:" + port);
            Environment.SetEnvironmentVariable("LEARNERS_SITE_URL", "http://127.0.0.1:" + port);
            Environment.SetEnvironmentVariable("LEARNERS_PING_HOST", "127.0.0.1");
            if (boot) Boot();
        }

        /// <summary>Points the app at a port where no server listens, as when its web server is down.</summary>
        protected void ServerDown()
        {
            // Only the API address changes, so the ping host still answers: the tests get
            // "Registration failed" here, not the toast for a missing connection.
            Environment.SetEnvironmentVariable("LEARNERS_API_URL", "http://127.0.0.1:" + FreePort());
        }

        static int FreePort()
        {
            // Port 0 lets the system choose a free port; the listener is stopped again so the
            // server can bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        protected string DataFolder => Path.Combine(Folder, "device");
        protected string Documents => Path.Combine(DataFolder, "Documents");

        /// <summary>
        /// With launch false the app is installed but not opened; a different folder gives a device
        /// with no earlier data.
        /// </summary>
        protected void Boot(bool launch = true, string folder = "device")
        {
            Screen = Phone.Boot(typeof(com.ralrira.calrarex.manager.MainActivity).Assembly, Path.Combine(Folder, folder), launch);
        }

        protected string Run(string command) { return Screen = Phone.Run(command); }

        protected void Fill(string name, string last, string email, string mobile)
        {
            Run("type editName " + name);
            Run("type editLastName " + last);
            Run("type editEmail " + email);
            Run("type editMobile " + mobile);
        }

        /// <summary>Registers Ann from the dashboard's Register item, as a person does.</summary>
        protected void Register()
        {
            // Waits for the first start's sync before the form is opened.
            Run("wait");
            Run("item GridView 0");
            Fill("Ann", "Moyo", "ann@mail.example", "263771234567");
            Run("tap ctnSubmit");
        }

        /// <summary>
        /// Null once no activity is left, as after the menu's Close item.
        /// </summary>
        protected string Activity => Platform.Top?.GetType().Name;

        public void Dispose()
        {
            Phone.Shutdown();
            Server.Stop();
        }
    }
}
