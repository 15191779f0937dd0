/*
 * Creates an object from a type name by reflection, and prefixes a message with the cmdlet name.
 */
using System;

namespace DRARORO.Framework.Core
{
    /// <summary>
    /// 汎用メソッド集
    /// </summary>
    public static class UtilHelper
    {
        /// <summary>
        /// クラス名(名前空間付き)よりインスタンスを生成する
        /// </summary>
        /// <param name="typeName">クラス名(名前空間付き)</param>
        /// <returns>指定したインスタンス</returns>
        public static object GetInstance(string typeName)
        {
            // Type.GetType needs an assembly-qualified name for types outside the calling assembly
            // and the core library; a name it cannot resolve yields null here rather than an
            // exception.
            Type t = Type.GetType(typeName);
            if (t != null)
            {
                // Activator.CreateInstance needs a public parameterless constructor and throws
                // otherwise.
                return Activator.CreateInstance(t);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 出力メッセージ
        /// </summary>
        /// <param name="message">メッセージ</param>
        /// <param name="cmdletMetadata">コマンドレット情報</param>
        /// <returns>コマンドレット名付きのメッセージ</returns>
        public static string FormatMessage(string message, CmdletMetadata cmdletMetadata)
        {
            string output = string.Empty;
            // A null or whitespace message becomes an empty string; otherwise the result looks
            // like "[Get-Foo] done".
            if (!string.IsNullOrWhiteSpace(message))
            {
                output = string.Format("[{0}] {1}", cmdletMetadata.CmdletName, message);
            }
            return output;
        }
    }
}
