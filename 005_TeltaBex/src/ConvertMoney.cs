/*
 * Turns a decimal amount into Chinese uppercase money text: ConvertSum rounds it to two decimals,
 * splits the text at the point, and passes the whole part to ConvertYuan and the fraction to
 * ConvertJiao. ConvertYuan cuts the whole part into groups of up to four digits from the right.
 * Each group goes through Convert4Num, which picks GetChinaValue, Convert2Digit, Convert3Number or
 * Convert4Number by the group's length. The groups are joined with 万 and 亿, and the result is
 * cleaned by repeated string replacements. Unit and pattern text comes from GetResourceString by
 * numeric id, and the class keeps no state between calls.
 */
using System;
using System.Resources;

namespace TeltaBex
{
    public class ConvertMoney
    {
        /// <summary>
        /// Returns either the converted text or a refusal message; a negative input recurses once
        /// on its absolute value, so -5 gives "负" followed by the text for 5.
        /// </summary>
        public string ConvertSum(Decimal _money)
        {
            string _strMoney = null;
            string[] aryFenAndYuan;
            string strDollar;
            //两位小数分割符
            char[] splitTwoDot = { '.' };
            // The limit keeps the whole part at no more than 12 digits, which is the longest length
            // ConvertYuan handles. A negative amount is written as 负 and its absolute value.
            if (Math.Abs(_money) > 999999999999.99M)
                return "不支持一千万亿及以上金额大写！";
            else if (_money < 0)
                return "负" + ConvertSum(-_money);
            else
            {
                // "f2" always writes exactly two fraction digits, so 7 becomes "7.00" and 1.5
                // becomes "1.50" when the current culture uses '.' as its separator.
                _strMoney = _money.ToString("f2");
                aryFenAndYuan = _strMoney.Split(splitTwoDot[0]);
                strDollar = ConvertYuan(aryFenAndYuan[0]);
                // Splitting yields a single element only when the formatted text contains no '.',
                // and then only the whole part is converted.
                if (1 == aryFenAndYuan.Length)//整数
                    return strDollar;
                else
                {
                    // The fraction element holds two digits here, so ConvertJiao takes its
                    // two-digit branch.
                    strDollar = strDollar + ConvertJiao(aryFenAndYuan[1]);
                    return strDollar;
                }
            }
        }
        /// <summary>
        /// 转换金额整数部分
        /// </summary>
        /// <param name="str">输入字符串</param>
        private string ConvertYuan(string str)
        {
            //temp 用于存储数据 截取字符 临时使用
            string temp = string.Empty, temp1 = string.Empty;
            //位数
            int ilength = str.Length;
            // Up to four digits form one group and are converted directly, with no 万 or 亿.
            if (ilength <= 4)
            {
                temp1 = Convert4Num(str);
            }
            else if (ilength <= 8)
            {
                // For "123456", the low group is "3456" and the high group is "12", giving
                // Convert4Num("12") + "万" + Convert4Num("3456").
                temp = str.Substring(ilength - 4, 4);
                temp1 = Convert4Num(temp);
                temp = str.Substring(0, ilength - 4);
                temp1 = Convert4Num(temp) + "万" + temp1;
                // A 零 ending one group and a 零 starting the next meet at the join, so doubled 零 is
                // collapsed into one.
                temp1 = temp1.Replace("零零", "零");
            }
            else if (ilength <= 12)
            {
                // For "123456789012", the groups are "9012" (low), "5678" (middle) and "1234"
                // (high), taken by offsets from the right so a short top group such as "12" still
                // works.
                temp = str.Substring(ilength - 4, 4);
                temp1 = Convert4Num(temp);
                temp = str.Substring(ilength - 8, 4);
                temp1 = Convert4Num(temp) + "万" + temp1;
                temp = str.Substring(0, ilength - 8);
                temp1 = Convert4Num(temp) + "亿" + temp1;
                // Two fixed patterns, fetched by id, are rewritten to 亿 and 零 after all three
                // groups have been joined.
                temp1 = temp1.Replace(GetResourceString(292), "亿");
                temp1 = temp1.Replace(GetResourceString(300), "零");
                // Replace does not rescan its own output, so "零零零" becomes "零零" after one pass;
                // the second pass reduces runs of up to four 零 to one.
                temp1 = temp1.Replace("零零", "零");
                temp1 = temp1.Replace("零零", "零");
            }
            //处理末尾两位
            ilength = temp1.Length;
            // This guard keeps Substring from getting a negative length when the result is empty
            // or a single character.
            if (ilength >= 2)
            {
                // The last two characters are compared against four suffixes fetched by id, and
                // the first one that matches is swapped for a unit string.
                string tail = temp1.Substring(ilength - 2, 2);
                string head = temp1.Substring(0, ilength - 2);
                if (tail == GetResourceString(308))
                    temp1 = head + GetResourceString(340);
                else if (tail == GetResourceString(316))
                    temp1 = head + GetResourceString(346);
                else if (tail == GetResourceString(324))
                    temp1 = head + "万";
                else if (tail == GetResourceString(332))
                    temp1 = head + "亿";
            }
            // An input longer than 12 digits would fall through every branch and return an empty
            // string; ConvertSum's limit keeps that from happening.
            return temp1;
        }
        /// <summary>
        /// 小数转换
        /// </summary>
        /// <param name="str">输入小数</param>
        private string ConvertJiao(string str)
        {
            // strValue starts as a prefix fetched by id, but a one-digit fraction overwrites it
            // with that digit alone; for "05" the result is the prefix + "零伍".
            int ilength = str.Length;
            string strValue = GetResourceString(352);
            if (ilength == 1)
                strValue = GetChinaValue(str);
            else
            {
                strValue = strValue + GetChinaValue(str.Substring(0, 1));
                strValue = strValue + GetChinaValue(str.Substring(1, 1));
            }
            return strValue;
        }
        /// <summary>
        /// 转换四位以内的数字
        /// </summary>
        private string Convert4Num(string str)
        {
            //返回值
            string _convert4Num;
            // Any length other than 1 to 4, including an empty string, gives an empty result.
            switch (str.Length)
            {
                case 1:
                    _convert4Num = GetChinaValue(str);
                    break;
                case 2:
                    _convert4Num = Convert2Digit(str);
                    break;
                case 3:
                    _convert4Num = Convert3Number(str);
                    break;
                case 4:
                    _convert4Num = Convert4Number(str);
                    break;
                default:
                    _convert4Num = string.Empty;
                    break;
            }
            // One replacement, fetched by id, is applied to every group whatever its length.
            _convert4Num = _convert4Num.Replace(GetResourceString(358), GetResourceString(366));
            return _convert4Num;
        }
        /// <summary> 
        /// 根据数字字符获取中文大写数字 
        /// </summary> 
        /// <param name="str">数字字符</param> 
        /// <returns></returns> 
        private string GetChinaValue(string str)
        {
            string strValue;
            // Only a single ASCII digit maps to a numeral; any other string, including a longer
            // one, gives "".
            switch (str)
            {
                case "0":
                    strValue = "零";
                    break;
                case "1":
                    strValue = "壹";
                    break;
                case "2":
                    strValue = "贰";
                    break;
                case "3":
                    strValue = "叁";
                    break;
                case "4":
                    strValue = "肆";
                    break;
                case "5":
                    strValue = "伍";
                    break;
                case "6":
                    strValue = "陆";
                    break;
                case "7":
                    strValue = "柒";
                    break;
                case "8":
                    strValue = "捌";
                    break;
                case "9":
                    strValue = "玖";
                    break;
                default:
                    strValue = "";
                    break;
            }
            return strValue;
        }
        /// <summary> 
        /// 格式化字符串(要求四位数字) 
        /// </summary> 
        /// <param name="str">格式化之前的字符串</param> 
        private string Convert4Number(string str)
        {
            // The input must have exactly four characters; a shorter string makes Substring throw
            // ArgumentOutOfRangeException.
            string thousand = str.Substring(0, 1);
            string hundred = str.Substring(1, 1);
            string ten = str.Substring(2, 1);
            string one = str.Substring(3, 1);
            string x = "";
            // Each of the top three digits is followed by a unit string fetched by id; the ones
            // digit gets no unit.
            x = x + GetChinaValue(thousand) + GetResourceString(346);
            x = x + GetChinaValue(hundred) + GetResourceString(340);
            x = x + GetChinaValue(ten) + GetResourceString(366);
            x = x + GetChinaValue(one);
            //以下代码用于去除笔画中多余的“零”
            x = x.Replace(GetResourceString(372), "零");
            // The three patterns fetched by id are each replaced by 零, and then three passes
            // collapse the runs of 零 this leaves.
            x = x.Replace(GetResourceString(380), "零");
            x = x.Replace(GetResourceString(388), "零");
            x = x.Replace("零零", "零");
            x = x.Replace("零零", "零");
            x = x.Replace("零零", "零");
            // allZero stays true when every digit after the first is '0', as in "3000".
            bool allZero = true;
            if (str.Length > 1)
            {
                string rest = str.Substring(1);
                for (int i = 0; i < rest.Length; i++)
                {
                    if (rest[i] != '0')
                        allZero = false;
                }
            }
            // For "3000" every 零 is removed from the result; for "0000" the leading '0' blocks
            // this step.
            if (allZero && str[0] != '0')
                x = x.Replace("零", "");
            return x;
        }
        /// <summary> 
        /// 格式化字符串(要求三位数字) 
        /// </summary> 
        /// <param name="str">格式化之前的字符串</param> 
        private string Convert3Number(string str)
        {
            // Same scheme as Convert4Number without the thousands digit; a string shorter than
            // three characters makes Substring throw.
            string hundred = str.Substring(0, 1);
            string ten = str.Substring(1, 1);
            string one = str.Substring(2, 1);
            string x = "";
            x = x + GetChinaValue(hundred) + GetResourceString(340);
            x = x + GetChinaValue(ten) + GetResourceString(366);
            x = x + GetChinaValue(one);
            // allZero is taken from the input digits, not from x, so computing it before the
            // replacements does not change its value.
            bool allZero = true;
            if (str.Length > 1)
            {
                string rest = str.Substring(1);
                for (int i = 0; i < rest.Length; i++)
                {
                    if (rest[i] != '0')
                        allZero = false;
                }
            }
            //以下代码用于去除笔画中多余的“零”
            x = x.Replace(GetResourceString(380), "零");
            x = x.Replace(GetResourceString(388), "零");
            x = x.Replace("零零", "零");
            x = x.Replace("零零", "零");
            if (allZero && str[0] != '0')
                x = x.Replace("零", "");
            return x;
        }
        /// <summary> 
        /// 格式化字符串(要求两位数字) 
        /// </summary> 
        /// <param name="str">格式化之前的字符串</param> 
        public string Convert2Digit(string str)
        {
            // Unlike the three- and four-digit versions, this method has no step that strips 零
            // when the trailing digits are zero.
            string ten = str.Substring(0, 1);
            string one = str.Substring(1, 1);
            string x = "";
            x = x + GetChinaValue(ten) + GetResourceString(366);
            x = x + GetChinaValue(one);
            x = x.Replace(GetResourceString(388), "零");
            x = x.Replace("零零", "零");
            return x;
        }

        /// <summary>
        /// All unit, suffix and pattern text other than the literal numerals, 零, 万, 亿 and 负 comes
        /// through this single lookup.
        /// </summary>
        private static string GetResourceString(int id)
        {
            // Text is fetched by numeric id.
            return LocalizedText.ResourceLookup.GetString(id);
        }
    }
}
