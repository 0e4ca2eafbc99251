/*
 * Tests OptiSyncCommunication from end to end against the in-memory stub OptiSyncServer over HTTP.
 * They check the request body the client sends, the typed response it builds and what it passes to
 * its loggers. xUnit makes a new instance for each test, so every test sees a server whose target
 * ids and TaskIds start again at 1, and Dispose stops it. Each test goes through Send, which calls
 * SetData and then AddEntity in that order. A single TestLogger collects the calls from every Send
 * in a test.
 */
using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using Newtonsoft.Json.Linq;
using OptiSync.Communication;
using OptiSync.Dto;
using OptiSync.Dto.AddContrahent;
using OptiSync.Dto.AddDocument;
using OptiSync.Dto.AddRaport;
using OptiSync.Dto.Settings;
using OptiSync.Enums;
using OptiSyncStub;
using Xunit;

namespace OptiSync.Tests
{
    // Each test runs against a new stub OptiSync server on a free loopback port.
    public class CommunicationTests : IDisposable
    {
        private readonly string _address;
        private readonly OptiSyncServer _server;
        private readonly TestLogger _requestLogger = new TestLogger();

        public CommunicationTests()
        {
            var tcp = new TcpListener(IPAddress.Loopback, 0);
            tcp.Start();
            // HttpListener prefixes must end in a slash, so the address built from the port the OS
            // picked for port 0 ends with "/".
            _address = "http://127.0.0.1:" + ((IPEndPoint)tcp.LocalEndpoint).Port + "/";
            tcp.Stop();
            _server = new OptiSyncServer(_address, "admin", "secret");
            _server.Start();
        }

        public void Dispose()
        {
            _server.Stop();
        }

        /// <summary>
        /// The default password is the one the server was started with; any other makes the stub
        /// answer 401. The request logger is always the shared _requestLogger. The GUID is fixed so
        /// a test can assert on it.
        /// </summary>
        private OptiSyncResponse<T> Send<T>(T message, string password = "secret", IErrorLogger errorLogger = null) where T : class, IOptiSyncEnity
        {
            var credentials = new OptiSyncCredentials() { Adress = _address, User = "admin", Password = password };
            var communication = new OptiSyncCommunication(credentials, OptiSyncSettings.FromJson(SettingsTests.Json), errorLogger, _requestLogger);
            communication.SetData(message.GetMethodType(), message.GetMPInterface(), "guid-1");
            return communication.AddEntity(message);
        }

        /// <summary>
        /// With docelowyId left null the message goes out as an add; with a value set it goes out
        /// as an edit of that target id.
        /// </summary>
        private static AddContrahentMessage Contrahent(int? docelowyId = null)
        {
            return new AddContrahentMessage() { ZrodlowyId = 42, DocelowyId = docelowyId, Kod = "K042", Nazwa1 = "Sklep" };
        }

        [Fact]
        public void ContrahentGoesOutAsAddWithSettingsAndComesBackWithTargetId()
        {
            var response = Send(Contrahent());

            Assert.Equal(ResponseStatus.Ok, response.Status);
            // On a fresh server the first stored entity gets target id 1 and TaskId 1. PbrId 42 is
            // the message's ZrodlowyId, as the request's PbrId field shows.
            Assert.Equal((1, 42, 1, "K042"), (response.TaskId, response.PbrId, response.Data.DocelowyId, response.Data.Kod));
            JObject request = Assert.Single(_server.Requests);
            // Modul, System and ZrodloZadania come from the settings' Modul, System and Source.
            // TypOdpowiedzi 1 and Priorytet 5 come from the AddContrahent entry in
            // SettingsTests.Json.
            Assert.Equal(("DodajKontrahenta", 42, "Handel", "PriraTo", "Sklep", 1, 5),
                ((string)request["Metoda"], (int)request["PbrId"], (string)request["Modul"], (string)request["System"],
                (string)request["ZrodloZadania"], (int)request["TypOdpowiedzi"], (int)request["Priorytet"]));
            // No established connection to the server's port may remain once AddEntity has
            // returned.
            Assert.DoesNotContain(IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpConnections(),
                connection => connection.RemoteEndPoint.Port == new Uri(_address).Port && connection.State == TcpState.Established);
        }

        [Fact]
        public void ContrahentWithTargetIdGoesOutAsEditWithoutSourceId()
        {
            // The first Send stores the contrahent under DocelowyId 1, so the second message edits
            // that same id and is the server's second task (TaskId 2).
            var edit = Contrahent(Send(Contrahent()).Data.DocelowyId);
            edit.Nazwa1 = "Sklep i Syn";

            var response = Send(edit);

            Assert.Equal(ResponseStatus.Ok, response.Status);
            Assert.Equal((2, 42, 1, "Sklep i Syn"), (response.TaskId, response.PbrId, response.Data.DocelowyId, response.Data.Nazwa1));
            Assert.Equal("EdytujKontrahenta", (string)_server.Requests[1]["Metoda"]);
            // The stub echoes the entity as it received it, so a null ZrodlowyId shows the client
            // left the source id out of the edit.
            Assert.Null(response.Data.ZrodlowyId);
        }

        [Fact]
        public void DocumentGoesOutWithTheInterfaceOfItsType()
        {
            var response = Send(new AddDocumentMessage() { ZrodlowyId = 501, DocelowyTyp = DocumentType.Paragon, DokumentObcy = "PA/1" });

            Assert.Equal((ResponseStatus.Ok, "PA/1"), (response.Status, response.Data.DokumentObcy));
            Assert.Equal("DodajDokument", (string)_server.Requests[0]["Metoda"]);
            // The interface is not read from the server's request list; it is checked through what
            // the request logger received.
            Assert.Equal(MPInterface.SellDocument, _requestLogger.Interface);
            // A DocumentType cast from 1 has no interface mapping, and GetMPInterface throws
            // exactly Exception for it, as Assert.Throws requires.
            Assert.Throws<Exception>(() => new AddDocumentMessage() { DocelowyTyp = (DocumentType)1 }.GetMPInterface());
        }

        [Fact]
        public void CashRaportGoesOutAsAddRaport()
        {
            var response = Send(new AddRaportMessage() { ZrodlowyId = 77, NumerDokumentu = "RK/1" });

            Assert.Equal((ResponseStatus.Ok, "RK/1"), (response.Status, response.Data.NumerDokumentu));
            Assert.Equal("DodajRaport", (string)_server.Requests[0]["Metoda"]);
            Assert.Equal(MPInterface.CashRaport, _requestLogger.Interface);
        }

        [Fact]
        public void AnswerOtherThanOkBecomesErrorAndRefusedLoginConnectionError()
        {
            // Contrahent(99) goes out as an edit of an id the fresh server never stored, so the
            // stub answers Status ERROR with its message.
            var error = Send(Contrahent(99));
            // The wrong password makes the stub reply 401 with no body, and this becomes
            // ConnectionError carrying "Unauthorized".
            var refused = Send(Contrahent(), "wrong");

            Assert.Equal((ResponseStatus.Error, "Brak kontrahenta o DocelowyId 99"), (error.Status, error.Message));
            Assert.Equal((ResponseStatus.ConnectionError, "Unauthorized"), (refused.Status, refused.Message));
        }

        [Fact]
        public void NothingListeningBecomesExceptionWithOrWithoutErrorLogger()
        {
            // Stopping the server first leaves nothing listening on the port, so the connection
            // attempt fails inside AddEntity.
            _server.Stop();
            var errorLogger = new TestLogger();

            var response = Send(Contrahent());
            // Both sends return a response instead of throwing. Only the second has an error
            // logger, and the test checks just the method name that logger received.
            Send(Contrahent(), errorLogger: errorLogger);

            Assert.Equal(ResponseStatus.Exception, response.Status);
            Assert.Contains("refused", response.Message);
            Assert.Equal("DodajKontrahenta", errorLogger.ErrorMethod);
        }

        [Fact]
        public void RequestLoggerGetsRequestAndResponseOnlyWhenTheMethodLogs()
        {
            Send(Contrahent());

            Assert.Equal(("guid-1", Method.AddContrahent, MPInterface.Contrahent, 42),
                (_requestLogger.Guid, _requestLogger.Method, _requestLogger.Interface, _requestLogger.PbrId));
            Assert.Equal("DodajKontrahenta", (string)JObject.Parse(_requestLogger.Request)["Metoda"]);
            // LogResponse must receive the id LogRequest returned (7), which ties each response to
            // its request.
            Assert.Equal((TestLogger.RequestId, HttpStatusCode.OK), (_requestLogger.ResponseId, _requestLogger.Status));
            Assert.Equal(1, (int)JObject.Parse(_requestLogger.Response)["TaskId"]);

            // The edit goes through EditContrahent, whose settings entry has LoggMessages false.
            // Calls therefore stays at 2: one LogRequest and one LogResponse from the first add.
            Send(Contrahent(1));
            Assert.Equal(2, _requestLogger.Calls);
        }

        /// <summary>
        /// Each field holds only the values of the latest call. Calls counts LogRequest and
        /// LogResponse together, and LogError does not touch it.
        /// </summary>
        private class TestLogger : IRequestLogger, IErrorLogger
        {
            public const int RequestId = 7;
            public int Calls;
            public string Guid;
            public Method Method;
            public MPInterface Interface;
            public int PbrId;
            public string Request;
            public int ResponseId;
            public HttpStatusCode Status;
            public string Response;
            public string ErrorMethod;

            public int LogRequest(string guid, Method method, MPInterface mpInterface, int pbrId, string requestJson)
            {
                Calls++;
                (Guid, Method, Interface, PbrId, Request) = (guid, method, mpInterface, pbrId, requestJson);
                return RequestId;
            }

            public void LogResponse(int requestId, HttpStatusCode status, string requestResponse)
            {
                Calls++;
                (ResponseId, Status, Response) = (requestId, status, requestResponse);
            }

            public void LogError(string method, string message, Exception exception)
            {
                ErrorMethod = method;
            }
        }
    }
}
