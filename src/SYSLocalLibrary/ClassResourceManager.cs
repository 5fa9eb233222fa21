using System.Globalization;
using System.Reflection;
using System.Resources;

namespace SYSLocalLibrary
{
    /// <summary>
    /// A resource manager whose look-ups take the culture by its name, such as "en-US".
    /// </summary>
    public class ClassResourceManager : ResourceManager
    {
        public ClassResourceManager(string p_strBaseName, Assembly p_objAssembly)
            : base(p_strBaseName, p_objAssembly)
        {
        }

        public string GetString(string p_strName, string p_strLanguage)
        {
            return GetString(p_strName, CultureInfo.GetCultureInfo(p_strLanguage));
        }
    }
}
