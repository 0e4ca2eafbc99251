/*
 * Endpoint address and login that RestCommunication uses for each POST; the login is sent as
 * network credentials.
 */
namespace OptiSync.Dto.Settings
{
    public class OptiSyncCredentials
    {
        public string Adress { get; set; }
        public string User { get; set; }
        public string Password { get; set; }
    }
}
