/*
 * Declares a configuration section whose PasswdPolicy element holds key/value entries, plus an
 * indexer that returns the value stored for a key, or null when the key is absent.
 */
using System.Configuration;

namespace Evnevo.Security
{
	internal class SrPasswdPolicyConfigSectionHandler : ConfigurationSection
	{
		[ConfigurationProperty("PasswdPolicy")]
		public SrPasswdPolicyConfigSection PasswdPolicy
		{
			get { return base["PasswdPolicy"] as SrPasswdPolicyConfigSection; }
		}
	}
	
	internal class SrPasswdPolicyConfigSection : ConfigurationElementCollection
	{
		public override ConfigurationElementCollectionType CollectionType
		{
			// AddRemoveClearMap lets the configuration file use add, remove and clear child
			// elements for this collection.
			get { return ConfigurationElementCollectionType.AddRemoveClearMap; }
		}
		
		protected override object GetElementKey(ConfigurationElement element)
		{
			// Entries are identified and looked up by their key attribute.
			return ((SrPasswdPolicyConfigSectionElement)element).Key;
		}
		
		protected override ConfigurationElement CreateNewElement()
		{
			return new SrPasswdPolicyConfigSectionElement();
		}
		
		public string this[string key]
		{
			get
			{
				var el = BaseGet(key) as SrPasswdPolicyConfigSectionElement;
				return el != null ? el.Value : null;
			}
		}
	}
	
	internal class SrPasswdPolicyConfigSectionElement : ConfigurationElement
	{
		[ConfigurationProperty("key")]
		public string Key
		{
			get { return (string)this["key"]; }
			set { this["key"] = value; }
		}
		
		[ConfigurationProperty("value")]
		public string Value
		{
			get { return (string)this["value"]; }
			set { this["value"] = value; }
		}
	}
}
