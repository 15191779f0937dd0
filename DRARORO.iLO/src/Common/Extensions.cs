using System;
using System.Globalization;
using System.IO;

namespace DRARORO.iLO.Common
{
    /// <summary>
    /// Culture-invariant conversions of the texts a controller sends, and a file check.
    /// The nullable forms give null for a missing or unreadable text.
    /// </summary>
    internal static class Extensions
    {
        internal static int ToInt32(this string value)
        {
            return int.Parse(value, NumberStyles.Integer, CultureInfo.InvariantCulture);
        }

        internal static uint ToUInt32(this string value)
        {
            return uint.Parse(value, NumberStyles.Integer, CultureInfo.InvariantCulture);
        }

        internal static double ToDouble(this string value)
        {
            return double.Parse(value, NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        internal static int? ToNullableInt32(this string value)
        {
            int result;
            return int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : (int?)null;
        }

        internal static uint? ToNullableUInt32(this string value)
        {
            uint result;
            return uint.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : (uint?)null;
        }

        internal static double? ToNullableDouble(this string value)
        {
            double result;
            return double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out result) ? result : (double?)null;
        }

        internal static decimal? ToNullableDecimal(this string value)
        {
            decimal result;
            return decimal.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out result) ? result : (decimal?)null;
        }

        /// <summary>
        /// Whether a file can be written at the path (the folder must exist; an existing file is kept).
        /// </summary>
        internal static bool IsWriteable(string path)
        {
            try
            {
                using (new FileStream(path, FileMode.OpenOrCreate, FileAccess.Write))
                {
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Reads a value through a chain of members, giving the default when a link of the chain is missing.
    /// </summary>
    internal static class Complex
    {
        internal static TResult ComplexGet<TResult, TSource>(this TSource source, Func<TSource, TResult> getter)
        {
            try
            {
                return source == null ? default(TResult) : getter(source);
            }
            catch (Exception ex) when (ex is NullReferenceException || ex is IndexOutOfRangeException || ex is ArgumentOutOfRangeException)
            {
                return default(TResult);
            }
        }
    }

    /// <summary>
    /// A file sent in a multipart upload.
    /// </summary>
    internal class FileParameter
    {
        public FileParameter(byte[] file, string fileName, string contentType)
        {
            File = file;
            FileName = fileName;
            ContentType = contentType;
        }

        public byte[] File { get; set; }
        public string FileName { get; set; }
        public string ContentType { get; set; }
    }
}
