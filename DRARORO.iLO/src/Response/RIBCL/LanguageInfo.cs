/*
 * Holds a RIBCL response's default language and the array of LanguageDetail entries it lists, on
 * top of ReturnStatus.
 */
using System;

namespace DRARORO.iLO.Response.RIBCL
{
    [Serializable]
    public class LanguageInfo : ReturnStatus
    {
        public string DefaultLanguage { get; internal set; }

        public LanguageDetail[] Languages { get; internal set; }

        public override string ToString()
        {
            return this.GetType().FullName;
        }
    }
}
