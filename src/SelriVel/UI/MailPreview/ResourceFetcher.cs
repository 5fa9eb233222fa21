using System;
using System.Linq;
using System.Text;
using System.Reflection;
using SYSLocalLibrary;
using System.Windows.Forms;

namespace SelriVel.UI.MailPreview
{
    class ResourceFetcher
    {
        private string CLASS_NAME = "ResourceFetcher";
        public static ClassResourceManager LocalManager = null;
        
        public ResourceFetcher()
        {
            // The base name is the namespace written twice, for example
            // "SelriVel.UI.MailPreview.SelriVel.UI.MailPreview". Creating any instance replaces
            // the shared static manager.
            LocalManager = new ClassResourceManager(GetType().Namespace + "." + GetType().Namespace, GetType().Assembly);
        }

        /// <summary>
        /// overload of Resource manager getstring function to accespt string as param and fetch corresponding getstring msg from resource file
        /// </summary>
        /// <param name="p_name">name of message to be fetched from resource file</param>
        /// <returns>return error or success message from resource file</returns>
        public string GetString(string p_name)
        {
            string str = LocalManager.GetString(p_name, ResourceMapper.SelectedLanguage);

            // A missing or empty entry falls back to the key itself, so the UI shows the key
            // rather than a blank.
            if (string.IsNullOrEmpty(str))
            {
                return p_name;
            }
            else
            {
                return str;
            }
        }

        public string GetStringValue(string p_name)
        {
            // The name is first mapped to a ResourceMapper field value; an unknown name yields an
            // empty key, and the fallback still returns the name passed in.
            string str = LocalManager.GetString(tryGetFieldValue(p_name), ResourceMapper.SelectedLanguage);

            if (string.IsNullOrEmpty(str))
            {
                return p_name;
            }
            else
            {
                return str;
            }
        }

        /// <summary>
        /// This call gets the value of the named public field defined in ResourceMapper
        /// </summary>
        /// <returns>returns the field value, or an empty string if there is no such field</returns>
        protected virtual string tryGetFieldValue(string p_fieldName)
        {
            ResourceMapper objResourceMapper = null;
            string strValue = string.Empty;
            try
            {
                objResourceMapper = new ResourceMapper();
                // GetField without binding flags finds only public fields, so the constants are
                // found but the private language field is not.
                FieldInfo objFieldInfo = objResourceMapper.GetType().GetField(p_fieldName);
                if (objFieldInfo != null &&
                    string.Equals(p_fieldName, objFieldInfo.Name, StringComparison.OrdinalIgnoreCase))
                {
                    strValue = Convert.ToString(objFieldInfo.GetValue(objResourceMapper));
                }
            }
            catch (Exception ex)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, "tryGetFieldValue", ex);
            }
            finally
            {
                objResourceMapper = null;
            }
            return strValue;
        }

    }
}
