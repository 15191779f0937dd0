/*
 * Extension methods for reading a custom attribute from an enum member and for copying a
 * CmdletRecord, or a List<CmdletRecord>, so that records split from one source, such as the
 * per-address records built by DefaultIPExtender, each get their own collections.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
using System.IO;

namespace DRARORO.Framework.Core
{
    /// <summary>
    /// 拡張クラス群
    /// </summary>
    public static class ExtensionMethod
    {
        ///<summary>Enum拡張用メソッド(拡張属性取得)</summary>
        ///<param name="value">Enum値</param>
        ///<returns>TAttribute</returns>
        public static TAttribute GetAttribute<TAttribute>(this Enum value) where TAttribute : Attribute
        {
            // Enum.GetName returns null for a value with no named member, such as a combination of
            // flags, and GetField(null) then throws ArgumentNullException. SingleOrDefault returns
            // null when the member lacks the attribute and throws when it has more than one.
            var enumType = value.GetType();
            var name = Enum.GetName(enumType, value);
            return enumType.GetField(name).GetCustomAttributes(false).OfType<TAttribute>().SingleOrDefault();
        }

        /// <summary>
        /// クラスの深いコピーを作成する
        /// ※CmdletRecord とその List を手で複製する (BinaryFormatter は .NET から削除された)
        /// </summary>
        /// <typeparam name="T">コピー対象の型</typeparam>
        /// <param name="a">コピー元</param>
        /// <returns>コピーしたインスタンス</returns>
        public static T DeepCopy<T>(this T a)
        {
            // Only CmdletRecord and List<CmdletRecord> are handled: any other T fails the list
            // cast below with InvalidCastException, and a list is copied record by record.
            var record = a as CmdletRecord;
            if (record != null)
            {
                return (T)(object)CopyRecord(record);
            }
            return (T)(object)((System.Collections.Generic.List<CmdletRecord>)(object)a).Select(CopyRecord).ToList();
        }

        /// <summary>
        /// Copies a record: its dictionaries and lists are new, their values and the cmdlet metadata are shared.
        /// </summary>
        private static CmdletRecord CopyRecord(CmdletRecord source)
        {
            // Parameters gets its own dictionary so that DefaultIPExtender can assign a different
            // address to each copy without touching the source or sibling copies.
            return new CmdletRecord
            {
                Parameters = new System.Collections.Generic.Dictionary<string, object>(source.Parameters),
                Response = source.Response,
                StatusMessage = source.StatusMessage,
                ActiveParameterSetName = source.ActiveParameterSetName,
                CmdletMetadataInformation = source.CmdletMetadataInformation,
                Error = new System.Collections.Generic.List<System.Management.Automation.ErrorRecord>(source.Error),
                Debug = new System.Collections.Generic.List<string>(source.Debug),
                Verbose = new System.Collections.Generic.List<string>(source.Verbose),
                Warning = new System.Collections.Generic.List<string>(source.Warning),
                ContinueCommunicationModelProcessing = source.ContinueCommunicationModelProcessing,
                ContinueProcessingOutput = source.ContinueProcessingOutput,
                CustomData = new System.Collections.Generic.Dictionary<string, object>(source.CustomData),
                ActiveTargetIdentifier = new System.Collections.Generic.List<string>(source.ActiveTargetIdentifier)
            };
        }
    }
}
