/*
 * Expands one address parameter of a CmdletRecord into one record per concrete address.
 * GetDefaultIPExtension uses regular expressions to classify the parameter text as partial or
 * ranged IPv4, as IPv6 (optionally in brackets with a port), or as a host name. It throws
 * ArgumentException for bare integers, port 0 and text that matches none of these. CompleteIPv4
 * pads IPv4 text to four octets and CompleteIPv6 pads IPv6 text to eight groups.
 * GetIPArrayFromString and GetIPv6FromString then use GetIPArrayFromSection to turn every "a-b"
 * range and "a,b" list into the cartesian product of section values. Each address goes into a deep
 * copy of the record appended to the caller's list, while a host name passes through as the
 * original record.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace DRARORO.Framework.Core
{
    /// <summary>
    /// IPコンプリート
    /// </summary>
    class DefaultIPExtender
    {
        /// <summary>
        /// IPアドレスの文字列値を正規表現により検証する。
        /// 正規表現にパスできれば、その値を自動分割しCmdletRecordにセットしたうえでtempCmdletRecordListへ格納する。
        /// ホスト名の場合は、そのままtempCmdletRecordListへ格納する。
        /// いずれにも該当しない場合は、例外を送出します。
        /// </summary>
        /// <param name="parameterName">パラメータ名</param>
        /// <param name="cmdletRecord">コマンドレットレコード</param>
        /// <param name="tempCmdletRecordList">コマンドレットレコードリスト</param>
        /// <exception cref="System.ArgumentException">
        /// 指定されたIP値が不正な場合、又は指定した範囲が不正な場合。
        /// 整数値はIP値として指定できません。
        /// </exception>
        public static void GetDefaultIPExtension(string parameterName, CmdletRecord cmdletRecord
            , ref List<CmdletRecord> tempCmdletRecordList)
        {
            // Every pattern below is tested against this ToString text, so a non-string parameter
            // value is judged by its text form.
            string strValue = cmdletRecord.Parameters[parameterName].ToString();

            // Receives the expanded addresses from whichever branch runs; the empty list created
            // here is replaced by the expansion result, not appended to.
            List<string> ipList = new List<string>();

            // IPv6 正規表現
            string section = "[0-9A-Fa-f]{1,4}";
            // One IPv6 group item: a hex value of one to four digits, optionally followed by "-"
            // and a second hex value, e.g. "10-1f".
            string scetionRange = section + "(-" + section + ")?";
            // A whole IPv6 group is a comma list of such items, e.g. "1,5-7,a";
            // GetIPArrayFromSection later splits it on ',' and then on '-'.
            string ipv6Section = scetionRange + "(," + scetionRange + ")*";

            // IPv4 正規表現
            string ipv4Var = @"(2[0-4][0-9]|25[0-5]|[01]?[0-9]?[0-9])";
            // One octet item: a decimal value from 0 to 255, optionally followed by "-" and a
            // second such value, e.g. "1-10".
            string ipv4SectionRange = ipv4Var + "(-" + ipv4Var + ")?";
            // A whole octet section is a comma list of octet items, e.g. "1,3,10-12".
            string ipv4Section = ipv4SectionRange + "(," + ipv4SectionRange + ")*";
            // Four octet sections joined by dots; it is used only inside the two IPv6 patterns,
            // both as a standalone alternative and as an embedded IPv4 tail.
            string ipv4 = ipv4Section + @"(\." + ipv4Section + "){3}";

            // One dotted piece of a possibly partial IPv4 value: a section, "." or "..", or a
            // section with a leading or trailing dot. regHalfip chains up to four of these, so
            // "192.168", ".5" and "10..5" all match, and CompleteIPv4 pads them later.
            string halfRegIP = @"(\.\.|\.|" + ipv4Section + @"|\." + ipv4Section + "|" + ipv4Section + @"\.)";
            // A ":" followed by a decimal from 0 to 65535; the pattern lets 0 through, and the
            // explicit Convert.ToInt32 checks below refuse it.
            string port = ":([0-9]{1,4}|[1-5][0-9]{4}|6[0-4][0-9]{3}|65[0-4][0-9]{2}|655[0-2][0-9]|6553[0-5])";

            // IPv6
            string ipv6_1 = "^\\s*(" + ipv4 + "|((" + ipv6Section + ":){1,7}(" + ipv6Section
                + "|:))|((" + ipv6Section + ":){1,6}(:" + ipv6Section + "|" + ipv4 + "|:))|((" + ipv6Section + ":){1,5}((("
                + ":" + ipv6Section + "){1,2})|:" + ipv4 + "|:))|((" + ipv6Section + ":){1,4}((" + "(:" + ipv6Section
                + "){1,3})|((:" + ipv6Section + ")?:" + ipv4 + @")|:))|((" + ipv6Section + ":){1,3}((" + "(:" + ipv6Section
                + "){1,4})|((:" + ipv6Section + "){0,2}:" + ipv4 + @")|:))|((" + ipv6Section + ":){1,2}((" + "(:" + ipv6Section
                + "){1,5})|((:" + ipv6Section + "){0,3}:" + ipv4 + @")|:))|((" + ipv6Section + ":){1}((" + "(:" + ipv6Section
                + "){1,6})|((:" + ipv6Section + "){0,4}:" + ipv4 + @")|:))|(:(((:" + ipv6Section + "){1,7})|((:" + ipv6Section
                + "){0,5}:" + ipv4 + ")|:)))(%.+)?\\s*$";

            // IPv6 [XXXX:XXXX:XXXX:XXXX:XXXX:XXXX:XXXX:XXXX] port
            string ipv6_2 = @"^\s*\[(" + ipv4 + "|" + ipv6Section + "|((" + ipv6Section + @":){1,7}(" + ipv6Section + "|:))|((" + ipv6Section
                + @":){1,6}(:" + ipv6Section + "|" + ipv4 + "|:))|((" + ipv6Section + @":){1,5}((" + "(:" + ipv6Section + "){1,2})|:" + ipv4
                + "|:))|((" + ipv6Section + @":){1,4}((" + "(:" + ipv6Section + "){1,3})|((:" + ipv6Section + ")?:" +ipv4 + ")|:))|((" + ipv6Section 
                + @":){1,3}((" + "(:" + ipv6Section + "){1,4})|((:" + ipv6Section + "){0,2}:" + ipv4 + ")|:))|((" + ipv6Section + @":){1,2}((" 
                + "(:" + ipv6Section + "){1,5})|((:" + ipv6Section + "){0,3}:" + ipv4 + @")|:))|((" + ipv6Section + @":){1}((" + "(:" + ipv6Section 
                + "){1,6})|((:" + ipv6Section + "){0,4}:" + ipv4 + ")|:))|(:(((:" + ipv6Section + "){1,7})|((:" + ipv6Section
                + "){0,5}:" + ipv4 + @")|:)))(%.+)?\](" + port + @")?\s*$";

            // 前半 IP格式
            string regHalfip = "^\\s*" + halfRegIP + "(\\." + halfRegIP + "){0,3}(" + port + ")?\\s*$";

            // ホスト, ドメイン名 (RFC 1123など)
            string regHost = @"^(([a-zA-Z0-9_]|[a-zA-Z0-9_][a-zA-Z0-9\-_]*[a-zA-Z0-9_])\.)*([A-Za-z0-9_]|[A-Za-z0-9_][A-Za-z0-9\-_]*[A-Za-z0-9_])(" + port + ")?$";

            // A bare integer such as "10" would also satisfy regHalfip and regHost, so it is
            // refused first. int.TryParse also accepts surrounding whitespace and a leading sign,
            // so " 10 " and "-5" are refused here too.
            if (int.TryParse(strValue, out int strValueInt))
            {
                // The resource message gets the raw value as {0} and the parameter name as {1};
                // every ArgumentException in this method is formatted with the same pair, before
                // strValue is reassigned.
                throw new ArgumentException(string.Format(
                    FrameworkResourceStringHandler.GetString("MSG_INVALID_IP_VALUE")
                    , strValue, parameterName));

            }
            else if (Regex.IsMatch(strValue, regHalfip)
                || Regex.IsMatch(strValue, ipv6_2)
                || Regex.IsMatch(strValue, ipv6_1))
            {
                // regHalfip is tested before the IPv6 patterns because a dotted IPv4 value also
                // matches their ipv4 alternative. This order sends every IPv4-looking text,
                // complete or partial, down the IPv4 path.
                if (Regex.IsMatch(strValue, regHalfip))
                {
                    // Partial forms can contain empty pieces, so dots are counted rather than
                    // sections. CompleteIPv4 only handles one to five dot-separated parts, that
                    // is, up to four dots, so anything longer is refused as a bad range.
                    if (strValue.Where(x => x == '.').Count() > 4)
                    {
                        throw new ArgumentException(string.Format(
                            FrameworkResourceStringHandler.GetString("MSG_INVALID_IP_RANGE")
                            , strValue, parameterName));
                    }
                    else if (strValue.Contains(":"))
                    {
                        // port含む場合
                        var ipport = strValue.Split(':');
                        // ipport[1] is the text after the ':', which the port pattern guarantees
                        // is digits; only the value 0 is refused.
                        if (Convert.ToInt32(ipport[1]) == 0)
                        {
                            throw new ArgumentException(string.Format(
                                FrameworkResourceStringHandler.GetString("MSG_INVALID_IP_VALUE")
                                , strValue, parameterName));
                        }

                        // Only the trimmed address part is padded, e.g. "192.168:80" gives
                        // "192.168.0-255.0-255", with "80" kept aside in ipport[1].
                        strValue = CompleteIPv4(ipport[0].Trim());
                        // The parameter is removed from the source record before copying, and each
                        // copy below gets it set afresh; the source record the caller passed in is
                        // left without it.
                        cmdletRecord.Parameters.Remove(parameterName);

                        ipList = GetIPArrayFromString(strValue, "IPv4");

                        for (var i = 0; i < ipList.Count; i++)
                        {
                            // Each address gets its own copy, and DeepCopy gives each copy a new
                            // Parameters dictionary, so the assignment below does not leak into
                            // sibling records.
                            var tempcmdletRecord = cmdletRecord.DeepCopy();
                            tempcmdletRecord.Parameters[parameterName] = ipList[i] + ":" + ipport[1].Trim();

                            tempCmdletRecordList.Add(tempcmdletRecord);
                        }
                    }
                    else
                    {
                        // Without a port the whole text is padded, e.g. "10..5" becomes
                        // "10.0-255.0-255.5", which expands to 65,536 addresses that all start
                        // with 10 and end with 5.
                        strValue = CompleteIPv4(strValue);
                        cmdletRecord.Parameters.Remove(parameterName);

                        // Same expansion as the port case, but each copy stores the bare address.
                        ipList = GetIPArrayFromString(strValue, "IPv4");

                        for (var i = 0; i < ipList.Count; i++)
                        {
                            var tempcmdletRecord = cmdletRecord.DeepCopy();
                            tempcmdletRecord.Parameters[parameterName] = ipList[i];
                            tempCmdletRecordList.Add(tempcmdletRecord);
                        }
                    }
                }
                else if (Regex.IsMatch(strValue, ipv6_2) || Regex.IsMatch(strValue, ipv6_1))
                {
                    if (strValue.Contains(']'))
                    {
                        if (Regex.IsMatch(strValue.Split(']')[0].Replace("[", "").Trim(), regHalfip))
                        {
                            throw new ArgumentException(string.Format(
                                FrameworkResourceStringHandler.GetString("MSG_INVALID_IP_RANGE"), strValue, parameterName));
                        }
                    }
                    if (strValue.Contains(']'))
                    {
                        // Splitting at ']' separates the address from its suffix, e.g.
                        // "[fe80::1]:443" gives "[fe80::1" and ":443".
                        var ipport = strValue.Split(']');
                        // Text after the closing bracket is the ":port" part; only a port of 0 is
                        // refused, and a missing port leaves an empty second element.
                        if (ipport.Count() > 1 && ipport[1].Trim() != "" && Convert.ToInt32(ipport[1].Replace(":", "")) == 0)
                        {
                            throw new ArgumentException(string.Format(
                                FrameworkResourceStringHandler.GetString("MSG_INVALID_IP_VALUE"), strValue, parameterName));
                        }

                        // The '[' is stripped and the address padded to eight groups, so "fe80::1"
                        // becomes "fe80:0:0:0:0:0:0:1" before expansion.
                        strValue = CompleteIPv6(ipport[0].Replace("[", "").Trim());
                        // As in the IPv4 path, the source record loses the parameter and each copy
                        // below receives its own value.
                        cmdletRecord.Parameters.Remove(parameterName);

                        // Ranges in any group expand here; hex values come back in lower case
                        // without leading zeros, so "FE80" becomes "fe80".
                        ipList = GetIPv6FromString(strValue);

                        for (var i = 0; i < ipList.Count; i++)
                        {
                            var tempcmdletRecord = cmdletRecord.DeepCopy();
                            // Brackets are put back around each address, and the trimmed suffix
                            // after ']' (":443" or empty) is appended, e.g.
                            // "[fe80:0:0:0:0:0:0:1]:443".
                            tempcmdletRecord.Parameters[parameterName] = "[" + ipList[i] + "]"
                                + (ipport.Count() > 1 ? ipport[1].Trim() : string.Empty);

                            tempCmdletRecordList.Add(tempcmdletRecord);
                        }
                    }
                    else
                    {
                        //IPv6の場合は、IP展開関数を噛ませる
                        strValue = CompleteIPv6(strValue);

                        // Unbracketed text is padded and expanded the same way, but each address
                        // is stored without brackets.
                        ipList = GetIPv6FromString(strValue);

                        cmdletRecord.Parameters.Remove(parameterName);
                        for (var i = 0; i < ipList.Count; i++)
                        {
                            var tempcmdletRecord = cmdletRecord.DeepCopy();
                            tempcmdletRecord.Parameters[parameterName] = ipList[i];

                            tempCmdletRecordList.Add(tempcmdletRecord);
                        }
                    }
                }
            }
            else if (Regex.IsMatch(strValue, regHost))
            {
                // A host name may carry a ":port"; as with IPv4, only the port value 0 is refused.
                if (strValue.Contains(":"))
                {
                    // port含む場合
                    var ipport = strValue.Split(':');
                    if (Convert.ToInt32(ipport[1]) == 0)
                    {
                        throw new ArgumentException(string.Format(
                            FrameworkResourceStringHandler.GetString("MSG_INVALID_IP_VALUE")
                            , strValue, parameterName));
                    }
                }

                // Host names are not expanded: the original record, parameter intact, is appended
                // rather than a copy.
                tempCmdletRecordList.Add(cmdletRecord);
                return;
            }
            else
            {
                // Text that matches no pattern is refused, e.g. a value with a space inside or a
                // host port above 65535 such as "host:70000".
                throw new ArgumentException(string.Format(
                    FrameworkResourceStringHandler.GetString("MSG_INVALID_IP_VALUE")
                    , strValue, parameterName));
            }
        }

        /// <summary>
        /// 文字列のIP身から、IPアドレス順に従って、一意な値を求める。
        /// </summary>
        /// <param name="inputHost">区切り文字つきのIP身 (ex. XXXX:XXXX:XXXX:XXXX)</param>
        /// <param name="ipType">入力したIPの種類 ("IPv4" か "IPv6")</param>
        /// <param name="prefix">結果に挿入するプレフィックス</param>
        /// <param name="postfix">結果に挿入するポストフィックス</param>
        /// <returns>IP一覧</returns>
        internal static List<string> GetIPArrayFromString(string inputHost, string ipType = "IPv4", string prefix = "", string postfix = "")
        {
            List<string> results = new List<string>();
            ArrayList ArrlstAdrNum = new ArrayList();
            // Any ipType other than "IPv6" splits on '.'.
            char ipNoSplit = '.';

            if (ipType == "IPv6")
            {
                ipNoSplit = ':';
            }

            char[] delimiter = { ipNoSplit };
            var adrNum = inputHost.Split(delimiter);

            // The loop stops at the first empty section. A trailing separator, as in
            // "1:2:3:4:5:6:" passed by GetIPv6FromString, adds nothing, and a leading separator
            // stops the loop at once, giving an empty result.
            for (int i = 0; (i < adrNum.Length) && (adrNum[i] != null) && (adrNum[i] != ""); i++)
            {
                // Each entry of ArrlstAdrNum is the List<string> of values for one section, kept
                // in section order.
                List<string> tempLst = GetIPArrayFromSection(adrNum[i], ipType);
                ArrlstAdrNum.Add(tempLst);
            }

            // Only one to nine sections are handled; zero sections, or more than nine, fall
            // through the switch and return an empty list. The number of results is the product of
            // the section sizes, so a single "0-FFFF" group multiplies it by 65,536.
            switch (ArrlstAdrNum.Count)
            {
                // With one section, each value gets prefix and postfix and no separator.
                case 1:
                    for (var i = 0; i < ((List<string>)ArrlstAdrNum[0]).Count; i++)
                    {
                        results.Add(prefix + ((List<string>)ArrlstAdrNum[0])[i] + postfix);
                    }
                    break;
                // Each further case adds one nested loop; the innermost loop runs over the last
                // section, so the rightmost section varies fastest.
                case 2:
                    for (var i = 0; i < ((List<string>)ArrlstAdrNum[0]).Count; i++)
                    {
                        for (var j = 0; j < ((List<string>)ArrlstAdrNum[1]).Count; j++)
                        {
                            results.Add(prefix + ((List<string>)ArrlstAdrNum[0])[i] + ipNoSplit + ((List<string>)ArrlstAdrNum[1])[j] + postfix);
                        }
                    }
                    break;
                case 3:
                    for (var i = 0; i < ((List<string>)ArrlstAdrNum[0]).Count; i++)
                    {
                        for (var j = 0; j < ((List<string>)ArrlstAdrNum[1]).Count; j++)
                        {
                            for (var k = 0; k < ((List<string>)ArrlstAdrNum[2]).Count; k++)
                            {
                                results.Add(prefix + ((List<string>)ArrlstAdrNum[0])[i] + ipNoSplit + ((List<string>)ArrlstAdrNum[1])[j]
                                                + ipNoSplit + ((List<string>)ArrlstAdrNum[2])[k] + postfix);
                            }
                        }
                    }
                    break;
                // Four sections is the complete IPv4 form that CompleteIPv4 produces.
                case 4:
                    for (var i = 0; i < ((List<string>)ArrlstAdrNum[0]).Count; i++)
                    {
                        for (var j = 0; j < ((List<string>)ArrlstAdrNum[1]).Count; j++)
                        {
                            for (var k = 0; k < ((List<string>)ArrlstAdrNum[2]).Count; k++)
                            {
                                for (var l = 0; l < ((List<string>)ArrlstAdrNum[3]).Count; l++)
                                {
                                    results.Add(prefix + ((List<string>)ArrlstAdrNum[0])[i] + ipNoSplit + ((List<string>)ArrlstAdrNum[1])[j]
                                                    + ipNoSplit + ((List<string>)ArrlstAdrNum[2])[k] + ipNoSplit + ((List<string>)ArrlstAdrNum[3])[l] + postfix);
                                }
                            }
                        }
                    }
                    break;
                case 5:
                    for (var i = 0; i < ((List<string>)ArrlstAdrNum[0]).Count; i++)
                    {
                        for (var j = 0; j < ((List<string>)ArrlstAdrNum[1]).Count; j++)
                        {
                            for (var k = 0; k < ((List<string>)ArrlstAdrNum[2]).Count; k++)
                            {
                                for (var l = 0; l < ((List<string>)ArrlstAdrNum[3]).Count; l++)
                                {
                                    for (var m = 0; m < ((List<string>)ArrlstAdrNum[4]).Count; m++)
                                    {
                                        results.Add(prefix + ((List<string>)ArrlstAdrNum[0])[i] + ipNoSplit + ((List<string>)ArrlstAdrNum[1])[j]
                                                        + ipNoSplit + ((List<string>)ArrlstAdrNum[2])[k] + ipNoSplit + ((List<string>)ArrlstAdrNum[3])[l]
                                                        + ipNoSplit + ((List<string>)ArrlstAdrNum[4])[m] + postfix);
                                    }
                                }
                            }
                        }
                    }
                    break;
                // Six sections is the IPv6 group count before an embedded IPv4 tail, as
                // CompleteIPv6 produces it.
                case 6:
                    for (var i = 0; i < ((List<string>)ArrlstAdrNum[0]).Count; i++)
                    {
                        for (var j = 0; j < ((List<string>)ArrlstAdrNum[1]).Count; j++)
                        {
                            for (var k = 0; k < ((List<string>)ArrlstAdrNum[2]).Count; k++)
                            {
                                for (var l = 0; l < ((List<string>)ArrlstAdrNum[3]).Count; l++)
                                {
                                    for (var m = 0; m < ((List<string>)ArrlstAdrNum[4]).Count; m++)
                                    {
                                        for (var n = 0; n < ((List<string>)ArrlstAdrNum[5]).Count; n++)
                                        {
                                            results.Add(prefix + ((List<string>)ArrlstAdrNum[0])[i] + ipNoSplit + ((List<string>)ArrlstAdrNum[1])[j]
                                                            + ipNoSplit + ((List<string>)ArrlstAdrNum[2])[k] + ipNoSplit + ((List<string>)ArrlstAdrNum[3])[l]
                                                            + ipNoSplit + ((List<string>)ArrlstAdrNum[4])[m] + ipNoSplit + ((List<string>)ArrlstAdrNum[5])[n] + postfix);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    break;
                case 7:
                    for (var i = 0; i < ((List<string>)ArrlstAdrNum[0]).Count; i++)
                    {
                        for (var j = 0; j < ((List<string>)ArrlstAdrNum[1]).Count; j++)
                        {
                            for (var k = 0; k < ((List<string>)ArrlstAdrNum[2]).Count; k++)
                            {
                                for (var l = 0; l < ((List<string>)ArrlstAdrNum[3]).Count; l++)
                                {
                                    for (var m = 0; m < ((List<string>)ArrlstAdrNum[4]).Count; m++)
                                    {
                                        for (var n = 0; n < ((List<string>)ArrlstAdrNum[5]).Count; n++)
                                        {
                                            for (var o = 0; o < ((List<string>)ArrlstAdrNum[6]).Count; o++)
                                            {
                                                results.Add(prefix + ((List<string>)ArrlstAdrNum[0])[i] + ipNoSplit + ((List<string>)ArrlstAdrNum[1])[j]
                                                                + ipNoSplit + ((List<string>)ArrlstAdrNum[2])[k] + ipNoSplit + ((List<string>)ArrlstAdrNum[3])[l]
                                                                + ipNoSplit + ((List<string>)ArrlstAdrNum[4])[m] + ipNoSplit + ((List<string>)ArrlstAdrNum[5])[n]
                                                                + ipNoSplit + ((List<string>)ArrlstAdrNum[6])[o] + postfix);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    break;
                // Eight sections is the complete IPv6 form that CompleteIPv6 produces.
                case 8:
                    for (var i = 0; i < ((List<string>)ArrlstAdrNum[0]).Count; i++)
                    {
                        for (var j = 0; j < ((List<string>)ArrlstAdrNum[1]).Count; j++)
                        {
                            for (var k = 0; k < ((List<string>)ArrlstAdrNum[2]).Count; k++)
                            {
                                for (var l = 0; l < ((List<string>)ArrlstAdrNum[3]).Count; l++)
                                {
                                    for (var m = 0; m < ((List<string>)ArrlstAdrNum[4]).Count; m++)
                                    {
                                        for (var n = 0; n < ((List<string>)ArrlstAdrNum[5]).Count; n++)
                                        {
                                            for (var o = 0; o < ((List<string>)ArrlstAdrNum[6]).Count; o++)
                                            {
                                                for (var p = 0; p < ((List<string>)ArrlstAdrNum[7]).Count; p++)
                                                {
                                                    results.Add(prefix + ((List<string>)ArrlstAdrNum[0])[i] + ipNoSplit + ((List<string>)ArrlstAdrNum[1])[j]
                                                                    + ipNoSplit + ((List<string>)ArrlstAdrNum[2])[k] + ipNoSplit + ((List<string>)ArrlstAdrNum[3])[l]
                                                                    + ipNoSplit + ((List<string>)ArrlstAdrNum[4])[m] + ipNoSplit + ((List<string>)ArrlstAdrNum[5])[n]
                                                                    + ipNoSplit + ((List<string>)ArrlstAdrNum[6])[o] + ipNoSplit + ((List<string>)ArrlstAdrNum[7])[p] + postfix);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    break;
                case 9:
                    for (var i = 0; i < ((List<string>)ArrlstAdrNum[0]).Count; i++)
                    {
                        for (var j = 0; j < ((List<string>)ArrlstAdrNum[1]).Count; j++)
                        {
                            for (var k = 0; k < ((List<string>)ArrlstAdrNum[2]).Count; k++)
                            {
                                for (var l = 0; l < ((List<string>)ArrlstAdrNum[3]).Count; l++)
                                {
                                    for (var m = 0; m < ((List<string>)ArrlstAdrNum[4]).Count; m++)
                                    {
                                        for (var n = 0; n < ((List<string>)ArrlstAdrNum[5]).Count; n++)
                                        {
                                            for (var o = 0; o < ((List<string>)ArrlstAdrNum[6]).Count; o++)
                                            {
                                                for (var p = 0; p < ((List<string>)ArrlstAdrNum[7]).Count; p++)
                                                {
                                                    for (var q = 0; q < ((List<string>)ArrlstAdrNum[8]).Count; q++)
                                                    {
                                                        results.Add(prefix + ((List<string>)ArrlstAdrNum[0])[i] + ipNoSplit + ((List<string>)ArrlstAdrNum[1])[j]
                                                                        + ipNoSplit + ((List<string>)ArrlstAdrNum[2])[k] + ipNoSplit + ((List<string>)ArrlstAdrNum[3])[l]
                                                                        + ipNoSplit + ((List<string>)ArrlstAdrNum[4])[m] + ipNoSplit + ((List<string>)ArrlstAdrNum[5])[n]
                                                                        + ipNoSplit + ((List<string>)ArrlstAdrNum[6])[o] + ipNoSplit + ((List<string>)ArrlstAdrNum[7])[p] + ipNoSplit + ((List<string>)ArrlstAdrNum[8])[q] + postfix);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    break;
            }
            // Duplicates are kept, so overlapping lists such as "1,1-2" produce repeated
            // addresses.
            return results;
        }

        /// <summary>
        /// IPの一区を分割し、個別のIPアドレスを算出するメソッド
        /// </summary>
        /// <param name="stringIPSection">IPの一区間 (ex. XXXX or 10-20)</param>
        /// <param name="ipType">入力したIPの種類 ("IPv4" or "IPv6")</param>
        /// <returns>区間内の値一覧</returns>
        static List<string> GetIPArrayFromSection(string stringIPSection, string ipType)
        {
            List<string> results = new List<string>();
            // Comma items are expanded one after another and concatenated in input order.
            string[] sections = stringIPSection.Split(',');

            if (ipType == "IPv4")
            {
                foreach (string section in sections)
                {
                    // Only the first and last '-' parts are used, so "1-5" spans 1 to 5, and a
                    // single value "7" gives a minimum and maximum of 7. int.Parse throws
                    // FormatException on text that is not a decimal number.
                    string[] range = section.Split('-');
                    int minimum = int.Parse(range[0]);
                    int maximum = int.Parse((range[range.Length - 1]));

                    // Reversed ranges are swapped, so "20-10" yields 10 through 20 in ascending
                    // order.
                    if (maximum < minimum)
                    {
                        minimum = maximum;
                        maximum = int.Parse(range[0]);
                    }

                    for (int i = minimum; i <= maximum; i++)
                    {
                        results.Add(i.ToString());
                    }
                }
            }

            if (ipType == "IPv6")
            {
                foreach (string section in sections)
                {
                    string[] range = section.Split('-');
                    // IPv6 items are parsed as base 16, and Convert.ToInt32 accepts upper- or
                    // lower-case digits.
                    int minimum = Convert.ToInt32(range[0], 16);
                    int maximum = Convert.ToInt32(range[range.Length - 1], 16);

                    if (maximum < minimum)
                    {
                        minimum = maximum;
                        maximum = Convert.ToInt32(range[0], 16);
                    }

                    for (int i = minimum; i <= maximum; i++)
                    {
                        // Values are written back in lower-case hex without leading zeros, so
                        // "00A0" becomes "a0", and a full "0-FFFF" item yields 65,536 strings.
                        results.Add(Convert.ToString(i, 16));
                    }
                }
            }

            // An ipType other than "IPv4" or "IPv6" matches neither block and returns an empty
            // list.
            return results;
        }

        /// <summary>
        /// IPv4 文字列を完成する
        /// </summary>
        /// <param name="strIP">IPv4文字列</param>
        /// <returns>完成したIP</returns>
        static string CompleteIPv4(string strIP)
        {
            // All four slots start as "0-255", so any octet the input leaves out expands to every
            // value.
            ArrayList arlIPSection = new ArrayList();
            int i;

            for (i = 0; i < 4; i++)
            {
                arlIPSection.Add("0-255");
            }

            // Split keeps empty parts, so the position of each dot decides which slots the given
            // octets fill.
            string[] ipSplited = strIP.Split(new string[] { "." }, StringSplitOptions.None);
            int ipLength = ipSplited.Length;

            // The part count decides the alignment. GetDefaultIPExtension refuses more than four
            // dots, so at most five parts arrive from there.
            switch (ipLength)
            {
                // One part is the first octet, so "10" gives "10.0-255.0-255.0-255".
                case 1:
                    arlIPSection[0] = ipSplited[0];
                    break;
                // With two parts, "a.b" fills slots 0 and 1 and "a." fills slot 0 only, while a
                // leading dot puts the value in the last slot, so ".5" gives
                // "0-255.0-255.0-255.5".
                case 2:
                    if (ipSplited[0] != string.Empty)
                    {
                        arlIPSection[0] = ipSplited[0];
                        if (ipSplited[1] != string.Empty)
                        {
                            arlIPSection[1] = ipSplited[1];
                        }
                    }
                    else
                    {
                        if (ipSplited[1] != string.Empty)
                        {
                            arlIPSection[3] = ipSplited[1];
                        }
                    }
                    break;
                // With three parts and no leading dot, octets fill from the left, but an empty
                // middle sends the last part to slot 3 ("10..5" gives "10.0-255.0-255.5"). With a
                // leading dot, ".1.2" fills the last two slots ("0-255.0-255.1.2") and ".1." puts
                // 1 in slot 1.
                case 3:
                    if (ipSplited[0] != string.Empty)
                    {
                        arlIPSection[0] = ipSplited[0];
                        if (ipSplited[1] != string.Empty)
                        {
                            arlIPSection[1] = ipSplited[1];
                            if (ipSplited[2] != string.Empty)
                            {
                                arlIPSection[2] = ipSplited[2];
                            }
                        }
                        else
                        {
                            if (ipSplited[2] != string.Empty)
                            {
                                arlIPSection[3] = ipSplited[2];
                            }
                        }
                    }
                    else
                    {
                        if (ipSplited[2] != string.Empty)
                        {
                            arlIPSection[3] = ipSplited[2];
                            if (ipSplited[1] != string.Empty)
                            {
                                arlIPSection[2] = ipSplited[1];
                            }
                        }
                        else
                        {
                            if (ipSplited[1] != string.Empty)
                            {
                                arlIPSection[1] = ipSplited[1];
                            }
                        }
                    }
                    break;
                // With four parts, every branch puts a non-empty part i into slot i, so "1..3.4"
                // gives "1.0-255.3.4".
                case 4:
                    if (ipSplited[0] != string.Empty)
                    {
                        arlIPSection[0] = ipSplited[0];
                        if (ipSplited[1] != string.Empty)
                        {
                            arlIPSection[1] = ipSplited[1];
                            if (ipSplited[2] != string.Empty)
                            {
                                arlIPSection[2] = ipSplited[2];
                                if (ipSplited[3] != string.Empty)
                                {
                                    arlIPSection[3] = ipSplited[3];
                                }
                            }
                            else
                            {
                                if (ipSplited[3] != string.Empty)
                                {
                                    arlIPSection[3] = ipSplited[3];
                                }
                            }
                        }
                        else
                        {
                            if (ipSplited[3] != string.Empty)
                            {
                                arlIPSection[3] = ipSplited[3];
                                if (ipSplited[2] != string.Empty)
                                {
                                    arlIPSection[2] = ipSplited[2];
                                }
                            }
                            else
                            {
                                if (ipSplited[2] != string.Empty)
                                {
                                    arlIPSection[2] = ipSplited[2];
                                }
                            }
                        }
                    }
                    else
                    {
                        if (ipSplited[3] != string.Empty)
                        {
                            arlIPSection[3] = ipSplited[3];
                            if (ipSplited[2] != string.Empty)
                            {
                                arlIPSection[2] = ipSplited[2];
                                if (ipSplited[1] != string.Empty)
                                {
                                    arlIPSection[1] = ipSplited[1];
                                }
                            }
                            else
                            {
                                if (ipSplited[1] != string.Empty)
                                {
                                    arlIPSection[1] = ipSplited[1];
                                }
                            }
                        }
                        else
                        {
                            if (ipSplited[2] != string.Empty)
                            {
                                arlIPSection[2] = ipSplited[2];
                            }
                            if (ipSplited[1] != string.Empty)
                            {
                                arlIPSection[1] = ipSplited[1];
                            }
                        }
                    }
                    break;
                case 5:
                    if (ipSplited[0] != string.Empty)
                    {
                        arlIPSection[0] = ipSplited[0];
                        if (ipSplited[1] != string.Empty)
                        {
                            arlIPSection[1] = ipSplited[1];
                        }
                        if (ipSplited[2] != string.Empty)
                        {
                            arlIPSection[2] = ipSplited[2];
                        }
                        if (ipSplited[3] != string.Empty)
                        {
                            arlIPSection[3] = ipSplited[3];
                        }
                    }
                    else
                    {
                        if (ipSplited[4] != string.Empty)
                        {
                            arlIPSection[3] = ipSplited[4];
                        }
                        if (ipSplited[3] != string.Empty)
                        {
                            arlIPSection[2] = ipSplited[3];
                        }
                        if (ipSplited[2] != string.Empty)
                        {
                            arlIPSection[1] = ipSplited[2];
                        }
                        if (ipSplited[1] != string.Empty)
                        {
                            arlIPSection[0] = ipSplited[1];
                        }
                    }
                    break;
            }
            // Four dot-joined slots are returned in every case, each either the given section text
            // or "0-255", ready for GetIPArrayFromString.
            return arlIPSection[0] + "." + arlIPSection[1] + "." + arlIPSection[2] + "." + arlIPSection[3];
        }

        /// <summary>
        /// IPv6 文字列を完成する
        /// </summary>
        /// <param name="inputIP">IPv6文字列</param>
        /// <param name="MaxSecNum">区間数</param>
        /// <returns>完成したIP</returns>
        static string CompleteIPv6(string inputIP, int MaxSecNum = 8)
        {
            // Slots 0 to 7 hold the groups and start as "0-FFFF", so any group left unspecified
            // expands to the full range; slot 10 carries the "%zone" suffix for the eight-group
            // output.
            List<string> results = new List<string>();
            int index;

            for (index = 0; index < 8; index++)
            {
                results.Add("0-FFFF");
            }

            for (index = 0; index < 3; index++)
            {
                results.Add("");
            }

            string outputIP = "";

            //ゾーン指定子が存在するか確認
            if (inputIP.LastIndexOf("%") != -1)
            {
                // The zone kept is the text between the first and the second '%'; the address part
                // is completed without it.
                string[] splitIP = inputIP.Split(new string[] { "%" }, StringSplitOptions.None);
                results[10] = "%" + splitIP[1];
                inputIP = splitIP[0];
            }

            //IPv4か否か確認し、IPv6の部分と、IPv4の部分に切る
            if (inputIP.IndexOf(".") != -1)
            {
                // An embedded IPv4 tail starts after the last ':'. CompleteIPv4 pads that tail,
                // and the IPv6 part before it, colon included, is completed recursively to six
                // groups, because the tail takes the place of the last two.
                int index6to4 = inputIP.LastIndexOf(":");

                string IPv4part = inputIP.Substring(index6to4 + 1);
                string outputIPv4 = CompleteIPv4(IPv4part);

                inputIP = inputIP.Substring(0, index6to4 + 1);
                string outputIPv6 = CompleteIPv6(inputIP, 6);

                outputIP = outputIP + outputIPv6 + ":" + outputIPv4;
            }
            else
            {
                // Replacing '::' with '|' lets one split separate the groups before the compressed
                // zeros from the groups after them.
                inputIP = inputIP.Replace("::", "|");
                string[] split3colons = inputIP.Split(new string[] { "|" }, StringSplitOptions.None);
                // Without '::', groups fill slots from the left, up to MaxSecNum. Slots past the
                // given groups stay "0-FFFF", so "2001:db8" becomes "2001:db8" followed by six
                // "0-FFFF" groups.
                if (split3colons.Length == 1)
                {
                    //::なしの場合
                    string[] SplitedIP = split3colons[0].Split(new string[] { ":" }, StringSplitOptions.None);
                    for (int ii = 0; (ii < SplitedIP.Length) && (ii < MaxSecNum); ii++)
                    {
                        results[ii] = SplitedIP[ii];
                    }
                }
                else if (split3colons.Length > 1)
                {
                    //::(２連コロン)での
                    if (split3colons[0] == "")
                    {
                        //先のところに：ありの場合
                        //:の後ろから処理
                        string[] SplitedIP = split3colons[1].Split(new string[] { ":" }, StringSplitOptions.None);

                        // With a leading '::', the groups after it fill slots from MaxSecNum-1
                        // backwards and every slot to their left becomes "0". So "::1" gives
                        // "0:0:0:0:0:0:0:1", and "::" alone gives eight zeros.
                        int ii2 = MaxSecNum - 1;
                        // The backward walk stops at the first empty piece or when no slot is
                        // left; ii2 ends at the rightmost slot still unfilled.
                        for (int jj = SplitedIP.Length; (jj > 0) && (SplitedIP[jj - 1] != ""); jj--)
                        {
                            if (ii2 <= -1)
                                break;
                            else
                            {
                                results[ii2] = SplitedIP[jj - 1];
                                ii2--;
                            }
                        }

                        //結びのところ
                        for (int ii3 = ii2; ii3 > -1; ii3--)
                        {
                            // Everything left of the filled groups is the run of zeros that '::'
                            // stood for.
                            results[ii3] = "0";
                        }
                    }
                    else
                    {
                        //先のところに：なしの場合
                        //:の前から処理
                        string[] SplitedIP = split3colons[0].Split(new string[] { ":" }, StringSplitOptions.None);

                        // With '::' in the middle or at the end, the groups before it fill from
                        // slot 0, and ii ends just past them.
                        int ii = 0;
                        for (; (ii < SplitedIP.Length) && (ii < MaxSecNum); ii++)
                        {
                            results[ii] = SplitedIP[ii];
                        }

                        //:の後ろから処理、後ろから順番に埋め込む処理
                        int ii2 = MaxSecNum - 1;
                        // The groups after '::' fill from the right. The walk stops before slot
                        // ii, so the left groups are never overwritten; "fe80::1" puts fe80 in
                        // slot 0 and 1 in slot 7.
                        if (split3colons[1] != "")
                        {
                            string[] splitedIP = split3colons[1].Split(new string[] { ":" }, StringSplitOptions.None);
                            for (int jj = splitedIP.Length; (jj > 0) && (splitedIP[jj - 1] != ""); jj--)
                            {
                                if (ii2 <= ii - 1)
                                    break;
                                else
                                {
                                    results[ii2] = splitedIP[jj - 1];
                                    ii2--;
                                }
                            }
                        }

                        //結びのところ、残りの部分を0で埋める
                        for (; ii < ii2 + 1; ii++)
                        {
                            // Slots ii through ii2 form the gap '::' stood for and are filled with
                            // "0", so "fe80::1" becomes "fe80:0:0:0:0:0:0:1" and "2001:db8::" ends
                            // with six zeros.
                            results[ii] = "0";
                        }
                    }
                }

                // Six groups is the form the embedded-IPv4 branch asks for; that caller appends
                // the dotted quad itself.
                if (MaxSecNum == 6)
                {
                    outputIP = results[0] + ":" + results[1] + ":" + results[2] + ":" + results[3] + ":" + results[4]  + ":" + results[5];
                }

                if (MaxSecNum == 8)
                {
                    string str = "";
                    if (results[8] != "")
                    {
                        str = ":" + results[8];
                    }
                    if (results[9] != "")
                    {
                        if (str != "")
                            str = str + ":" + results[9];
                        else
                            str = ":" + results[9];
                    }
                    // The zone from slot 10 goes last, after the eight groups, so "fe80::1%eth0"
                    // becomes "fe80:0:0:0:0:0:0:1%eth0".
                    if (results[10] != "")
                    {
                        if (str != "")
                            str = str + results[10];
                        else
                            str = results[10];
                    }
                    outputIP = results[0] + ":" + results[1] + ":" + results[2] + ":" + results[3] + ":" + results[4] + ":" + results[5] + ":" + results[6] + ":" + results[7] + str;
                }
            }

            return outputIP;
        }

        /// <summary>
        /// 文字列のIPv6アドレスから、IP身順に従って一意な値を求める。
        /// </summary>
        /// <param name="stringIP">【Ex】範囲指定のある形式を入力 0000::FFFF(コロンつきのIP)</param>
        /// <param name="bAddSquare">戻り値用開き、又は閉じかっこ([)の付与可否を指定可能。</param>
        /// <returns>IPv6アドレス値リスト</returns>
        internal static List<string> GetIPv6FromString(string stringIP, bool bAddSquare = false)
        {
            // The zone and any embedded IPv4 tail are split off first, and the groups on each side
            // of '::' are expanded separately with '::' kept literally. The tail and zone are then
            // appended to every combination.
            string zone = "";
            List<string> ip_v4 = new List<string>();
            List<string> ip_v6_output = new List<string>();
            List<string> ip_v6_inner = new List<string>();
            string headSquare = "";
            string tailSquare = "";

            // bAddSquare wraps each result in brackets; GetDefaultIPExtension leaves it false and
            // adds brackets itself.
            if (bAddSquare)
            {
                headSquare = "[";
                tailSquare = "]";
            }
            
            if (stringIP.LastIndexOf("%") > -1)
            {
                string[] tempStringIP;
                // The zone from the first '%' is appended again to every result, and only the text
                // before it is expanded.
                tempStringIP = stringIP.Split('%');
                zone = "%" + tempStringIP[1];
                stringIP = tempStringIP[0];
            }
            
            if (stringIP.IndexOf('.') > -1)
            {
                // An embedded IPv4 tail after the last ':' is expanded separately as IPv4. The
                // IPv6 part keeps its trailing ':', whose empty piece GetIPArrayFromString then
                // ignores.
                int ip6to4 = stringIP.LastIndexOf(":");
                string stringIPv4part = stringIP.Substring(ip6to4 + 1);
                ip_v4 = GetIPArrayFromString(stringIPv4part);
                stringIP = stringIP.Substring(0, ip6to4 + 1);
            }

            // IPv6
            stringIP = stringIP.Replace("::", "|");
            // After '::' becomes '|', one piece means there is no compression, and two pieces mean
            // text before and/or after '::'.
            string[] split3colons = stringIP.Split('|');
            
            if (split3colons.Length == 1)
            {
                // Without '::', all groups are expanded together, so "fe80:0:0:0:0:0:0:1-2" gives
                // two addresses, ending in 1 and in 2.
                ip_v6_inner = GetIPArrayFromString(split3colons[0], "IPv6");
            }
            else if (split3colons[0] == "")
            {
                if (split3colons[1] == "")
                {
                    // A bare "::", possibly left in front of an IPv4 tail, is kept as the single
                    // address.
                    ip_v6_inner.Add("::");
                }
                else
                {
                    // With a leading '::', the right-hand groups are expanded and each result is
                    // prefixed with "::", so "::1-2" gives "::1" and "::2".
                    ip_v6_inner = GetIPArrayFromString(split3colons[1], "IPv6", "::");
                }
            }
            else if (split3colons[1] == "")
            {
                // With a trailing '::', each expansion of the left groups gets "::" appended.
                ip_v6_inner = GetIPArrayFromString(split3colons[0], "IPv6", "", "::");
            }
            else
            {
                // With '::' in the middle, each left expansion (already ending in "::") is joined
                // to each right expansion, so "fe80::1-2" gives fe80::1 and fe80::2.
                List<string> ips1 = GetIPArrayFromString(split3colons[0], "IPv6", "", "::");
                List<string> ips2 = GetIPArrayFromString(split3colons[1], "IPv6");
                
                foreach (string ipnum1 in ips1)
                {
                    foreach (string ipnum2 in ips2)
                    {
                        ip_v6_inner.Add(ipnum1 + ipnum2);
                    }
                }
            }
            
            // 統合して出力リストに格納
            foreach (string p in ip_v6_inner)
            {
                if (ip_v4.Count >= 1)
                {
                    foreach (string q in ip_v4)
                    {
                        ip_v6_output.Add(headSquare + p + (p.EndsWith(":") ? "" : ":") + q + zone + tailSquare);
                    }
                }
                else
                {
                    // Without a tail, each expansion only gets the zone and the optional brackets.
                    ip_v6_output.Add(headSquare + p + zone + tailSquare);
                }
            }

            // The results are ordered by IPv6 expansion first, then by IPv4 address within each.
            return ip_v6_output;
        }
    }
}
