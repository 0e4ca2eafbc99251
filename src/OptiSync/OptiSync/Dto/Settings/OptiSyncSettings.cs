/*
 * Holds the request header values and the per-method settings list, built from JSON through
 * FromJson.
 */
using OptiSync.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace OptiSync.Dto.Settings
{
    public class OptiSyncSettings
    {
        public string Modul { get; set; }
        public string System { get; set; }
        public string Source { get; set; }
        public List<OptiSyncMethodSettings> MethodSettings { get; set; }

        public static OptiSyncSettings FromJson(string json)
        {
            return JsonHandler.ToObject<OptiSyncSettings>(json);
        }

        /// <summary>
        /// Returns the first entry whose MethodId matches, or null when none does; any later
        /// duplicate for the same method is ignored.
        /// </summary>
        public OptiSyncMethodSettings GetMethodSettings(Method method)
        {
            return MethodSettings.FirstOrDefault(x => x.MethodId.Equals(method));
        }
    }
}
