/*
 * Reads a custom configuration section whose unnamed default collection holds key/value entries.
 * The collection creates one element per entry and indexes it by its key. ConfigKeys hands those
 * entries back as declared, leaving callers to interpret each value.
 */
using System.Configuration;

namespace ScanAndReplaceText
{
    /// <summary>
    /// The ResetConfigFilesSection: entries written like appSettings,
    /// &lt;add key="NAME" value="file fragment;section[;section...]" /&gt;
    /// </summary>
    public class ElneLiaurationSectionHandler : ConfigurationSection
    {
        /// <summary>
        /// The empty property name with IsDefaultCollection lets the add entries sit directly
        /// inside the section element, with no wrapper, the way appSettings entries do.
        /// </summary>
        [ConfigurationProperty("", IsDefaultCollection = true)]
        public ElneLiaElementCollection ConfigKeys
        {
            get { return (ElneLiaElementCollection)base[""]; }
        }

        public class ElneLiaElement : ConfigurationElement
        {
            [ConfigurationProperty("key", IsKey = true, IsRequired = true)]
            public string Key
            {
                get { return (string)base["key"]; }
            }

            [ConfigurationProperty("value", IsRequired = true)]
            public string Value
            {
                get { return (string)base["value"]; }
            }
        }

        public class ElneLiaElementCollection : ConfigurationElementCollection
        {
            protected override ConfigurationElement CreateNewElement()
            {
                return new ElneLiaElement();
            }

            protected override object GetElementKey(ConfigurationElement element)
            {
                // Entries are keyed by Key, which IsKey and IsRequired make mandatory; the value
                // string is returned unparsed, so splitting it at semicolons is left to callers.
                return ((ElneLiaElement)element).Key;
            }
        }
    }
}
