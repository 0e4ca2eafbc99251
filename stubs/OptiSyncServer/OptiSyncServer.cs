// Stand-in for the OptiSync service: a small working replacement, written from the OptiSync client's calls.
// It asks for Basic auth, takes a BaseRequest, stores the entity sent in memory under a target id (DocelowyId)
// and answers a BaseResponse with a new TaskId.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace OptiSyncStub
{
    public class OptiSyncServer
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly string _authorization;
        private readonly Dictionary<int, JObject> _contrahents = new Dictionary<int, JObject>();
        private readonly Dictionary<int, JObject> _documents = new Dictionary<int, JObject>();
        private readonly Dictionary<int, JObject> _raports = new Dictionary<int, JObject>();
        private int _lastId;
        private int _lastTaskId;

        public OptiSyncServer(string prefix, string user, string password)
        {
            _listener.Prefixes.Add(prefix);
            _authorization = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(user + ":" + password));
        }

        // Every BaseRequest handled, as it was sent.
        public List<JObject> Requests { get; } = new List<JObject>();

        public void Start()
        {
            _listener.Start();
            Task.Run(Listen);
        }

        public void Stop()
        {
            _listener.Close();
        }

        private async Task Listen()
        {
            while (_listener.IsListening)
            {
                try
                {
                    Handle(await _listener.GetContextAsync());
                }
                catch (Exception ex)
                {
                    if (_listener.IsListening)
                        Console.WriteLine("failed: " + ex.Message);
                }
            }
        }

        private void Handle(HttpListenerContext context)
        {
            HttpListenerResponse response = context.Response;
            if (context.Request.Headers["Authorization"] != _authorization)
            {
                Console.WriteLine("401 asking for Basic auth");
                response.StatusCode = (int)HttpStatusCode.Unauthorized;
                response.AddHeader("WWW-Authenticate", "Basic realm=\"OptiSync\"");
                response.Close();
                return;
            }
            string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
            JObject answer;
            try
            {
                answer = Answer(body);
            }
            catch (Exception ex)
            {
                answer = Error("Niepoprawne dane: " + ex.Message);
            }
            Console.WriteLine("200 " + answer.ToString(Formatting.None));
            response.ContentType = "application/json";
            response.Close(Encoding.UTF8.GetBytes(answer.ToString(Formatting.None)), false);
        }

        private JObject Answer(string body)
        {
            JObject request = JObject.Parse(body);
            JObject entity = JObject.Parse((string)request["DaneWejsciowe"]);
            Requests.Add(request);
            string method = (string)request["Metoda"];
            switch (method)
            {
                case "DodajKontrahenta":
                    return Store(_contrahents, ++_lastId, entity);
                case "DodajDokument":
                    return Store(_documents, ++_lastId, entity);
                case "DodajRaport":
                    return Store(_raports, ++_lastId, entity);
                case "EdytujKontrahenta":
                    int id = (int?)entity["DocelowyId"] ?? 0;
                    if (!_contrahents.ContainsKey(id))
                        return Error("Brak kontrahenta o DocelowyId " + id);
                    return Store(_contrahents, id, entity);
                default:
                    return Error("Nieznana metoda: " + method);
            }
        }

        private JObject Store(Dictionary<int, JObject> store, int id, JObject entity)
        {
            entity["DocelowyId"] = id;
            store[id] = entity;
            return new JObject
            {
                ["Status"] = "OK",
                ["TaskId"] = ++_lastTaskId,
                ["Object"] = entity.ToString(Formatting.None)
            };
        }

        private static JObject Error(string message)
        {
            return new JObject { ["Status"] = "ERROR", ["Message"] = message };
        }
    }
}
