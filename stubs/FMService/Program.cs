// Stand-in for the FM web service, which cannot be reached here: it answers the financial
// project look-ups of CreateProjectCore's FM class from a JSON file of projects.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;

namespace FMService
{
    public static class Program
    {
        // Each field of the request and the project property that must equal it.
        private static readonly string[][] keys =
        {
            new[] { "item", "Item" },
            new[] { "segment", "ItemSegment" },
            new[] { "group", "PhaseGroup" },
            new[] { "type", "PhaseType" },
            new[] { "seq", "FinancialProjectSequence" },
        };

        /// <summary>
        /// Serves the projects of the file named by the first argument, else of projects.json.
        /// </summary>
        public static void Main(string[] args)
        {
            Start(args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "projects.json"));
            Console.WriteLine("FM service stand-in listening on http://localhost:5080/");
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// Listens on http://localhost:5080/ and answers each posted look-up in the background
        /// with {"d": the matching project}, or {"d": null} when none matches.
        /// </summary>
        public static void Start(string projectsFile)
        {
            var projects = JsonNode.Parse(File.ReadAllText(projectsFile)).AsArray();
            var listener = new HttpListener();
            listener.Prefixes.Add("http://localhost:5080/");
            listener.Start();
            Task.Run(() =>
            {
                while (true)
                {
                    var context = listener.GetContext();
                    JsonNode query;
                    using (var reader = new StreamReader(context.Request.InputStream))
                    {
                        query = JsonNode.Parse(reader.ReadToEnd());
                    }
                    var project = projects.FirstOrDefault(p => keys.All(k => (string)p[k[1]] == (string)query[k[0]]));
                    var reply = Encoding.UTF8.GetBytes(new JsonObject { ["d"] = project?.DeepClone() }.ToJsonString());
                    context.Response.ContentType = "application/json; charset=utf-8";
                    context.Response.OutputStream.Write(reply, 0, reply.Length);
                    context.Response.Close();
                }
            });
        }
    }
}
