/*
 * Holds the app's key/value settings in a lazily created single instance, which reads every
 * appSettings element of a per-user config file under the application data folder. On first run
 * the file is copied from a template beside the executable. If neither file exists, Settings stays
 * empty and string lookups return their defaults. SetValue changes the in-memory value and writes
 * it into the file's first appSettings element.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Reflection;
using System.Xml;

namespace MiveTo
{
    public class MobileConfiguration
    {
		private static MobileConfiguration _Current;

		public static MobileConfiguration Current
        {
			get 
            {
				if (_Current == null) 
                {
					_Current = new MobileConfiguration();
				}
				return _Current;
			}
		}

        public NameValueCollection Settings;

        private MobileConfiguration()
        {
            this.Settings = new NameValueCollection();
            string scannerPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"Soltetia\BELVERIX");
            // CreateDirectory does nothing when the folder already exists, so this can run on
            // every start.
            Directory.CreateDirectory(scannerPath);
            string configFile = Path.Combine(scannerPath, @"MiveTo.exe.config");
            SysLog.Write(String.Format("configFile={0}", configFile));

            if (!File.Exists(configFile))
            {
                // CodeBase is a URI, so it is turned into a local path before its directory is
                // taken.
                string RootDir = Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath);
                string templatePath = Path.Combine(RootDir, @"MiveTo.exe.config");
                if (!File.Exists(templatePath)) return;
                File.Copy(templatePath, configFile);
            }
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                // With no resolver set, Load does not fetch any external DTD or entity that the
                // file refers to.
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(configFile);
                XmlNodeList nodeList = xmlDoc.GetElementsByTagName("appSettings");
                foreach (XmlNode rootNode in nodeList)
                {
                    foreach (XmlNode node in rootNode.ChildNodes)
                    {
                        try
                        {
                            // Children without key and value attributes, such as XML comments
                            // whose Attributes is null, throw here and are logged and skipped. A
                            // repeated key is not replaced: NameValueCollection joins the values,
                            // so key "a" added with "1" and then "2" reads back as "1,2".
                            this.Settings.Add(node.Attributes["key"].Value, node.Attributes["value"].Value);
                        }
                        catch(Exception)
                        {
                            SysLog.Write(String.Format("xmlDoc node exception - type={0}", node.NodeType));
                            continue;
                        }
                    }
                }
            }
            catch(Exception)
            {
                SysLog.Write(String.Format("xmlDoc exception"));
                return;
            }
            return;
        }

		public string GetValue(string key, string defaultValue)
        {
			// A missing key gives null and so the default; a key that is present with an empty
			// value returns the empty string.
			string returnValue = this.Settings[key];
			if (returnValue == null)
				return defaultValue;
			else
				return returnValue;
		}

        public bool GetValue(string key, bool defaultValue)
        {
            try
            {
                string returnValue = this.Settings[key];
                // Boolean.Parse accepts "true" or "false" in any letter case.
                return returnValue == null ? defaultValue : Boolean.Parse(returnValue);
            }
            catch (Exception)
            {
                return false;
            }
        }

        public void SetValue(string key, string newValue)
        {
            try
            {
                // The indexer replaces every value stored under the key. This happens before the
                // file is read, so the in-memory value changes even when loading or saving the
                // file throws.
                this.Settings[key] = newValue;
                string scannerPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"Soltetia\BELVERIX");
                string configFile = Path.Combine(scannerPath, @"MiveTo.exe.config");
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(configFile);
                XmlNodeList nodeList = xmlDoc.GetElementsByTagName("appSettings");
                foreach(XmlNode rootNode in nodeList)
                {
                    bool found = false;
                    foreach (XmlNode node in rootNode.ChildNodes)
                    {
                        try
                        {
                            if (node.Attributes["key"].Value == key)
                            {
                                node.Attributes["value"].Value = newValue;
                                found = true;
                                break;
                            }
                        }
                        catch(Exception)
                        {
                            SysLog.Write(String.Format("xmlDoc node exception - type={0}", node.NodeType));
                            continue;
                        }
                    }
                    // When no child has the key, a new add element carrying key and value
                    // attributes is appended to this appSettings element.
                    if (!found)
                    {
                        // add new pair
                        XmlNode newNode = xmlDoc.CreateNode(XmlNodeType.Element, "add", "");
                        newNode.Attributes.Append(xmlDoc.CreateAttribute("key"));
                        newNode.Attributes["key"].Value = key;
                        newNode.Attributes.Append(xmlDoc.CreateAttribute("value"));
                        newNode.Attributes["value"].Value = newValue;
                        rootNode.AppendChild(newNode);
                    }
                    xmlDoc.Save(configFile);
                    // Only the first appSettings element is updated and saved; the loop exits
                    // after it.
                    break;
                }
            }
            catch (Exception)
            {
                SysLog.Write(String.Format("xmlDoc exception"));
                return;
            }
        }
	}
}
