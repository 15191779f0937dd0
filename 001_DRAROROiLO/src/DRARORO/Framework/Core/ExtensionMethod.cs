using System;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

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
            var enumType = value.GetType();
            var name = Enum.GetName(enumType, value);
            // Returns null when the enum member has no attribute of this type. Enum.GetName gives
            // null for a value with no named member, and GetField then throws.
            return enumType.GetField(name).GetCustomAttributes(false).OfType<TAttribute>().SingleOrDefault();
        }

        /// <summary>
        /// クラスの深いコピーを作成する
        /// ※binaryシリアライズを用いての作成
        /// </summary>
        /// <typeparam name="T">コピー対象の型</typeparam>
        /// <param name="a">コピー元</param>
        /// <returns>コピーしたインスタンス</returns>
        public static T DeepCopy<T>(this T a)
        {
            using (var ms = new MemoryStream())
            {
                var formatter = new BinaryFormatter();
                formatter.Serialize(ms, a);
                // The stream is rewound because Deserialize reads from the current position, which
                // is at the end right after Serialize.
                ms.Position = 0;
                return (T)formatter.Deserialize(ms);
            }
        }
    }
}
