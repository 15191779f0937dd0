/*
 * A language code and its translation name, filled only from inside the assembly; ToString gives
 * the full type name.
 */
using System;

namespace DRARORO.iLO.Response.RIBCL
{
    [Serializable]
    public class LanguageDetail
    {
        public string Language { get; internal set; }

        public string TranslationName { get; internal set; }

        public override string ToString()
        {
            return GetType().FullName;
        }
    }
}
