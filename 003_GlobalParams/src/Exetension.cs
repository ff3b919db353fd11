/*
 * Extension methods that turn loosely typed values into ints, decimals, dates and colors, falling
 * back to a default instead of throwing, and that convert hot keys between M_HotKey objects and
 * text. Text becomes a hot key by going from ConvertHotKey to GetKeysChar, which splits on
 * separator texts, then to GetKeysEx, which maps each piece to a Keys member; IsKeyModifiers and
 * GetKeyModifier then sort each key into the modifier or the main-key slot. GetHotKeyChar goes the
 * other way, joining the modifier text and the key name with the text from resource 5980. Every
 * separator and special key text comes from StringResources, so parsing depends on those localized
 * strings.
 */
using Localization;
using M_Model;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace GlobalParams
{
    public static class Exetension
    {
        /// <summary>
        /// Null gives 0; otherwise the ToString text goes through Int32.TryParse, so any
        /// non-integer text also gives 0, for example "12.5" or "abc".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int ObjectToInt(this object obj)
        {
            if (obj == null)
            {
                return 0;
            }
            var str = obj.ToString();
            return str.ToIntGlobal();
        }

        /// <summary>
        /// Returns d both for null and for text that decimal.TryParse rejects under the current
        /// culture, so the caller cannot tell a real d from a failure.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static decimal ObjectToDecimal(this object obj, decimal d =0)
        {
            if (obj == null)
            {
                return d;
            }
            var str = obj.ToStringNewG();
            decimal ret;
            var success = decimal.TryParse(str, out ret);
            if (!success)
            {
                return d;
            }
            return ret;
        }

        /// <summary>
        /// Turns null into the empty string so the parsers above can call ToString-based logic
        /// without a null check of their own.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ToStringNewG(this object obj)
        {
            if (obj == null)
            {
                return "";
            }
            return obj.ToString();
        }

        /// <summary>
        /// DateTime.MinValue means both "null" and "unparseable"; parsing uses DateTime.TryParse
        /// with the current culture.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DateTime ToDateTime(this object obj)
        {
            if (obj == null)
                return DateTime.MinValue;
            var str = obj.ToStringNewG();
            DateTime ret = DateTime.MinValue;
            bool success=false;
            ret = DateTime.MinValue;
            success = DateTime.TryParse(str, out ret);
            if(!success)
            {
                ret = DateTime.MinValue;
            }
            return ret;
        }

        /// <summary>
        /// A call with only the string binds here rather than to the overload below, because C#
        /// prefers the candidate that needs no omitted optional argument.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int ToIntGlobal(this string str)
        {
            int ret;
            bool success = false;
            success = Int32.TryParse(str, out ret);
            if(!success)
            {
                ret = 0;                
            }
            return ret;
        }

        /// <summary>
        /// Same parse as above, but a failed parse of null, empty or non-numeric text yields
        /// _default instead of 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int ToIntGlobal(this string str, int _default=0)
        {
            int ret;
            bool success = false;
            success = Int32.TryParse(str, out ret);
            if (!success)
            {
                ret = _default;
            }
            return ret;
        }

        /// <summary>
        /// Builds display text: the modifier text alone, the key name alone, or both joined by the
        /// resource 5980 separator; with neither set it returns the empty string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetHotKeyChar(this M_HotKey _hotKey)
        {
            string text = "";
            if (_hotKey.KeyModifier != KeyModifiers.None)
            {
                // KeyModifier only gates this branch; the text itself comes from RealKeyModifier's
                // ToString.
                var realKeyModifier = _hotKey.RealKeyModifier;
                text = string.Concat(realKeyModifier);
            }
            if (_hotKey.Key != Keys.None)
            {
                if (string.IsNullOrWhiteSpace(text))
                {
                    text = string.Concat(_hotKey.Key);
                }
                else
                {
                    text = text + StringResources.GetString(5980) + _hotKey.Key;
                }
            }
            return text;
        }

        /// <summary>
        /// Each token overwrites its slot, so the last modifier and the last non-modifier token
        /// win; an unrecognized token becomes Keys.None, which is not a modifier and so replaces
        /// any earlier main key.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static M_HotKey ConvertHotKey(this string str)
        {
            M_HotKey hotKey = new M_HotKey();

            List<Keys> _keyList = GetKeysChar(str);
            foreach (var _key in _keyList)
            {
                if (_key.IsKeyModifiers())
                {
                    hotKey.RealKeyModifier = _key;
                    hotKey.KeyModifier = _key.GetKeyModifier();
                }
                else
                {
                    hotKey.Key = _key;
                }
            }
            return hotKey;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<Keys> GetKeysChar(this string str)
        {
            List<Keys> keyList = new List<Keys>();
            // Both resource 5980 and resource 82 count as separators, and RemoveEmptyEntries drops
            // empty pieces left by doubled or trailing separators.
            string[] strList = str.Split(new string[] {StringResources.GetString(5980),StringResources.GetString(82) }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var t in strList)
            {
                var _key = GetKeysEx(t);
                keyList.Add(_key);
            }
            return keyList;
        }

        /// <summary>
        /// Writes the numeric values of RealKeyModifier and Key joined by resource 82, not their
        /// names.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetHotKeyCode(this M_HotKey _hotKey)
        {
            return (int)_hotKey.RealKeyModifier + StringResources.GetString(82) + (int)_hotKey.Key;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Keys GetKeysEx(string keyName)
        {
            string text = null;
            if (string.IsNullOrWhiteSpace(keyName))
            {
                return Keys.None;
            }
            // Upper-casing and trimming makes the match below insensitive to case and to
            // surrounding spaces.
            keyName = keyName.ToUpper().Trim();
            // One alternative spelling, taken from resource 6914, is swapped for the text of
            // resource 6928 before the name search.
            if (keyName == StringResources.GetString(6914).ToUpper())
            {
                keyName = StringResources.GetString(6928);
            }
            // This compares each name of the Keys values, so the text must spell an enum name, not
            // a number; both names of a shared value (Enter and Return, PageUp and Prior) match.
            foreach (string name in Enum.GetNames(typeof(Keys)))
            {
                text = name.ToUpper().Trim();
                if (text == keyName)
                {
                    return (Keys)Enum.Parse(typeof(Keys), name);
                }
            }
            return Keys.None;
        }

        /// <summary>
        /// Enum names are upper-cased but _txt is not, so only an all-upper-case input matches:
        /// "CTRL" gives KeyModifiers.Ctrl while "Ctrl" gives None.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static KeyModifiers GetKeyModifiers(this string _txt)
        {
            string text = null;
            foreach (int value in Enum.GetValues(typeof(KeyModifiers)))
            {
                text = Enum.GetName(typeof(KeyModifiers), value).ToUpper();
                if (text == _txt)
                {
                    return (KeyModifiers)value;
                }
            }
            return KeyModifiers.None;
        }

        /// <summary>
        /// True for the Shift, Control and Alt modifier flags and for the generic, left and right
        /// Shift, Control and Menu key codes; ConvertHotKey uses this to route a key to the
        /// modifier slot.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsKeyModifiers(this Keys _key)
        {
            if (_key != Keys.Shift && _key != Keys.Shift && _key != Keys.Control && _key != Keys.LShiftKey && _key != Keys.RControlKey && _key != Keys.LControlKey && _key != Keys.LControlKey && _key != Keys.ControlKey && _key != Keys.RShiftKey && _key != Keys.RShiftKey && _key != Keys.ShiftKey && _key != Keys.Alt && _key != Keys.Menu && _key != Keys.LMenu && _key != Keys.RMenu && _key != Keys.Control && _key != Keys.Control)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Folds every Control, Shift and Alt variant that IsKeyModifiers accepts into the matching
        /// KeyModifiers value; any other key gives None.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static KeyModifiers GetKeyModifier(this Keys _key)
        {
            if (_key == Keys.Control)
            {
                return M_Model.KeyModifiers.Ctrl;
            }
            if (_key == Keys.LControlKey || _key == Keys.ControlKey || _key == Keys.RControlKey)
            {
                return M_Model.KeyModifiers.Ctrl;
            }
            if (_key == Keys.Shift || _key == Keys.LShiftKey || _key == Keys.RShiftKey || _key == Keys.ShiftKey)
            {
                return M_Model.KeyModifiers.Shift;
            }
            if (_key == Keys.Alt || _key == Keys.Menu || _key == Keys.LMenu || _key == Keys.RMenu)
            {
                return M_Model.KeyModifiers.Alt;
            }
            return KeyModifiers.None;
        }

        /// <summary>
        /// Expects exactly three parts split on any of three separator resources; any other count,
        /// or blank input, gives null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Color? ToColor(this string _str)
        {
            if (string.IsNullOrWhiteSpace(_str))
            {
                return null;
            }
            var strArr = _str.Split(new string[] { StringResources.GetString(82), StringResources.GetString(5974), StringResources.GetString(6944) }, StringSplitOptions.RemoveEmptyEntries);
            if (strArr.Length != 3)
            {
                return null;
            }
            byte[] argb = new byte[3];
            for (var i = 0; i < strArr.Length; i++)
            {
                // A part that does not parse becomes 0, and in the default unchecked context the
                // byte cast keeps only the low eight bits, so 300 becomes 44.
                argb[i] = (byte)strArr[i].ToIntGlobal();
            }
            // The three-argument FromArgb treats the values as red, green and blue and sets alpha
            // to 255.
            return Color.FromArgb(argb[0], argb[1], argb[2]);
        }
    }
}
