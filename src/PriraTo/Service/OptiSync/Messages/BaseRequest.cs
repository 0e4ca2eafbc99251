/*
 * Envelope posted to the endpoint. DaneWejsciowe carries the entity already serialized to JSON, so
 * the entity travels as a string inside the outer JSON.
 */
using System;

namespace OptiSync.Messages
{
    public class BaseRequest
    {
        public int PbrId { get; set; }
        public String Modul { get; set; }
        public String System { get; set; }
        public String Metoda { get; set; }
        public String DaneWejsciowe { get; set; }
        public int TypOdpowiedzi { get; set; }
        public int Priorytet { get; set; }
        public String ZrodloZadania { get; set; }
    }
}
