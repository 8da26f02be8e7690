using UnityEngine;

namespace DataConfig
{
    /// <summary>
    /// 当前语言的文字包与字体：文字包在 Resources 的 Language/ 下，字体在 Fonts/ 下
    /// </summary>
    public class StaticTextLanguagePackageManager
    {
        public static StaticTextLanguagePackageManager Instance = new StaticTextLanguagePackageManager();

        //按语言序号（LanguageIDRecord.LanguageID）排的文字包
        private static readonly string[] packageNames = { "EnLanguage", "ZhLanguage", "ZhFanLanguage", "FaYu", "DeYu", "XiBanYa", "PuTaoYa", "TuErQi" };

        /// <summary>
        /// 当前语言文字包里 item 为 key 的一行，没有则为 null
        /// </summary>
        public LanguageItemData GetLanguageItemData(string key)
        {
            Object package = Resources.Load("Language/" + packageNames[LanguageIDRecord.LanguageID]);
            if (package is EnLanguage)
                foreach (EnLanguageData d in ((EnLanguage)package).dataArray) if (d.Item == key) return Item(d.Index, d.Item, d.Content, d.Font, d.Fontsize);
            if (package is ZhLanguage)
                foreach (ZhLanguageData d in ((ZhLanguage)package).dataArray) if (d.Item == key) return Item(d.Index, d.Item, d.Content, d.Font, d.Fontsize);
            if (package is ZhFanLanguage)
                foreach (ZhFanLanguageData d in ((ZhFanLanguage)package).dataArray) if (d.Item == key) return Item(d.Index, d.Item, d.Content, d.Font, d.Fontsize);
            if (package is FaYu)
                foreach (FaYuData d in ((FaYu)package).dataArray) if (d.Item == key) return Item(d.Index, d.Item, d.Content, d.Font, d.Fontsize);
            if (package is DeYu)
                foreach (DeYuData d in ((DeYu)package).dataArray) if (d.Item == key) return Item(d.Index, d.Item, d.Content, d.Font, d.Fontsize);
            if (package is XiBanYa)
                foreach (XiBanYaData d in ((XiBanYa)package).dataArray) if (d.Item == key) return Item(d.Index, d.Item, d.Content, d.Font, d.Fontsize);
            if (package is PuTaoYa)
                foreach (PuTaoYaData d in ((PuTaoYa)package).dataArray) if (d.Item == key) return Item(d.Index, d.Item, d.Content, d.Font, d.Fontsize);
            if (package is TuErQi)
                foreach (TuErQiData d in ((TuErQi)package).dataArray) if (d.Item == key) return Item(d.Index, d.Item, d.Content, d.Font, d.Fontsize);
            return null;
        }

        public Font GetFont(string fontName)
        {
            return Resources.Load("Fonts/" + fontName) as Font;
        }

        private static LanguageItemData Item(int index, string item, string content, string font, int fontsize)
        {
            return new LanguageItemData { Index = index, Item = item, Content = content, Font = font, Fontsize = fontsize };
        }
    }
}
