using System;
using System.Linq;
using System.Configuration;

namespace CommUtils
{
    public class ConfigHelper
    {
        public string GetConfigValueByKey(string key)
        {
            int i = ConfigurationManager.AppSettings.AllKeys.Where(a => a == key).Count();
            if (i == 0)
            {
                return string.Empty;
            }
            return ConfigurationManager.AppSettings[key];            
        }

        public void AddConfigNameValue(string key, string value)
        {
            Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            config.AppSettings.Settings.Add(key,value);
            config.Save();            
        }

        public void EditConfigNameValue(string key, string value)
        {
            Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            config.AppSettings.Settings[key].Value = value;
            config.Save();
        }


    }
}
