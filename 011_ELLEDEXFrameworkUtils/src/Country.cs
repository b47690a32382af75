/*
 * Builds a lazily cached list of countries from the regions of the installed specific cultures,
 * and finds a country in it by ISO code. The cached list is kept unique by three-letter code.
 * Parse scans it case-insensitively, trying three-letter codes first and then two-letter codes.
 * Convert2LetterCodeTo3LetterCode and DefaultCountry both resolve through Parse, so the first of
 * any of these calls fills the cache.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace MonitorAgent.Framework.Utils
{
    /// <summary>
    /// 国家
    /// </summary>
    public class Country
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="name">国家英文名字</param>
        /// <param name="threeLetterCode">国家三字符代码</param>
        /// <param name="twoLetterCode">国家二字符代码</param>
        private Country(string name, string threeLetterCode, string twoLetterCode)
        {
            this.m_EnglishName = name;
            this.m_ThreeLettersISO = threeLetterCode;
            this.m_TwoLetterISO = twoLetterCode;
        }

        /// <summary>
        /// 国家名字
        /// </summary>
        public string Name
        {
            get { return this.m_EnglishName; }
        }

        /// <summary>
        /// 三字符代码
        /// </summary>
        public string Code
        {
            get { return this.m_ThreeLettersISO; }
        }

        /// <summary>
        /// 国家二字符代码
        /// </summary>
        public string Code2Letters
        {
            get { return this.m_TwoLetterISO; }
        }

        /// <summary>
        /// Shared by all callers and stays null until AllCountries is first read. After that it is
        /// filled once and never rebuilt.
        /// </summary>
        private static List<Country> m_Countries;

        /// <summary>
        /// 获得系统所有国家数组
        /// </summary>
        /// <returns>由注册到系统的所有国家组成的列表</returns>
        public static Country[] AllCountries
        {
            get
            {
                if (m_Countries != null)
                {
                    // Returns a new array each time, so a caller that edits the result cannot
                    // change the cached list.
                    return m_Countries.ToArray();
                }

                m_Countries = new List<Country>();

                // Each culture can map to a region. Several cultures that share one region produce
                // the same country, which the duplicate check below removes.
                foreach (CultureInfo culture in CultureInfo.GetCultures(CultureTypes.SpecificCultures 
                    |  CultureTypes.InstalledWin32Cultures )) //NOTE: 这个地方不加这个选项全国家列表始终载入不了.
                {
                    // A culture whose LCID cannot produce a RegionInfo throws. The empty catch
                    // then skips that culture and the loop continues.
                    try
                    {
                        if (culture.IsNeutralCulture == false)
                        {
                            RegionInfo region = new RegionInfo(culture.LCID);
                            Country country = new Country(region.EnglishName, region.ThreeLetterISORegionName, region.TwoLetterISORegionName);
                            // Contains uses the Equals override, which compares only three-letter
                            // codes. For example, fr-CH and de-CH both give CHE, so only the
                            // country built from the first of them is kept.
                            if (!m_Countries.Contains(country))
                            {
                                m_Countries.Add(country);
                            }
                        }
                    }
                    catch
                    {
                    }
                }

                return m_Countries.ToArray();
            }
        }

        /// <summary>
        /// 将Iso2中对应的替换为Iso3中的对应国家.
        /// </summary>
        public static string Convert2LetterCodeTo3LetterCode(string code)
        {
            // Only strings of exactly two characters are looked up. Null, "" or a three-letter
            // value such as "USA" come back unchanged, as does a two-letter code with no match.
            if (code == null || code.Length != 2)
            {
                return code;
            }

            // Passing true skips the three-letter pass, so a two-character input is compared only
            // against two-letter codes.
            Country c = Parse(code, true);

            if (c != null)
            {
                return c.Code;
            }

            return code;
        }

        /// <summary>
        /// 通过国家字符串获得国家对象.
        /// </summary>
        /// <param name="code">国家代码</param>
        /// <returns>可能是三字符国家代码也可能是二字符国家代码.</returns>
        public static Country Parse(string code)
        {
            return Parse(code, false);
        }

        /// <summary>
        /// 通过国家字符串获得国家对象.
        /// </summary>
        /// <param name="code">国家代码</param>
        /// <param name="twoLetterOnly">指定是二字符还是三字符</param>
        public static Country Parse(string code, bool twoLetterOnly)
        {
            if (code == null)
            {
                return null;
            }

            // When both passes run, a three-letter match is returned before any two-letter code is
            // checked. The first match in list order wins.
            if (twoLetterOnly == false)
            {
                foreach (Country c in AllCountries)
                {
                    // Both sides are lowered with the current culture before comparing, which
                    // makes the match case-insensitive.
                    if (c.m_ThreeLettersISO.ToLower() == code.ToLower())
                    {
                        return c;
                    }
                }
            }

            foreach (Country c in AllCountries)
            {
                if (c.m_TwoLetterISO.ToLower() == code.ToLower())
                {
                    return c;
                }
            }

            return null;
        }

        /// <summary>
        /// 获得当前系统设置 FOR CLIENT AGENT.
        /// </summary>
        public static Country DefaultCountry
        {
            get 
            {
                try
                {
                    // Any failure to build the region returns null through the catch. Parse also
                    // returns null if the region's code is not in the cached list.
                    RegionInfo region = new RegionInfo(CultureInfo.CurrentCulture.LCID);

                    return Country.Parse(region.ThreeLetterISORegionName);
                }
                catch
                {
                    return null;
                }
            }
        }

        #region Object Method Overrides

        /// <summary>
        /// 检查对象是否相等
        /// </summary>
        /// <param name="obj">要检查的对象</param>
        /// <returns>是否相等</returns>
        public override bool Equals(object obj)
        {
            Country other = obj as Country;

            if (other == null)
            {
                return false;
            }

            // Two countries are equal when their three-letter codes match, whatever their names or
            // two-letter codes.
            return other.m_ThreeLettersISO == this.m_ThreeLettersISO;
        }

        /// <summary>
        /// 计算HASH值
        /// </summary>
        /// <returns>HASH值</returns>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// 转换为字符串
        /// </summary>
        /// <returns>国家代码</returns>
        public override string ToString()
        {
            // Returns the English region name, not a code.
            return this.m_EnglishName;
        }

        #endregion

        private string m_EnglishName;
        private string m_ThreeLettersISO;
        private string m_TwoLetterISO;
    }
}
