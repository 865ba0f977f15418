/*
 * Keeps the program's per-user settings in two classes built on ApplicationSettingsBase, each used
 * as one shared static instance. Each property reads and writes the base indexer under a key equal
 * to its own name, and its attributes give its scope and default text. The common base overrides
 * Save so that every property is written back to itself before the provider stores the file.
 */
using System.Collections.Specialized;
using System.Configuration;
using System.Drawing;

namespace Selnodor
{
    /// <summary>
    /// The program's persistent settings, kept per user between runs as .NET application settings
    /// (user.config). ItiApp.Main calls Reload() on both at start and Save() on both at exit.
    /// </summary>
    internal static class ItiRegistry
    {
        /// <summary>
        /// Values the program records while it works (print adjustment, units, word lists, view options).
        /// </summary>
        public static readonly ItiAutoValueSettings AutoValue = (ItiAutoValueSettings)SettingsBase.Synchronized(new ItiAutoValueSettings());

        /// <summary>
        /// Defaults for new text.
        /// </summary>
        public static readonly ItiDefaultSettings Default = (ItiDefaultSettings)SettingsBase.Synchronized(new ItiDefaultSettings());
    }

    /// <summary>
    /// Saves every value as set. Mono's settings provider writes a value still at its default, and a
    /// collection changed in place, as empty, which Reload would then read back as "".
    /// </summary>
    internal abstract class ItiSettingsBase : ApplicationSettingsBase
    {
        /// <summary>
        /// Touches every property so the provider stores all of them, then saves through the base
        /// class.
        /// </summary>
        public override void Save()
        {
            // Properties holds one SettingsProperty for each attributed property of the derived
            // class, including those never read in this run.
            foreach (SettingsProperty property in Properties)
            {
                // Reading loads the stored value or the converted default, and writing it back
                // marks the property as set. A StringCollection edited in place through its getter
                // never passes the setter, so this step is what gets its new contents written.
                this[property.Name] = this[property.Name];
            }
            // Runs only after the loop, so the provider sees every property as set.
            base.Save();
        }
    }

    /// <summary>
    /// The key string in each accessor must equal the property name, since ApplicationSettingsBase
    /// finds a setting by member name; a mismatch throws SettingsPropertyNotFoundException.
    /// </summary>
    internal sealed class ItiAutoValueSettings : ItiSettingsBase
    {
        // 印刷位置・倍率の調整

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool PrintStretch
        {
            // The unboxing cast needs the stored object to be exactly a bool; the "False" default
            // is converted to the property's type before it is stored.
            get { return (bool)this["PrintStretch"]; }
            set { this["PrintStretch"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool PrintLock
        {
            get { return (bool)this["PrintLock"]; }
            set { this["PrintLock"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("1")]
        public float PrintWidthRate
        {
            // The default "1" becomes a float because the property type is float; unboxing it as
            // double or int would throw.
            get { return (float)this["PrintWidthRate"]; }
            set { this["PrintWidthRate"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("1")]
        public float PrintHeightRate
        {
            get { return (float)this["PrintHeightRate"]; }
            set { this["PrintHeightRate"] = value; }
        }

        /// <summary>
        /// Horizontal print offset (the document's m_ptCoordinate.X).
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public float PrintVertMove
        {
            // The saved key is the string "PrintVertMove", so renaming the property or the key
            // makes earlier saved values unreadable.
            get { return (float)this["PrintVertMove"]; }
            set { this["PrintVertMove"] = value; }
        }

        /// <summary>
        /// Vertical print offset (the document's m_ptCoordinate.Y).
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public float PrintHorizMove
        {
            get { return (float)this["PrintHorizMove"]; }
            set { this["PrintHorizMove"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public float ApplyVerzMove
        {
            // Stored apart from the print offsets above; this class only keeps the two pairs and
            // does not link them.
            get { return (float)this["ApplyVerzMove"]; }
            set { this["ApplyVerzMove"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public float ApplyHorzMove
        {
            get { return (float)this["ApplyHorzMove"]; }
            set { this["ApplyHorzMove"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool ApplyPrint
        {
            get { return (bool)this["ApplyPrint"]; }
            set { this["ApplyPrint"] = value; }
        }

        // 単位 (ItiUnit の値)

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int PrintAdjustUnit
        {
            // Holds an ItiUnit as a plain int; callers convert to and from the enum, so reordering
            // ItiUnit changes what stored values mean.
            get { return (int)this["PrintAdjustUnit"]; }
            set { this["PrintAdjustUnit"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int PrevPrintAdjustUnit
        {
            // Kept beside PrintAdjustUnit as a separate key; setting one does not update the
            // other.
            get { return (int)this["PrevPrintAdjustUnit"]; }
            set { this["PrevPrintAdjustUnit"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int PrintAdjustPUnit
        {
            get { return (int)this["PrintAdjustPUnit"]; }
            set { this["PrintAdjustPUnit"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int PrevPrintAdjustPUnit
        {
            get { return (int)this["PrevPrintAdjustPUnit"]; }
            set { this["PrevPrintAdjustPUnit"] = value; }
        }

        // 文字・単語リスト

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool IsFixCharNum
        {
            // A plain flag with no link to FontSize or to the word lists in this class.
            get { return (bool)this["IsFixCharNum"]; }
            set { this["IsFixCharNum"] = value; }
        }

        /// <summary>
        /// The default is an XML-serialized empty string array, so on first run the getter gives an
        /// empty StringCollection, not null.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfString xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" />")]
        public StringCollection WordListFavouriteA
        {
            // Returns the stored instance, so callers may Add or Remove on it directly; Save's
            // self-assignment loop is what marks such changes for writing.
            get { return (StringCollection)this["WordListFavouriteA"]; }
            set { this["WordListFavouriteA"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfString xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" />")]
        public StringCollection WordListRecent
        {
            get { return (StringCollection)this["WordListRecent"]; }
            set { this["WordListRecent"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("10.5")]
        public float FontSize
        {
            // The default text "10.5" is converted to 10.5f when the value is first read.
            get { return (float)this["FontSize"]; }
            set { this["FontSize"] = value; }
        }

        // 禁則処理

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool TypographyUseState
        {
            get { return (bool)this["TypographyUseState"]; }
            set { this["TypographyUseState"] = value; }
        }

        /// <summary>
        /// Characters that may not end a line (opening brackets and quotes).
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("([{（［｛〔〈《「『【‘“｢")]
        public string TypographyCantEndLine
        {
            // Each character of the string is one entry; a string saved by the user replaces the
            // whole default.
            get { return (string)this["TypographyCantEndLine"]; }
            set { this["TypographyCantEndLine"] = value; }
        }

        /// <summary>
        /// Characters that may not start a line (closing brackets, punctuation, small kana, marks).
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue(")]}）］｝〕〉》」』】’”｣、。，．,.・：；:;？！?!゛゜ヽヾゝゞ々ー‐ぁぃぅぇぉっゃゅょゎァィゥェォッャュョヮヵヶ％‰℃°′″､｡･ｧｨｩｪｫｬｭｮｯｰﾞﾟ")]
        public string TypographyCantStartLine
        {
            // The string holds both full-width and half-width forms of many marks, each as its own
            // character.
            get { return (string)this["TypographyCantStartLine"]; }
            set { this["TypographyCantStartLine"] = value; }
        }

        // 表示・整列

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool UseVirtualGuide
        {
            get { return (bool)this["UseVirtualGuide"]; }
            set { this["UseVirtualGuide"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool ItiShowAlignHandle
        {
            get { return (bool)this["ItiShowAlignHandle"]; }
            set { this["ItiShowAlignHandle"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool ItiShowSizeHandle
        {
            get { return (bool)this["ItiShowSizeHandle"]; }
            set { this["ItiShowSizeHandle"] = value; }
        }

        /// <summary>
        /// ItiAlignLocatin value: which object the others are aligned to.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int AlignLocation
        {
            // Stored as an int like the unit settings; callers cast it to and from
            // ItiAlignLocatin.
            get { return (int)this["AlignLocation"]; }
            set { this["AlignLocation"] = value; }
        }

        /// <summary>
        /// ItiEqualSize value: which object's size the others take.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int EqualSize
        {
            get { return (int)this["EqualSize"]; }
            set { this["EqualSize"] = value; }
        }
    }

    /// <summary>
    /// Inherits the same Save, so both properties are written even when still at their defaults.
    /// </summary>
    internal sealed class ItiDefaultSettings : ItiSettingsBase
    {
        [UserScopedSetting]
        [DefaultSettingValue("Black")]
        public Color FontColor
        {
            // The default "Black" is turned into a Color by Color's type converter, and a saved
            // value is written back as text through the same converter.
            get { return (Color)this["FontColor"]; }
            set { this["FontColor"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("Regular")]
        public FontStyle FontStyle
        {
            // The enum converter parses "Regular"; a combined style such as Bold with Italic is
            // saved as comma-separated names like "Bold, Italic".
            get { return (FontStyle)this["FontStyle"]; }
            set { this["FontStyle"] = value; }
        }
    }
}
