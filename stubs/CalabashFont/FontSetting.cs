// Stand-in for the maker's CalabashFont library (not served by any registry): the font and
// effect settings of one text source. An INI section named by the key holds one entry a field
// ("wpfFont.Family=Microsoft Yahei", "fontColor.color=#FFFFFFFF", "textOpacity=100", ...), each
// in the invariant text form of its type.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Text;
using CalabashIni;

namespace CalabashFont
{
    public class FontSetting
    {
        public WpfFont.WpfFontStyle wpfFont;
        public WpfColor fontColor;
        public int textOpacity;
        public bool underline;
        public bool vertical;
        public bool isBackgroundColor;
        public WpfColor backgroundColor;
        public int backgroundOpacity;
        public bool useOutline;
        public WpfColor outlineColor;
        public int outlineSize;
        public int outlineOpacity;
        public bool useTextExtents;
        public int extendWidth;
        public int extendHeight;
        public bool wrap;
        public bool scrollMode;
        public int align;
        public int scrollSpeed;
        public int userScrollSpeed;
        public bool isRandomColor;
        public int randomColorStyle;
        public int randomColorFrequence;

        private string key;
        private FontSetting defaultSetting;

        public FontSetting(string key, FontSetting defaultSetting)
        {
            this.key = key;
            this.defaultSetting = defaultSetting;
        }

        /// <summary>
        /// Reads every field from the key's section; a missing entry takes the default setting's
        /// value.
        /// </summary>
        public void Load(IniFile ini)
        {
            foreach (KeyValuePair<string, string> entry in Texts(defaultSetting ?? this))
            {
                SetText(entry.Key, ini.ReadString(key, entry.Key, entry.Value, "UTF-8"));
            }
        }

        public void Save(IniFile ini)
        {
            ini.WriteStrings(key, Texts(this), "UTF-8");
        }

        public string ToJson()
        {
            StringBuilder json = new StringBuilder("{");
            foreach (KeyValuePair<string, string> entry in Texts(this))
            {
                json.AppendFormat("{0}\"{1}\":\"{2}\"", json.Length > 1 ? "," : "", entry.Key, entry.Value.Replace("\\", "\\\\").Replace("\"", "\\\""));
            }
            return json.Append("}").ToString();
        }

        private static bool IsPart(Type type)
        {
            return type == typeof(WpfColor) || type == typeof(WpfFont.WpfFontStyle);
        }

        /// <summary>
        /// Each field that has a value and a text form, as name and text, the fields of the font
        /// and colours named "field.part".
        /// </summary>
        private static List<KeyValuePair<string, string>> Texts(FontSetting setting)
        {
            List<KeyValuePair<string, string>> texts = new List<KeyValuePair<string, string>>();
            AddTexts(setting, "", texts);
            return texts;
        }

        private static void AddTexts(object owner, string prefix, List<KeyValuePair<string, string>> texts)
        {
            foreach (FieldInfo field in owner.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                object value = field.GetValue(owner);
                if (value == null)
                {
                    continue;
                }
                if (IsPart(field.FieldType))
                {
                    AddTexts(value, prefix + field.Name + ".", texts);
                    continue;
                }
                TypeConverter converter = TypeDescriptor.GetConverter(field.FieldType);
                if (converter.CanConvertFrom(typeof(string)))
                {
                    texts.Add(new KeyValuePair<string, string>(prefix + field.Name, converter.ConvertToInvariantString(value)));
                }
            }
        }

        /// <summary>
        /// Sets the field that name gives from its text, making the font or colour it lies in if
        /// it has none yet.
        /// </summary>
        private void SetText(string name, string text)
        {
            object owner = this;
            string[] parts = name.Split('.');
            for (int i = 0; i < parts.Length - 1; i++)
            {
                FieldInfo part = owner.GetType().GetField(parts[i]);
                object value = part.GetValue(owner);
                if (value == null)
                {
                    value = Activator.CreateInstance(part.FieldType);
                    part.SetValue(owner, value);
                }
                owner = value;
            }
            FieldInfo field = owner.GetType().GetField(parts[parts.Length - 1]);
            field.SetValue(owner, TypeDescriptor.GetConverter(field.FieldType).ConvertFromInvariantString(text));
        }
    }
}
