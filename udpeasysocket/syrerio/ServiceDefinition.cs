/*
 * Loads a service definition from its own XML file, rooted at /service, into public fields and a
 * set of small list classes. The constructor only stores the path and creates empty lists. Load
 * then reads, in order: header fields, attribute definitions with their options, online and
 * offline name/value pairs, the two result markers, success and failed result patterns, and
 * references. Load adds to the lists without clearing them first. Each list class wraps an
 * ArrayList with the same bounds-checked indexer, and _ServiceDefAttributes can also be searched
 * by name.
 */
using System;
using System.Xml;

namespace syrerio
{
	public class ServiceDefinition
	{
		/// <summary>
		/// Path read by Load. It is set only in the constructor.
		/// </summary>
		private string _DefFileName;

		public _ServiceDefAttributes ServiceAttributes;

		public _OnlineAttributes OnlineAttributes;
		public _OfflineAttributes OffLineAttributes;
		public _SuccessResults SuccessResults;
		public _FailedResults FailedResults;
		public _References References;

		public string Name;
		public string Author;
		public string Version;
		public string Support;
		public string Web;
		public string ServicePath;
		public string ServicePort;
		public string BackupServicePath;
		public string BackupServicePort;
		public string ResultsSearchStart;
		public string ResultsSearchEnd;

		public ServiceDefinition(string sFileName)
		{
			_DefFileName = sFileName;

			this.ServiceAttributes = new _ServiceDefAttributes();
			this.OnlineAttributes = new _OnlineAttributes();
			this.OffLineAttributes = new _OfflineAttributes();
			this.SuccessResults = new _SuccessResults();
			this.FailedResults = new _FailedResults();
			this.References = new _References();
		}

		/// <summary>
		/// Returns true once every section has been read. Header elements are optional and are
		/// skipped when absent. Other elements are required, such as the children of attributes and
		/// results and the two result markers, and a missing one throws. The error is written to
		/// the console and false is returned, while sections already read stay in their lists.
		/// </summary>
		public bool Load()
		{
			XmlNode xn;
			XmlNodeList serviceAttributeNodes;
			XmlNodeList onlineAttributesNodes;
			XmlNodeList offlineAttributesNodes;
			XmlNodeList successResultsNodes;
			XmlNodeList failedResultsNodes;
			XmlNodeList referenceNodes;

			XmlDocument XmlDoc = new XmlDocument();

			try
			{
				XmlDoc.Load(_DefFileName);

				xn = XmlDoc.SelectSingleNode("/service/name");
				if(xn != null) {Name = xn.InnerText;}

				xn = XmlDoc.SelectSingleNode("/service/author");
				if(xn != null) {Author = xn.InnerText;}

				xn = XmlDoc.SelectSingleNode("/service/support");
				if(xn != null) {Support = xn.InnerText;}

				xn = XmlDoc.SelectSingleNode("/service/version");
				if(xn != null) {Version = xn.InnerText;}

				xn = XmlDoc.SelectSingleNode("/service/web");
				if(xn != null) {Web = xn.InnerText;}

				xn = XmlDoc.SelectSingleNode("/service/config/servicePath");
				if(xn != null) {ServicePath = xn.InnerText;}

				xn = XmlDoc.SelectSingleNode("/service/config/servicePort");
				if(xn != null) {ServicePort = xn.InnerText;}

				// load service attributes
				serviceAttributeNodes = XmlDoc.SelectNodes("/service/attributes/attribute");

				// Each attribute needs name, description and type children. A missing one throws
				// and ends Load.
				for(int i = 0; i <= serviceAttributeNodes.Count - 1; i++)
				{
					_ServiceDefAttribute newAttribute = new _ServiceDefAttribute();
					newAttribute.Name = serviceAttributeNodes[i].SelectSingleNode("name").InnerText;
					newAttribute.Description = serviceAttributeNodes[i].SelectSingleNode("description").InnerText;
					newAttribute.Type = serviceAttributeNodes[i].SelectSingleNode("type").InnerText;
	
					this.ServiceAttributes.Add(newAttribute);

					// load options
					XmlNodeList options = serviceAttributeNodes[i].SelectNodes("options/option");
					for (int j = 0; j <= options.Count - 1; j++)
					{
						_ServiceDefOption newOption = new _ServiceDefOption();
						newOption.Name = options[j].SelectSingleNode("name").InnerText;
						newOption.Description = options[j].SelectSingleNode("description").InnerText;

						// The default XML attribute is optional, and its absence means false.
						// Boolean.Parse accepts true or false in any letter case and throws on
						// other text, which makes Load return false.
						if (options[j].Attributes["default"] != null)
						{
							newOption.IsDefault = Boolean.Parse(options[j].Attributes["default"].InnerText);
						}
						else
						{
							newOption.IsDefault = false;
						}

						// This relies on ServiceAttributes being empty when Load starts, as it is
						// after the constructor, so that index i is the attribute added just
						// above.
						this.ServiceAttributes[i].Options.Add(newOption);
					}
            
				}

				// load online attributes
				onlineAttributesNodes = XmlDoc.SelectNodes("/service/online/attributes/attribute");

				// Each online pair needs both name and value children.
				for(int i = 0; i <= onlineAttributesNodes.Count - 1; i++)
				{
					_OnlineAttribute newAttribute = new _OnlineAttribute();
					newAttribute.Name = onlineAttributesNodes[i].SelectSingleNode("name").InnerText;
					newAttribute.value = onlineAttributesNodes[i].SelectSingleNode("value").InnerText;
	
					this.OnlineAttributes.Add(newAttribute);
					
				}

				// load off-line attributes
				offlineAttributesNodes = XmlDoc.SelectNodes("/service/offline/attributes/attribute");

				// Offline pairs follow the same rule as the online ones: both name and value must
				// be present.
				for(int i = 0; i <= offlineAttributesNodes.Count - 1; i++)
				{
					_OfflineAttribute newAttribute = new _OfflineAttribute();
					newAttribute.Name = offlineAttributesNodes[i].SelectSingleNode("name").InnerText;
					newAttribute.value = offlineAttributesNodes[i].SelectSingleNode("value").InnerText;
	
					this.OffLineAttributes.Add(newAttribute);
					
				}

				//load result clue preceeding and following the IP address
				ResultsSearchStart = XmlDoc.SelectSingleNode("/service/results/valueSearchStart").InnerText;
				// Neither marker is null-checked, so a definition lacking either
				// results/valueSearchStart or valueSearchEnd fails here. Its success, failed and
				// reference sections are then never read.
				ResultsSearchEnd = XmlDoc.SelectSingleNode("/service/results/valueSearchEnd").InnerText ;

				// load success results
				successResultsNodes = XmlDoc.SelectNodes("/service/results/success/result");

				for(int i = 0; i <= successResultsNodes.Count - 1; i++)
				{
					_SuccessResult newResult = new _SuccessResult();
					newResult.Description = successResultsNodes[i].SelectSingleNode("description").InnerText;
					newResult.Value = successResultsNodes[i].SelectSingleNode("value").InnerText;
					
					// reportstart and reportend are optional. For entries built here they default
					// to the empty string rather than null.
					if (successResultsNodes[i].SelectSingleNode("reportstart") != null)
					{
						newResult.ReportStart = successResultsNodes[i].SelectSingleNode("reportstart").InnerText;
					}
					else
					{
						newResult.ReportStart = "";
					}

					if (successResultsNodes[i].SelectSingleNode("reportend") != null)
					{
						newResult.ReportEnd = successResultsNodes[i].SelectSingleNode("reportend").InnerText;
					}
					else
					{
						newResult.ReportEnd = "";
					}					

					this.SuccessResults.Add(newResult);
				}

				// load failed results
				failedResultsNodes = XmlDoc.SelectNodes("/service/results/failed/result");

				for(int i = 0; i <= failedResultsNodes.Count - 1; i++)
				{
					_FailedResult newResult = new _FailedResult();
					newResult.Description = failedResultsNodes[i].SelectSingleNode("description").InnerText;
					newResult.Value = failedResultsNodes[i].SelectSingleNode("value").InnerText;
					
					if (failedResultsNodes[i].SelectSingleNode("reportstart") != null)
					{
						newResult.ReportStart = failedResultsNodes[i].SelectSingleNode("reportstart").InnerText;
					}
					else
					{
						newResult.ReportStart = "";
					}

					if (failedResultsNodes[i].SelectSingleNode("reportend") != null)
					{
						newResult.ReportEnd = failedResultsNodes[i].SelectSingleNode("reportend").InnerText;
					}
					else
					{
						newResult.ReportEnd = "";
					}

					// action is optional as well and likewise becomes the empty string.
					if (failedResultsNodes[i].SelectSingleNode("action") != null)
					{
						newResult.Action = failedResultsNodes[i].SelectSingleNode("action").InnerText;
					}
					else
					{
						newResult.Action = "";
					}

					this.FailedResults.Add(newResult);
				}

				// load references
				referenceNodes = XmlDoc.SelectNodes("/service/references/reference");

				for(int i = 0; i <= referenceNodes.Count - 1; i++)
				{
					_Reference newReference = new _Reference();

					// Unlike the other sections, both children of a reference are optional. A
					// reference with neither still gets an entry holding two empty strings.
					if (referenceNodes[i].SelectSingleNode("name") != null)
					{
						newReference.Name = referenceNodes[i].SelectSingleNode("name").InnerText;
					}
					else
					{
						newReference.Name = "";
					}

					if (referenceNodes[i].SelectSingleNode("value") != null)
					{
						newReference.value = referenceNodes[i].SelectSingleNode("value").InnerText;
					}
					else
					{
						newReference.value = "";
					}

					this.References.Add(newReference);
				}

				return true;
			}
			catch(System.Exception e)
			{
				Console.WriteLine(e.ToString());
				return false;
			}
		} // end Load
	} // end class def

	// support classes
	public class _ServiceDefAttributes
	{
		/// <summary>
		/// Find sorts this store in place, so positions seen through the indexer can change after a
		/// Find call.
		/// </summary>
		protected System.Collections.ArrayList data = new System.Collections.ArrayList();

		public _ServiceDefAttributes()
		{
		}

		/// <summary>
		/// Get accepts 0..Count-1 and throws otherwise. Set replaces within that range, appends
		/// when idx equals Count, and throws for anything else. The list classes below follow the
		/// same rules.
		/// </summary>
		public _ServiceDefAttribute this[int idx]
		{
			get
			{
				if(idx > -1 && idx < data.Count)
				{
					return (_ServiceDefAttribute)data[idx];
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

		public void Add(_ServiceDefAttribute Attribute)
		{
			data.Add(Attribute);
		}

		public void RemoveAt(int idx) 
		{
			data.RemoveAt(idx);
		}

		/// <summary>
		/// Sorts the list by Name, then binary-searches it with a probe that holds only Name, the
		/// one field CompareTo looks at. Returns the match, or null when none is found, whereas the
		/// FindByName methods return a blank record instead. When names are duplicated, any one of
		/// the matches may be returned.
		/// </summary>
		public _ServiceDefAttribute Find(string Name)
		{
			data.Sort();
			
			_ServiceDefAttribute attr = new _ServiceDefAttribute();
			attr.Name = Name;

			int idx = data.BinarySearch(attr);

			if (idx >= 0)
			{
				return (_ServiceDefAttribute)data[idx];
			}
			else
			{
				return null;
			}
		}
	}

	public class _ServiceDefAttribute : System.IComparable
	{
		public _ServiceDefAttribute()
		{
		}

		/// <summary>
		/// Compares by Name alone using String.Compare, which is case-sensitive and orders a null
		/// Name before any string. An argument of any other type throws InvalidCastException at the
		/// cast.
		/// </summary>
		int System.IComparable.CompareTo(object obj)
		{
			return String.Compare(this.Name, ((_ServiceDefAttribute)obj).Name);
		}

		public string Name;
		public string Description;
		public string Type;
		/// <summary>
		/// Each attribute owns its own options list, created along with the attribute and filled by
		/// ServiceDefinition.Load.
		/// </summary>
		public _ServiceDefOptions Options = new _ServiceDefOptions();
	}

	public class _ServiceDefOptions
	{
		public _ServiceDefOptions()
		{
		}

		public _ServiceDefOption this[int idx]
		{
			get
			{
				if(idx > -1 && idx < data.Count)
				{
					return (_ServiceDefOption)data[idx];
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

		public void Add(_ServiceDefOption Option)
		{
			data.Add(Option);
		}

		public void RemoveAt(int idx) 
		{
			data.RemoveAt(idx);
		}

		/// <summary>
		/// Although declared last, this field is initialised when the object is created, before any
		/// member can use it.
		/// </summary>
		protected System.Collections.ArrayList data = new System.Collections.ArrayList();
	}

	public class _ServiceDefOption
	{
		public _ServiceDefOption()
		{
		}
		
		/// <summary>
		/// Anything that turns an option into text gets its Description rather than its Name.
		/// </summary>
		public override string ToString()
		{
			return Description;
		}
		public string Name;
		public string Description;
		public bool IsDefault;
	}

	public class _OnlineAttributes
	{
		protected System.Collections.ArrayList data = new System.Collections.ArrayList();

		public _OnlineAttributes()
		{
		}

		public _OnlineAttribute this[int idx]
		{
			get
			{
				if(idx > -1 && idx < data.Count)
				{
					return (_OnlineAttribute)data[idx];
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

		public void Add(_OnlineAttribute Attribute)
		{
			data.Add(Attribute);
		}

		public void RemoveAt(int idx) 
		{
			data.RemoveAt(idx);
		}
	}

	/// <summary>
	/// One name/value pair from /service/online/attributes. Both fields are set whenever Load
	/// builds an entry.
	/// </summary>
	public class _OnlineAttribute
	{
		public _OnlineAttribute()
		{
		}

		public string Name;
		public string value;
	}

	public class _OfflineAttributes
	{
		protected System.Collections.ArrayList data = new System.Collections.ArrayList();

		public _OfflineAttributes()
		{
		}

		public _OfflineAttribute this[int idx]
		{
			get
			{
				if(idx > -1 && idx < data.Count)
				{
					return (_OfflineAttribute)data[idx];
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

		public void Add(_OfflineAttribute Attribute)
		{
			data.Add(Attribute);
		}

		public void RemoveAt(int idx) 
		{
			data.RemoveAt(idx);
		}
	}

	/// <summary>
	/// One name/value pair from /service/offline/attributes.
	/// </summary>
	public class _OfflineAttribute
	{
		public _OfflineAttribute()
		{
		}

		public string Name;
		public string value;
	} // end

	public class _SuccessResults
	{
		protected System.Collections.ArrayList data = new System.Collections.ArrayList();

		public _SuccessResults()
		{
		}

		public _SuccessResult this[int idx]
		{
			get
			{
				if(idx > -1 && idx < data.Count)
				{
					return (_SuccessResult)data[idx];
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

		public void Add(_SuccessResult Result)
		{
			data.Add(Result);
		}

		public void RemoveAt(int idx) 
		{
			data.RemoveAt(idx);
		}
	}

	/// <summary>
	/// One pattern from /service/results/success. When Load finds no element for ReportStart or
	/// ReportEnd, that field is the empty string, not null.
	/// </summary>
	public class _SuccessResult
	{
		public _SuccessResult()
		{
		}

		public string Value;
		public string Description;
		public string ReportStart;
		public string ReportEnd;
	}

	public class _FailedResults
	{
		protected System.Collections.ArrayList data = new System.Collections.ArrayList();

		public _FailedResults()
		{
		}

		public _FailedResult this[int idx]
		{
			get
			{
				if(idx > -1 && idx < data.Count)
				{
					return (_FailedResult)data[idx];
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

		public void Add(_FailedResult Result)
		{
			data.Add(Result);
		}

		public void RemoveAt(int idx) 
		{
			data.RemoveAt(idx);
		}
	}

	/// <summary>
	/// One pattern from /service/results/failed, with the same fields as _SuccessResult plus
	/// Action.
	/// </summary>
	public class _FailedResult
	{
		public _FailedResult()
		{
		}

		public string Value;
		public string Description;
		public string ReportStart;
		public string ReportEnd;
		public string Action;
	}

	public class _References
	{
		protected System.Collections.ArrayList data = new System.Collections.ArrayList();

		public _References()
		{
		}

		public _Reference this[int idx]
		{
			get
			{
				if(idx > -1 && idx < data.Count)
				{
					return (_Reference)data[idx];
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

		public void Add(_Reference Reference)
		{
			data.Add(Reference);
		}

		public void RemoveAt(int idx) 
		{
			data.RemoveAt(idx);
		}

		/// <summary>
		/// Finds the first reference whose Name matches, compared case-insensitively through
		/// ToLower on both sides. When nothing matches, a new _Reference with null Name and value
		/// is returned and not added to the list. Entries built by Load always have a Name of at
		/// least the empty string, so they cannot throw here, but a null sName throws.
		/// </summary>
		public _Reference FindByName(string sName)
		{
			for(int i = 0; i < data.Count; i++)
			{
				if(((_Reference)data[i]).Name.ToLower() == sName.ToLower())
				{
					return (_Reference)data[i];
				}
			}

			// return blank record if none found)
			_Reference reference = new _Reference();
			return reference;
		}
	}

	/// <summary>
	/// One reference from /service/references. Load sets either field to the empty string when its
	/// child element is missing.
	/// </summary>
	public class _Reference
	{
		public _Reference()
		{
		}

		public string Name;
		public string value;
	}
}
