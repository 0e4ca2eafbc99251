/*
 * Reply envelope parsed from an HTTP 200 body. HandleResponse reads only Status, Message, Object
 * and TaskId. When Status is "OK", Object is parsed as the entity's JSON; otherwise Object is
 * appended to Message.
 */
using System;

namespace OptiSync.Messages
{
    public class BaseResponse
    {
        public string Status { get; set; }
        public string Komunikat { get; set; }
        public string Message { get; set; }
        public string Blad { get; set; }
        public string DaneWejsciowe { get; set; }
        public string DaneWyjsciowe { get; set; }
        public string Object { get; set; }
        public int TaskId { get; set; }
        public string System { get; set; }
        public string Metoda { get; set; }
        public int Priorytet { get; set; }
        public DateTime DataZadania { get; set; }
        public DateTime DataSynchronizacji { get; set; }
    }
}
