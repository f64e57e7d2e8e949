/*
 * Reads appSettings values through ConfigurationManager, and adds or edits entries by opening the
 * executable's own configuration file, changing its appSettings collection and saving it back to
 * disk. Reads go through the settings already loaded into ConfigurationManager, while writes go
 * through a separately opened Configuration object.
 */
using System;
using System.Linq;

namespace CommUtils
{
    /// <summary>
    /// app.config 文件操作
    /// </summary>
    public class ConfigHelper
    {
        /// <summary>
        /// 根据AppSettings的键，来获取对应的值
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public string GetConfigValueByKey(string key)
        {
            // The match is by whole key.
            var mykey = System.Configuration.ConfigurationManager.AppSettings.AllKeys.Where(a => a == key).Count();
            if (mykey == 0)
            {
                // When no stored key is this key, the caller gets an empty string rather
                // than null.
                return string.Empty;
            }
            else
                return System.Configuration.ConfigurationManager.AppSettings[key];
        }

        /// <summary>
        /// //向AppSettings中新增节点
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void AddConfigNameValue(string key, string value)
        {
            System.Configuration.Configuration config = System.Configuration.ConfigurationManager.OpenExeConfiguration(System.Configuration.ConfigurationUserLevel.None);
            // Changes only the in-memory copy of the opened file; nothing reaches disk until Save
            // below.
            config.AppSettings.Settings.Add(key, value);
            config.Save();
        }

        /// <summary>
        /// 编辑AppSettings节点
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void EditConfigNameValue(string key, string value)
        {
            System.Configuration.Configuration config = System.Configuration.ConfigurationManager.OpenExeConfiguration(System.Configuration.ConfigurationUserLevel.None);
            // The key must already exist, because the indexer yields null for an unknown key and
            // setting Value on it then throws.
            config.AppSettings.Settings[key].Value = value;
            config.Save();
        }
    }
}
