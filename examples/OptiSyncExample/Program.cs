// A short caller of the OptiSync library, doing what a program such as the PriraTo service does:
// it sends one message and prints the response.
using System;
using System.IO;
using OptiSync;
using OptiSync.Communication;
using OptiSync.Dto;
using OptiSync.Dto.AddContrahent;
using OptiSync.Dto.AddDocument;
using OptiSync.Dto.AddRaport;
using OptiSync.Dto.Settings;
using OptiSync.Helpers;

namespace OptiSyncExample
{
    public static class Program
    {
        /// <summary>
        /// Returns 0 when the service reports success, 1 when it answers otherwise, and 2 for a
        /// wrong argument count or an unknown message kind.
        /// </summary>
        public static int Main(string[] args)
        {
            // The arguments, in order, are address, user, password, settings JSON path, message
            // kind and message JSON path. Both files are read before the kind is checked, so a
            // missing file throws even when the kind is wrong.
            if (args.Length == 6)
            {
                var credentials = new OptiSyncCredentials() { Adress = args[0], User = args[1], Password = args[2] };
                var settings = OptiSyncSettings.FromJson(File.ReadAllText(args[3]));
                var communication = new OptiSyncCommunication(credentials, settings);
                string json = File.ReadAllText(args[5]);
                switch (args[4])
                {
                    case "contrahent":
                        return Send(communication, JsonHandler.ToObject<AddContrahentMessage>(json));
                    case "document":
                        return Send(communication, JsonHandler.ToObject<AddDocumentMessage>(json));
                    case "raport":
                        return Send(communication, JsonHandler.ToObject<AddRaportMessage>(json));
                }
            }
            Console.Error.WriteLine("usage: OptiSyncExample <address> <user> <password> <settings.json> <contrahent|document|raport> <message.json>");
            return 2;
        }

        private static int Send<T>(OptiSyncCommunication communication, T message) where T : class, IOptiSyncEnity
        {
            // SetData must come before AddEntity. It takes the message's own method and interface,
            // plus a new GUID for every run.
            communication.SetData(message.GetMethodType(), message.GetMPInterface(), Guid.NewGuid().ToString());
            OptiSyncResponse<T> response = communication.AddEntity(message);
            Console.WriteLine("Status: " + response.Status);
            Console.WriteLine("Message: " + response.Message);
            Console.WriteLine("TaskId: " + response.TaskId);
            Console.WriteLine("PbrId: " + response.PbrId);
            Console.WriteLine("Data: " + JsonHandler.ToJson(response.Data));
            // The exit code depends only on IsOk; the printed fields above do not affect it.
            return response.IsOk() ? 0 : 1;
        }
    }
}
