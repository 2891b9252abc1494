// Stand-in for the maker's ElredorEPLibrary, which can't be had: reads the passwords from the
// settings file, <Password key="LOGIN">PASSWORD</Password> entries under one root element.
namespace ElredorEPLibrary
{
    using System.Xml.Linq;

    public class ConfigurationManager
    {
        public static readonly ConfigurationManager Instance = new ConfigurationManager();

        private XDocument settings = new XDocument();

        public void Initialize(string path)
        {
            settings = XDocument.Load(path);
        }

        public string PasswordForKey(string key, string defaultValue)
        {
            foreach (var password in settings.Descendants("Password"))
            {
                if ((string) password.Attribute("key") == key)
                {
                    return password.Value;
                }
            }

            return defaultValue;
        }
    }
}
