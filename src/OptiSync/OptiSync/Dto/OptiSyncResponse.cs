/*
 * Result of OptiSyncCommunication.AddEntity. Status separates success from a remote error, an HTTP
 * failure or an exception, Data holds the entity parsed from the reply, and IsOk checks for Ok.
 */
using System;

namespace OptiSync.Dto
{
    public enum ResponseStatus
    {
        Ok,
        Error,
        ConnectionError,
        Exception
    }

    public class OptiSyncResponse<T>  where T : class, IOptiSyncEnity
    {
        public ResponseStatus Status { get; set; }
        public string Message { get; set; }
        public T Data { get; set; }
        public int TaskId { get; set; }
        public int PbrId { get; set; }

        public bool IsOk()
        {
            return Status.Equals(ResponseStatus.Ok);
        }
    }
}
