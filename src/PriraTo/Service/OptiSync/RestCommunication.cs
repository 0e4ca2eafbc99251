/*
 * Sends one entity per call as JSON over HTTP POST and turns the reply into an OptiSyncResponse. A
 * caller first calls SetData, which picks the method, interface and log key and loads that
 * method's settings. AddEntity then wraps the entity in a BaseRequest, SendRequest posts it
 * through RestCommunication with optional logging, and HandleResponse classifies the reply. The
 * current-method fields persist between calls, so one SetData serves any number of AddEntity calls
 * for the same method.
 */
using System.Net;
using System.Net.Http;
using System.Text;

namespace OptiSync.Communication
{
    public class OptiSyncCommunication
    {
        private Dto.Settings.OptiSyncCredentials _credentials;
        private Dto.Settings.OptiSyncSettings _settings;
        /// <summary>
        /// Set by SetData and read by AddEntity and the logging helpers; it is null until SetData
        /// runs.
        /// </summary>
        private Dto.Settings.OptiSyncMethodSettings _currentMethodSettings;
        private Method _currentMethod;
        private Enums.MPInterface _currentInterface;
        private string _currentGuid;
        private IErrorLogger _errorLogger;
        private IRequestLogger _requestLogger;
        /// <summary>
        /// Copied from LoggMessages; together with a non-null request logger it gates both
        /// LogRequest and LogResponse.
        /// </summary>
        private bool _logMessage;

        public OptiSyncCommunication(Dto.Settings.OptiSyncCredentials optiSyncCredentials, Dto.Settings.OptiSyncSettings optiSyncSettings, IErrorLogger errorLogger = null, IRequestLogger requestLogger = null)
        {
            _credentials = optiSyncCredentials;
            _settings = optiSyncSettings;
            // The error logger falls back to the console logger, while _requestLogger may stay
            // null, in which case request logging is skipped.
            _errorLogger = errorLogger ?? new ErrorLogger();
            _requestLogger = requestLogger;
        }

        public void SetData(Method method, Enums.MPInterface mpInterface, string guid)
        {
            _currentInterface = mpInterface;
            _currentMethod = method;
            _currentGuid = guid;
            // The check runs after the fields are assigned, so a throw still leaves the new
            // method, interface and guid in place.
            if (_settings == null)
                throw new System.Exception("No settings for optisync communication");
            _currentMethodSettings = _settings.GetMethodSettings(_currentMethod);
            _logMessage = _currentMethodSettings.LoggMessages;
        }

        public Dto.OptiSyncResponse<T> AddEntity<T>(T addEntity) where T : class, IOptiSyncEnity
        {
            var response = new Dto.OptiSyncResponse<T>();
            // PbrId is read before ModifyRequest runs. For example, with DocelowyId = 7 and
            // ZrodlowyId = 12, the JSON carries ZrodlowyId null, but BaseRequest.PbrId is still
            // 12.
            int pbrId = addEntity.ZrodlowyId.Value;
            try
            {
                // This changes the caller's own entity, so ZrodlowyId stays null after the call
                // whenever DocelowyId was set.
                ModifyRequest(addEntity);
                string json = Helpers.JsonHandler.ToJson(addEntity);
                var baseRequest = new Messages.BaseRequest()
                {
                    PbrId = pbrId,
                    Modul = _settings.Modul,
                    System = _settings.System,
                    Metoda = MethodName.GetMethodName(_currentMethod),
                    DaneWejsciowe = json,
                    TypOdpowiedzi = _currentMethodSettings.ResponseType,
                    Priorytet = _currentMethodSettings.Priority,
                    ZrodloZadania = _settings.Source
                };
                response = SendRequest<T>(baseRequest);
                response.PbrId = pbrId;
            }
            catch (System.Exception ex)
            {
                // Reached only by failures outside SendRequest, because SendRequest catches its
                // own exceptions.
                _errorLogger.LogError("Communication-AddEntity", MethodName.GetMethodName(_currentMethod) + ":" + addEntity.GetIdentificator(), ex);
            }
            return response;
        }

        /// <summary>
        /// Returns the logger's id, or -1 when there is no request logger or logging is off for
        /// this method.
        /// </summary>
        private int LogRequest(int pbr_Id, string request)
        {
            if (_requestLogger != null && _logMessage)
            {
                return _requestLogger.LogRequest(_currentGuid, _currentMethod, _currentInterface, pbr_Id, request);
            }
            return -1;
        }

        private void LogResponse(int requestLogId, HttpResponseMessage response)
        {
            // -1 means the request was not logged, so no response is recorded either.
            if (requestLogId == -1)
                return;
            if (_requestLogger != null && _logMessage)
            {
                HttpStatusCode status = response.StatusCode;
                string requestResponse = response.Content.ReadAsStringAsync().Result;
                _requestLogger.LogResponse(requestLogId, status, requestResponse);
            }
        }

        /// <summary>
        /// Exceptions from serialization, logging, the HTTP call or parsing are turned into a
        /// ResponseStatus.Exception result; the response is disposed after HandleResponse has read
        /// it.
        /// </summary>
        private Dto.OptiSyncResponse<T> SendRequest<T>(Messages.BaseRequest baseRequest) where T : class, IOptiSyncEnity
        {

            try
            {
                string json = Helpers.JsonHandler.ToJson(baseRequest);
                // The request is logged before sending, so the log keeps it even if the POST
                // throws.
                int requestLogId = LogRequest(baseRequest.PbrId, json);
                using HttpResponseMessage httpResponse = RestCommunication.SendRequest(_credentials.Adress, _credentials.User, _credentials.Password, json);
                LogResponse(requestLogId, httpResponse);
                return HandleResponse<T>(httpResponse, baseRequest.PbrId);
            }
            catch (System.Exception exception)
            {
                // GetBaseException unwraps the AggregateException produced by blocking on .Result,
                // so Message shows the underlying cause.
                var innerException = exception.GetBaseException();
                _errorLogger.LogError(baseRequest.Metoda, $"OptiSyncComunication-SendRequest", innerException);
                return new Dto.OptiSyncResponse<T>()
                {
                    PbrId = baseRequest.PbrId,
                    Status = Dto.ResponseStatus.Exception,
                    Message = innerException.Message,
                    Data = null
                };
            }
        }

        /// <summary>
        /// HTTP 200 with Status "OK" gives Ok, with Data parsed from Object (null when Object is
        /// null). HTTP 200 with any other Status gives Error. Any other HTTP code gives
        /// ConnectionError.
        /// </summary>
        private Dto.OptiSyncResponse<T> HandleResponse<T>(HttpResponseMessage httpResponse, int pbrId) where T : class, IOptiSyncEnity
        {
            if (httpResponse.StatusCode.Equals(HttpStatusCode.OK))
            {
                Messages.BaseResponse baseResponse = Helpers.JsonHandler.ToObject<Messages.BaseResponse>(httpResponse.Content.ReadAsStringAsync().Result);
                if (baseResponse.Status.Equals("OK"))
                {
                    T data = (baseResponse.Object != null) ? Helpers.JsonHandler.ToObject<T>(baseResponse.Object) : null;
                    return new Dto.OptiSyncResponse<T>()
                    {
                        PbrId = pbrId,
                        Status = Dto.ResponseStatus.Ok,
                        Data = data,
                        TaskId = baseResponse.TaskId
                    };
                }
                else
                {
                    // Object is appended to Message with no separator, and TaskId is kept.
                    return new Dto.OptiSyncResponse<T>()
                    {
                        PbrId = pbrId,
                        Status = Dto.ResponseStatus.Error,
                        Message = baseResponse.Message + baseResponse.Object,
                        Data = null,
                        TaskId = baseResponse.TaskId
                    };
                }
            }
            else
            {
                // For example, an HTTP 401 reply gives Message "Unauthorized" and leaves TaskId at
                // 0.
                return new Dto.OptiSyncResponse<T>()
                {
                    PbrId = pbrId,
                    Status = Dto.ResponseStatus.ConnectionError,
                    Message = httpResponse.StatusCode.ToString(),
                    Data = null,
                };
            }
        }

        /// <summary>
        /// Clears ZrodlowyId when DocelowyId is set, so an update names only the target id; returns
        /// whether the entity was changed.
        /// </summary>
        private bool ModifyRequest(IOptiSyncEnity request)
        {
            if(request.DocelowyId != null)
            {
                request.ZrodlowyId = null;
                return true;
            }
            return false;
        }
    }


    public static class RestCommunication
    {
        /// <summary>
        /// Builds a new handler and client on each call and posts the body as UTF-8
        /// application/json with the login as network credentials. It blocks until the response
        /// arrives, and the caller disposes the returned response.
        /// </summary>
        public static HttpResponseMessage SendRequest(string address, string user, string password, string request)
        {
            HttpClientHandler handler = new HttpClientHandler() { Credentials = new NetworkCredential(user, password) };
            using var client = new HttpClient(handler);
            var httpContent = CreateRequest(request);
            return client.PostAsync(address, httpContent).Result;
            
        }

        private static StringContent CreateRequest(string request)
        {
            return new StringContent(request, Encoding.UTF8, "application/json");
        }
    }
}
