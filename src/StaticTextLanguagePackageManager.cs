using UnityEngine;

namespace DataConfig
{
    /// <summary>
    /// 当前语言的文字包与字体
    /// </summary>
    public class StaticTextLanguagePackageManager
    {
        public static StaticTextLanguagePackageManager Instance;

        public LanguageItemData GetLanguageItemData(string key)
        {
            throw new System.NotImplementedException();
        }

        public Font GetFont(string fontName)
        {
            throw new System.NotImplementedException();
        }
    }
}
