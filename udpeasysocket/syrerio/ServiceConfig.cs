/*
 * Reads, writes and deletes one service's settings in a shared XML file laid out as
 * /config/services/service, and collects every service in that file into a list. A ServiceConfig
 * is bound to a file path when it is built. Load fills its public fields from the service element
 * whose name child matches, Save writes them back by updating that element or appending a new one,
 * and Delete removes it. Each call loads and saves the whole file afresh, so nothing is kept
 * between calls. The password is stored encrypted through Crypto with a key that includes the
 * machine name, and ServiceConfigs builds its list by calling ServiceConfig.Load for each service
 * name it finds.
 */
using System;
using System.Xml;
using System.IO;
using System.Windows;
using System.Windows.Forms;
using System.Collections;


namespace syrerio
{
	public class ServiceConfig
	{
		/// <summary>
		/// Path given to the constructor. Load, Save and Delete each open and parse this file again
		/// on every call.
		/// </summary>
		private string _ConfigFileName;

		public string name;
		public string fileName;
		public string description;
		public bool active;
		public string status;
		public string username;
		public string password;
		public DateTime lastUpdate;
		public string lastIP;
		public bool updateAtIPChange;
		public string lastReport;
		public bool failRetry;

		/// <summary>
		/// Name/value pairs that Load reads from the attributes/attribute children and Save writes
		/// back in list order.
		/// </summary>
		public _Attributes Attributes;

		public ServiceConfig(string sFileName)
		{
			_ConfigFileName = sFileName;
			Attributes = new _Attributes();
		}


		// builds a key from some static data
		// used as part of the passwd encryption routine

		private string encryptionKey()
		{
			// Load and Save both pass this same text as the key. It includes
			// Environment.MachineName, so the key differs whenever the file is read under another
			// machine name.
			string Key;

			Key = "DynamicDNSClient" + Environment.MachineName +
                "NETEdition";

			return Key;
		}


  

		/// <summary>
		/// Reads the file, finds the service named sName and copies each child element that is
		/// present into the matching field. A missing child leaves that field with the value it
		/// held before. A missing file throws, because that check sits outside the try. Any later
		/// failure is written to the console and returns false, and fields assigned up to that
		/// point keep their new values. Text that bool.Parse rejects is one such failure.
		/// </summary>
		public bool Load(string sName)
		{
			if(!System.IO.File.Exists(_ConfigFileName))
			{
				throw new System.Exception("During ServiceConfig.Load - Unable to find file: " + _ConfigFileName);
			}
			try
			{
				XmlDocument XmlDoc = new XmlDocument();
				XmlDoc.Load(_ConfigFileName);

				// name is set before the lookup, so it holds sName even when the service is not
				// found and false is returned.
				this.name = sName;

				XmlNode xn = XmlDoc.SelectSingleNode(ServiceXPath(name));

				if(xn == null)
				{
					Console.WriteLine("Could not find service " + sName + " in " + _ConfigFileName);
					return false;
				}

				// assign settings

				// convert from xml to class variables
				name = sName;

				XmlNode xnValue;

				xnValue = xn.SelectSingleNode("filename");
				if(xnValue != null) fileName = xnValue.InnerText;

				xnValue = xn.SelectSingleNode("description");
        
				if(xnValue != null) description = xnValue.InnerText;

				xnValue = xn.SelectSingleNode("active");
				if(xnValue != null) active = bool.Parse(xnValue.InnerText);

				xnValue = xn.SelectSingleNode("status");
				if(xnValue != null) status = xnValue.InnerText;

				xnValue = xn.SelectSingleNode("username");
				if(xnValue != null) username = xnValue.InnerText;


				xnValue = xn.SelectSingleNode("password");
				if(xnValue != null)
				{
					Crypto objCrypto = new Crypto();
					// The stored text is decrypted with the same machine-based key that Save used
					// to encrypt it.
					password = objCrypto.DecryptData(encryptionKey(), xnValue.InnerText);
				}

				xnValue = xn.SelectSingleNode("lastupdate");
				// The text is parsed with the invariant culture that Save writes it in.
				if(xnValue != null) lastUpdate = DateTime.Parse(xnValue.InnerText, System.Globalization.CultureInfo.InvariantCulture);

				xnValue = xn.SelectSingleNode("lastip");
				if(xnValue != null) lastIP = xnValue.InnerText;

				xnValue = xn.SelectSingleNode("updateAtIpChange");
				if(xnValue != null) updateAtIPChange = bool.Parse(xnValue.InnerText);

				xnValue = xn.SelectSingleNode("lastreport");
				if(xnValue != null) lastReport =  xnValue.InnerText;

				xnValue = xn.SelectSingleNode("failretry");
				if(xnValue != null) failRetry =  bool.Parse(xnValue.InnerText);

				// get attributes for service
				XmlNodeList attributeNodes;

				// The list is refilled, so calling Load again does not duplicate attributes.
				Attributes = new _Attributes();
				attributeNodes = xn.SelectNodes("attributes/attribute");
        
				for(int i = 0; i <= attributeNodes.Count - 1; i++)
				{
					_Attribute newAttribute = new _Attribute();
					// Both name and value are required here. If an attribute element lacks either
					// one, SelectSingleNode returns null and the InnerText access throws. Load
					// then returns false with only the earlier attributes in the list.
					newAttribute.name = attributeNodes[i].SelectSingleNode("name").InnerText;
					newAttribute.value = attributeNodes[i].SelectSingleNode("value").InnerText;

					Attributes.Add(newAttribute);
				}

				return true;
			}
			catch(System.Exception e)
			{
				Console.WriteLine(e.ToString());
				return false;
			}
		} // end Load

		/// <summary>
		/// Removes the first service element whose name matches sName, then saves the file. There
		/// is no file existence check here. A missing file is caught like any other error: it is
		/// written to the console and false is returned.
		/// </summary>
		public bool Delete(string sName)
		{
			try
			{
				XmlDocument XmlDoc = new XmlDocument();
				XmlDoc.Load(_ConfigFileName);

				XmlNode xn = XmlDoc.SelectSingleNode(ServiceXPath(sName));

				if(xn == null)
				{
					Console.WriteLine("Could not find service " + sName + " in " + _ConfigFileName);
					return false;
				}

				xn.ParentNode.RemoveChild(xn);

				XmlDoc.Save(_ConfigFileName);

				return true;
			}
			catch(System.Exception e)
			{
				Console.WriteLine(e.ToString());
				return false;
			} 
		} // end Delete

		// The XPath of the service with this name. The name goes in as a string literal, with
		// each apostrophe joined in by concat, so no name can change the query.
		private static string ServiceXPath(string sName)
		{
			// For the name O'Brien, the Replace gives O', "'", 'Brien, and the query tests
			// name=concat('O', "'", 'Brien', ''). The trailing empty argument keeps at least two
			// arguments when the name has no apostrophe, which concat requires.
			return "/config/services/service[name=concat('" + sName.Replace("'", "', \"'\", '") + "', '')]";
		}

		/// <summary>
		/// Writes the current fields to the service element matching name, or creates that element
		/// under /config/services when none exists. It then rebuilds the attributes list and saves
		/// the file. name must be set first, because a null name makes ServiceXPath throw, which is
		/// caught and returns false.
		/// </summary>
		public bool Save()
		{
			if(!System.IO.File.Exists(_ConfigFileName))
			{
				throw new System.Exception("During ServiceConfig.Save - Unable to find file: " + _ConfigFileName);
			}
			try
			{
				XmlNode xn;
				XmlNode xn2;
				XmlNode xn3;
				XmlNode xn4;

				XmlDocument XmlDoc = new XmlDocument();
				XmlDoc.Load(_ConfigFileName);

				xn = XmlDoc.SelectSingleNode(ServiceXPath(name));
				if (xn == null)
				{
					// A new service gets every child in a fixed order, with an empty attributes
					// element placed before lastreport for the loop below to fill. If
					// /config/services does not exist, AppendChild is called on null, which throws
					// and returns false with nothing saved.
					xn2 = XmlDoc.CreateNode(XmlNodeType.Element, "service", null);

					xn = XmlDoc.SelectSingleNode("/config/services").AppendChild(xn2);

					xn2 = XmlDoc.CreateNode(XmlNodeType.Element, "name", null);
					xn2.InnerText = name;
					xn.AppendChild(xn2);

					xn2 = XmlDoc.CreateNode(XmlNodeType.Element, "filename", null);
					xn2.InnerText = fileName;
					xn.AppendChild(xn2);

					xn2 = XmlDoc.CreateNode(XmlNodeType.Element, "description", null);
					xn2.InnerText = description;
					xn.AppendChild(xn2);

					xn2 = XmlDoc.CreateNode(XmlNodeType.Element, "active", null);
					xn2.InnerText = active.ToString();
					xn.AppendChild(xn2);

					xn2 = XmlDoc.CreateNode(XmlNodeType.Element, "status", null);
					xn2.InnerText = status;
					xn.AppendChild(xn2);

					xn2 = XmlDoc.CreateNode(XmlNodeType.Element, "username", null);
					xn2.InnerText = username;
					xn.AppendChild(xn2);

					// encrypt password
					Crypto objCrypto = new Crypto();

					xn2 = XmlDoc.CreateNode(XmlNodeType.Element, "password", null);
					xn2.InnerText = objCrypto.EncryptData(encryptionKey(), password);
					xn.AppendChild(xn2);

					xn2 = XmlDoc.CreateNode(XmlNodeType.Element, "lastupdate", null);
					xn2.InnerText = lastUpdate.ToString(System.Globalization.CultureInfo.InvariantCulture);
					xn.AppendChild(xn2);

					xn2 = XmlDoc.CreateNode(XmlNodeType.Element, "lastip", null);
					xn2.InnerText = lastIP;
					xn.AppendChild(xn2);

					xn2 = XmlDoc.CreateNode(XmlNodeType.Element, "updateAtIpChange", null);
					xn2.InnerText = updateAtIPChange.ToString();
					xn.AppendChild(xn2);

					xn2 = XmlDoc.CreateNode(XmlNodeType.Element, "attributes", null);
					xn.AppendChild(xn2);

					xn2 = XmlDoc.CreateNode(XmlNodeType.Element, "lastreport", null);
					xn2.InnerText = lastReport;
					xn.AppendChild(xn2);

					xn2 = XmlDoc.CreateNode(XmlNodeType.Element, "failretry", null);
					xn2.InnerText = failRetry.ToString();
					xn.AppendChild(xn2);
				}
				else
				{
					// Every child element selected here must already exist. A missing one throws,
					// so nothing is saved and the method returns false.
					xn.SelectSingleNode("name").InnerText = name;
					xn.SelectSingleNode("filename").InnerText = fileName;
					xn.SelectSingleNode("description").InnerText = description;
					xn.SelectSingleNode("active").InnerText = active.ToString();
					xn.SelectSingleNode("status").InnerText = status;
					xn.SelectSingleNode("username").InnerText = username;

					Crypto objCrypto = new Crypto();
					xn.SelectSingleNode("password").InnerText = objCrypto.EncryptData(encryptionKey(), password);
					
					xn.SelectSingleNode("lastupdate").InnerText = lastUpdate.ToString(System.Globalization.CultureInfo.InvariantCulture);
					xn.SelectSingleNode("lastip").InnerText = lastIP;
					xn.SelectSingleNode("updateAtIpChange").InnerText = updateAtIPChange.ToString();
					xn.SelectSingleNode("lastreport").InnerText = lastReport;
					xn.SelectSingleNode("failretry").InnerText = failRetry.ToString();

					// RemoveAll clears the old attribute children so the loop below does not write
					// them a second time.
					xn.SelectSingleNode("attributes").RemoveAll();				
				}

				// Both branches leave an attributes element in place, so xn3 is not null when the
				// loop runs.
				xn3 = xn.SelectSingleNode("attributes");

				for (int i = 0; i <= Attributes.Count - 1; i++)
				{
					xn2 = XmlDoc.CreateNode(XmlNodeType.Element, "attribute", null);
					xn4 = xn3.AppendChild(xn2);

					xn2 = XmlDoc.CreateNode(XmlNodeType.Element, "name", null);
					xn2.InnerText = Attributes[i].name;
					xn4.AppendChild(xn2);

					xn2 = XmlDoc.CreateNode(XmlNodeType.Element, "value", null);
					xn2.InnerText = Attributes[i].value;
					xn4.AppendChild(xn2);
				}

				// The file is written only after every earlier step has succeeded. An exception
				// before this point leaves the file on disk unchanged.
				XmlDoc.Save(_ConfigFileName);
				return true;
			}
			catch(System.Exception e)
			{
				Console.WriteLine(e.ToString());
				return false;
			}
		} // end Save
       
	}

	/// <summary>
	/// A list of _Attribute backed by an ArrayList. The indexer get throws for any index outside
	/// 0..Count-1. The set replaces an entry in that range, appends when idx equals Count, and
	/// throws for any other index.
	/// </summary>
	public class _Attributes
	{
		protected System.Collections.ArrayList data = new System.Collections.ArrayList();

		public _Attributes()
		{
		}

		public _Attribute this[int idx]
		{
			get
			{
				if(idx > -1 && idx < data.Count)
				{
					return (_Attribute)data[idx];
				}
				else
				{
					throw new System.Exception("Index out of range.");
				}
			}
			set
			{
				if(idx > -1 && idx < data.Count)
				{
					data[idx] = value;
				}
				else if (idx == data.Count)
				{
					data.Add(value);
				}
				else
				{
					throw new System.Exception("Index out of range.");
				}
			}
		}

		public int Count
		{
			get
			{
				return data.Count;
			}
		}

		public void Add(_Attribute Attribute)
		{
			data.Add(Attribute);
		}

		public void RemoveAt(int idx) 
		{
			data.RemoveAt(idx);
		}

		/// <summary>
		/// Finds the first entry whose name matches, compared case-insensitively through ToLower on
		/// both sides. An entry with a null name throws. When nothing matches, a new _Attribute
		/// with null name and value is returned without being added, so the result is never null.
		/// </summary>
		public _Attribute FindByName(string sName)
		{
			for(int i = 0; i < data.Count; i++)
			{
				if(((_Attribute)data[i]).name.ToLower() == sName.ToLower())
				{
					return (_Attribute)data[i];
				}
			}

			// return blank record if none found)
			_Attribute attr = new _Attribute();
			return attr;
		}
	}

	public class _Attribute
	{
		public _Attribute()
		{
		}

		public string name;
		public string value;
	}



	/// <summary>
	/// Loads every service in the file during construction. Each entry is a separate ServiceConfig
	/// that reopens the file in its own Load. Because Load looks services up by name, two services
	/// that share a name both receive the first one's settings.
	/// </summary>
	public class ServiceConfigs
	{
		protected System.Collections.ArrayList data = new System.Collections.ArrayList();

		public ServiceConfigs(string sFileName)
		{
			if(!System.IO.File.Exists(sFileName))
			{
				throw new System.Exception("During ServiceConfigs construction - Unable to find file: " + sFileName);
			}
			try
			{
				ServiceConfig service;

				string sName;

				XmlDocument XmlDoc = new XmlDocument();
				XmlDoc.Load(sFileName);
     
				// Then we load the tree, and simply iterate through the <service> tags using the 'selectnodes' method.
				XmlNodeList svcNodes = XmlDoc.SelectNodes("/config/services/service");

				for(int i = 0; i <= svcNodes.Count - 1; i++)
				{
					// A service element without a name child throws at the read below. The catch
					// then ends the loop, so later services are not loaded, while those already
					// added stay in the list.
					service = new ServiceConfig(sFileName);

					// basic config
					sName = svcNodes[i].SelectSingleNode("name").InnerText;

					// A service that fails to load is left out rather than added half filled.
					if(service.Load(sName))
						this.Add(service);
				}
			}
			catch(System.Exception e)
			{
				// load failed
				Console.WriteLine(e.ToString());
			}	
		}

		/// <summary>
		/// Follows the same index rules as _Attributes: get throws outside 0..Count-1, and set
		/// appends when idx equals Count.
		/// </summary>
		public ServiceConfig this[int idx]
		{
			get
			{
				if(idx > -1 && idx < data.Count)
				{
					return (ServiceConfig)data[idx];
				}
				else
				{
					throw new System.Exception("Index out of range.");
				}
			}
			set
			{
				if(idx > -1 && idx < data.Count)
				{
					data[idx] = value;
				}
				else if (idx == data.Count)
				{
					data.Add(value);
				}
				else
				{
					throw new System.Exception("Index out of range.");
				}
			}
		}


		public int Count
		{
			get
			{
				return data.Count;
			}
		}

		public void Add(ServiceConfig sc)
		{
			data.Add(sc);
		}

		public void RemoveAt(int idx) 
		{
			data.RemoveAt(idx);
		}
	}
}
