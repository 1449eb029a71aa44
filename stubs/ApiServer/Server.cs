// Replacement for the app's web server: serves the tests, questions and options of data.json and the
// pictures in uploads/, and keeps the people, devices, results and images the app sends. It never
// activates anyone: CreatePerson answers with an empty ActivationCode (unpaid).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

namespace ApiServer
{
    public class Server
    {
        /// <summary>What the app sent, as it sent it (PersonModel and PersonTrainingDTO fields).</summary>
        public readonly List<JsonObject> People = new List<JsonObject>();
        public readonly List<JsonObject> TrainingResults = new List<JsonObject>();
        public readonly List<string> Log = new List<string>();
        public string ReceivedFolder { get; private set; }
        WebApplication app;

        /// <summary>Starts serving on 127.0.0.1:port; data.json and uploads/ are read from the program's folder.</summary>
        public static Server Start(int port, string stateFolder)
        {
            var server = new Server();
            var root = AppContext.BaseDirectory;
            var data = JsonNode.Parse(File.ReadAllText(Path.Combine(root, "data.json")));
            var uploads = Path.Combine(root, "uploads");
            server.ReceivedFolder = Path.Combine(stateFolder, "received");
            Directory.CreateDirectory(server.ReceivedFolder);

            var builder = WebApplication.CreateSlimBuilder();
            builder.Logging.ClearProviders();
            builder.WebHost.UseUrls("http://127.0.0.1:" + port);
            var app = server.app = builder.Build();
            app.Use(async (context, next) =>
            {
                await next();
                server.Write(string.Format("{0} {1}{2} -> {3}", context.Request.Method, context.Request.Path, context.Request.QueryString, context.Response.StatusCode));
            });

            app.MapGet("/api/training", () => Results.Content(data["trainings"].ToJsonString(), "application/json"));
            app.MapGet("/api/Questionnaire", () => Results.Content(data["questions"].ToJsonString(), "application/json"));
            app.MapGet("/api/QuestionnaireAnswerOption", () => Results.Content(data["options"].ToJsonString(), "application/json"));
            app.MapGet("/uploads/{file}", (string file) =>
            {
                var path = Path.Combine(uploads, Path.GetFileName(file));
                return File.Exists(path) ? Results.File(File.ReadAllBytes(path), "image/png") : Results.NotFound();
            });

            app.MapPost("/api/Person/CreatePerson", (JsonObject person) =>
            {
                lock (server.People)
                {
                    var known = server.People.FirstOrDefault(p => string.Equals((string)p["Email"], (string)person["Email"], StringComparison.OrdinalIgnoreCase));
                    person["Id"] = known == null ? server.People.Count + 1 : (int)known["Id"];
                    person["ActivationCode"] = "";
                    person["DeviceId"] = (string)known?["DeviceId"] ?? "";
                    person["TokenId"] = (string)known?["TokenId"] ?? "";
                    if (known != null) server.People.Remove(known);
                    server.People.Add(person);
                }
                server.Write(string.Format("  person {0}: {1} {2} {3} {4}", person["Id"], person["FirstName"], person["LastName"], person["Email"], person["Mobile"]));
                return Results.Content(person.ToJsonString(), "application/json");
            });

            app.MapGet("/api/person/RegisterDevice", (int personId, string code, string deviceId) =>
            {
                JsonObject person;
                lock (server.People) person = server.People.FirstOrDefault(p => (int)p["Id"] == personId);
                if (person == null || string.IsNullOrEmpty(code)) return Results.NotFound(new { Message = "Unknown person", Success = false });
                person["TokenId"] = code;
                person["DeviceId"] = deviceId;
                server.Write(string.Format("  device {0} registered for person {1}", deviceId, personId));
                return Results.Json(new { Message = "Device registered", Success = true });
            });

            app.MapGet("/api/person/ActivationProcess", () => Results.Json(new { Message = (string)data["activationMessage"], Success = false }));

            app.MapPost("/api/Person/CreatePersonPersonTraining", (JsonObject result) =>
            {
                lock (server.TrainingResults) server.TrainingResults.Add(result);
                server.Write(string.Format("  result: person {0} test {1} attempt {2}: {3} % ({4}/{5})", result["PersonId"], result["TrainingId"], result["AttemptNumber"], result["Score"], result["Correct"], result["TotalQuestion"]));
                return Results.Json(new { Message = "Saved", Success = true });
            });

            app.MapPost("/api/Person/SynImagesFromDevices", async (HttpRequest request) =>
            {
                var form = await request.ReadFormAsync();
                var image = JsonNode.Parse(form["imageset"].ToString());
                var name = Path.GetFileName((string)image["fileName"] ?? "");
                var file = form.Files.FirstOrDefault();
                if (name.Length == 0 || file == null) return Results.BadRequest(new { Message = "No image", Success = false });
                using (var stream = File.Create(Path.Combine(server.ReceivedFolder, name))) await file.CopyToAsync(stream);
                server.Write(string.Format("  image received: {0} ({1} bytes)", name, file.Length));
                return Results.Json(new { Message = "Saved", Success = true });
            });

            app.StartAsync().Wait();
            return server;
        }

        void Write(string line)
        {
            lock (Log) Log.Add(line);
            Console.WriteLine(line);
        }

        public void Stop() { app.StopAsync().Wait(); }

        static int Main(string[] args)
        {
            var port = args.Length > 0 ? int.Parse(args[0]) : 5080;
            var state = args.Length > 1 ? args[1] : Path.Combine(Path.GetTempPath(), "learners-server");
            Start(port, state);
            Console.WriteLine("api server on http://127.0.0.1:" + port);
            Task.Delay(-1).Wait();
            return 0;
        }
    }
}
