/*
 * Models the language settings result: a default language plus an array of LanguageDetail entries,
 * each with a language, translation name and version. Every property carries [JsonProperty], which
 * lets Newtonsoft.Json write through the internal setters when deserializing.
 */
using DRARORO.iLO.Response;
using Newtonsoft.Json;
using System;

namespace DRARORO.iLO.Response.Redfish
{
    [Serializable]
    public class LanguageInfo : ReturnStatus
    {
        [JsonProperty]
        public string DefaultLanguage { get; internal set; }

        [JsonProperty]
        public LanguageDetail[] Languages { get; internal set; }

        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }

    [Serializable]
    [JsonObject(Title = "Languages")]
    public class LanguageDetail
    {
        /// <summary>
        /// The explicit name matches the property name, so the JSON key stays Language even if the
        /// property is renamed.
        /// </summary>
        [JsonProperty(PropertyName = "Language")]
        public string Language { get; internal set; }

        [JsonProperty]
        public string TranslationName { get; internal set; }

        [JsonProperty]
        public string Version { get; internal set; }

        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }
}
