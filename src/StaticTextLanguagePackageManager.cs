/*
 * Looks up static UI text and fonts for the current language. The index
 * LanguageIDRecord.LanguageID selects one of eight text packages under Resources/Language/. The
 * package is searched by reflection for the row whose Item equals the requested key, and that row
 * is copied into a LanguageItemData. A row's Font name is then passed to GetFont, which loads the
 * font from Resources/Fonts/. The package is loaded again on every lookup and nothing is cached
 * here.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

namespace DataConfig
{
    /// <summary>
    /// 当前语言的文字包与字体：文字包在 Resources 的 Language/ 下，字体在 Fonts/ 下
    /// </summary>
    public class StaticTextLanguagePackageManager
    {
        /// <summary>
        /// Shared by every caller, so all texts read the same current language.
        /// </summary>
        public static StaticTextLanguagePackageManager Instance = new StaticTextLanguagePackageManager();

        //按语言序号（LanguageIDRecord.LanguageID）排的文字包
        private static readonly string[] packageNames = { "EnLanguage", "ZhLanguage", "ZhFanLanguage", "FaYu", "DeYu", "XiBanYa", "PuTaoYa", "TuErQi" };

        /// <summary>
        /// 当前语言文字包里 item 为 key 的一行，没有则为 null
        /// </summary>
        public LanguageItemData GetLanguageItemData(string key)
        {
            //八个文字包的行类名字不同，字段相同：像 GamePopOutTips 读提示包那样按名字读
            Object package = Resources.Load("Language/" + packageNames[LanguageIDRecord.LanguageID]);
            // Reads the public dataArray field of whatever row type the package uses and walks it
            // as a plain Array; rows are read in array order.
            foreach (object row in (Array)package.GetType().GetField("dataArray").GetValue(package))
            {
                // Every property is looked up on the row's own runtime type, so any package whose
                // rows have these five members works.
                Type t = row.GetType();
                // This is an ordinal, case-sensitive string comparison; when two rows share a key,
                // only the first one is ever returned.
                if ((string)t.GetProperty("Item").GetValue(row, null) == key)
                {
                    // Index and Fontsize are unboxed as int, so the rows' properties must be int
                    // for these casts to succeed.
                    return new LanguageItemData
                    {
                        Index = (int)t.GetProperty("Index").GetValue(row, null),
                        Item = key,
                        Content = (string)t.GetProperty("Content").GetValue(row, null),
                        Font = (string)t.GetProperty("Font").GetValue(row, null),
                        Fontsize = (int)t.GetProperty("Fontsize").GetValue(row, null)
                    };
                }
            }
            // A key that is missing from the current language's package gives null.
            return null;
        }

        /// <summary>
        /// fontName is the Font column of a language row, for example data.Font in
        /// StaticTextLanguageSelector.Init.
        /// </summary>
        public Font GetFont(string fontName)
        {
            // The as cast gives null when no asset exists at that path or the asset is not a Font.
            return Resources.Load("Fonts/" + fontName) as Font;
        }
    }
}
