using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using EVVEVAN.FV2016.Data.JsonDataStore;
using EVVEVAN.FV2016.Service.App_Start;
using StructureMap;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EVVEVAN.FV2016.Service.Tests
{
    /// <summary>
    /// The site's part, done once for the test run as the example does it: the sample data in the
    /// data-store stand-in, the services registered in ObjectFactory, the maps started.
    /// </summary>
    internal static class Site
    {
        static Site()
        {
            Example.Program.Register(new JsonDataStore(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sample-data.json"))));
            AutoMapperInit.Start();
        }

        public static T Get<T>()
        {
            return ObjectFactory.GetInstance<T>();
        }

        /// <summary>
        /// Runs a test in an AppDomain of its own, with one AppDomain datum set: once Mono's
        /// System.Web is in use (HttpUtility, HttpContext), ConfigurationManager of that domain no
        /// longer reads the test settings, which the other tests need.
        /// </summary>
        public static void InOwnDomain(CrossAppDomainDelegate test, string name, object value)
        {
            var domain = AppDomain.CreateDomain("site", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                domain.SetData(name, value);
                domain.SetData("test", test);
                domain.DoCallBack(RunTest);
                var failure = (string)domain.GetData("failure");
                Assert.True(failure == null, failure);
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        private static void RunTest()
        {
            try
            {
                ((CrossAppDomainDelegate)AppDomain.CurrentDomain.GetData("test"))();
            }
            catch (Exception e)
            {
                AppDomain.CurrentDomain.SetData("failure", e.ToString());
            }
        }

        public static int[] Ids(IEnumerable<Models.BasicCandidate> candidates)
        {
            return candidates.Select(c => c.Id).ToArray();
        }
    }

    /// <summary>
    /// An HTTP server on 127.0.0.1 that answers each request from a map of path and query to body,
    /// and 404 for the rest; it records the requests it gets.
    /// </summary>
    internal sealed class LocalServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        public readonly Dictionary<string, string> Bodies = new Dictionary<string, string>();
        public readonly List<string> Requests = new List<string>();
        public readonly string Root;

        public LocalServer()
        {
            var probe = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Root = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            _listener.Prefixes.Add(Root + "/");
            _listener.Start();
            Task.Run(() => Serve());
        }

        private void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try { context = _listener.GetContext(); }
                catch (HttpListenerException) { return; }
                catch (ObjectDisposedException) { return; }
                var pathAndQuery = context.Request.Url.PathAndQuery;
                lock (Requests) Requests.Add(pathAndQuery);
                string body;
                context.Response.StatusCode = Bodies.TryGetValue(pathAndQuery, out body) ? 200 : 404;
                var bytes = System.Text.Encoding.UTF8.GetBytes(body ?? "not found");
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            _listener.Close();
        }
    }
}
