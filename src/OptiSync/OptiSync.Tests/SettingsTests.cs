/*
 * Checks that OptiSyncSettings parses its JSON into per-method settings and that Method values map
 * to their wire names and back. The Json constant is also the settings CommunicationTests sends
 * with.
 */
using System;
using OptiSync.Communication;
using OptiSync.Dto.Settings;
using OptiSync.Enums;
using Xunit;

namespace OptiSync.Tests
{
    public class SettingsTests
    {
        /// <summary>
        /// MethodId is the Method enum member's name. Each entry has its own ResponseType and
        /// Priority, so reading the wrong entry fails a test. EditContrahent is the only entry with
        /// LoggMessages false, which CommunicationTests relies on.
        /// </summary>
        public const string Json = @"{
            ""Modul"": ""Handel"", ""System"": ""PriraTo"", ""Source"": ""Sklep"",
            ""MethodSettings"": [
                { ""MethodId"": ""AddContrahent"", ""ResponseType"": 1, ""Priority"": 5, ""LoggMessages"": true },
                { ""MethodId"": ""EditContrahent"", ""ResponseType"": 2, ""Priority"": 4, ""LoggMessages"": false },
                { ""MethodId"": ""AddDocument"", ""ResponseType"": 3, ""Priority"": 3, ""LoggMessages"": true },
                { ""MethodId"": ""AddRaport"", ""ResponseType"": 4, ""Priority"": 2, ""LoggMessages"": true }
            ]
        }";

        [Fact]
        public void FromJsonGivesEachMethodsSettings()
        {
            var settings = OptiSyncSettings.FromJson(Json);

            Assert.Equal("Handel", settings.Modul);
            Assert.Equal("PriraTo", settings.System);
            Assert.Equal("Sklep", settings.Source);
            var edit = settings.GetMethodSettings(Method.EditContrahent);
            Assert.Equal((2, 4, false), (edit.ResponseType, edit.Priority, edit.LoggMessages));
            var raport = settings.GetMethodSettings(Method.AddRaport);
            Assert.Equal((4, 2, true), (raport.ResponseType, raport.Priority, raport.LoggMessages));
        }

        [Fact]
        public void SetDataWithoutSettingsThrows()
        {
            // The constructor accepts null settings; the failure comes only at SetData, and as
            // exactly Exception.
            var communication = new OptiSyncCommunication(new OptiSyncCredentials(), null);

            Assert.Throws<Exception>(() => communication.SetData(Method.AddContrahent, MPInterface.Contrahent, "guid-1"));
        }

        [Fact]
        public void MethodNamesMapBothWaysAndUnknownOnesThrow()
        {
            // Every Method value must survive the round trip to its wire name and back.
            foreach (Method method in Enum.GetValues<Method>())
                Assert.Equal(method, MethodName.GetMethod(MethodName.GetMethodName(method)));

            // A name outside the mapping and the cast value 9 both throw exactly Exception rather
            // than returning a default.
            Assert.Throws<Exception>(() => MethodName.GetMethod("UsunKontrahenta"));
            Assert.Throws<Exception>(() => MethodName.GetMethodName((Method)9));
        }
    }
}
