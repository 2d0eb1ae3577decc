using System;
using System.Web;
using System.Web.Services;
using System.Web.UI;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using draravo.com.norberia.www;

namespace syrerio
{
    /// <summary>
    /// The ServiceUpdate class is a type that can be used for issuing an update to a dynamic dns service.
    /// This class reads the service definition and configuration files to determine how to communicate
    /// with the update server, issues the update request, checks the response to verify the update was
    /// successful, and records status to the associated config file.
    /// </summary>
    public class ServiceUpdate
    {
        public string ServiceName;
        /// <summary>
        /// Represents the configuration file defining the service before issuing an update to the service.
        /// </summary>
        public string ServiceFileName;
        public string ConfigFileName;
        public string UpdateIP;
        public string Report;

        private ServiceConfig oServiceConfig;
        private ServiceDefinition oServiceDef;
        private string ReportStart = "";
        private string ReportEnd = "";

        public ServiceUpdate()
        {}

        public ServiceUpdate(string serviceName, string serviceFileName, string configFileName, string updateIP)
        {
            ServiceName = serviceName;
            ServiceFileName = serviceFileName;
            ConfigFileName = configFileName;
            UpdateIP = updateIP;
        }

        /// <summary>
        /// Builds the update URL, sends it, matches the reply against success then failure
        /// patterns, and saves status. Returns true only on a success match; a load failure returns
        /// false and saves nothing.
        /// </summary>
        public bool Update(bool GoOnline)
        {
            if (ServiceName.Length <= 0)
                throw new Exception("Must specify a service before calling ServiceUpdate.Update");

            oServiceDef = new ServiceDefinition(ServiceFileName);
            oServiceDef.Name = ServiceName;
            if (!oServiceDef.Load())
            {
                System.Console.WriteLine("Unable to load serviceDef");
                Utils.WriteLog("Unable to load service definition for " + ServiceFileName);
                return false;
            }

            oServiceConfig = new ServiceConfig(ConfigFileName);
            if (!oServiceConfig.Load(ServiceName))
            {
                System.Console.WriteLine("Unable to load serviceConfig");
                Utils.WriteLog("Unable to load service config for " + ServiceName);
                return false;
            }

            string sURL = oServiceDef.ServicePath; 
            if (!sURL.ToLower().StartsWith("http://") && !sURL.ToLower().StartsWith("https://"))
                sURL = "http://" + sURL;
            // A path of only a host gets its "/", so the port goes in before it.
            if (sURL.IndexOf("/",8) < 0)
                sURL += "/";
            if (oServiceDef.ServicePort.Trim() != "" && oServiceDef.ServicePort.Trim() != "80")
                sURL = sURL.Substring(0,sURL.IndexOf("/",8)) + ":" + oServiceDef.ServicePort + sURL.Substring(sURL.IndexOf("/",8));

            // Adds "?" only when there is no query yet; attributes are then joined by "&" with
            // none after the last.
            if (sURL.IndexOf("?") < 0)
                sURL += "?";
            // go online - lets expand our attributes
            if (GoOnline)
            {
                for (int n = 0; n < oServiceDef.OnlineAttributes.Count; n++)
                {
                    sURL += oServiceDef.OnlineAttributes[n].Name + "=" + ExpandTokens(oServiceDef.OnlineAttributes[n].value);
                    if (n < (oServiceDef.OnlineAttributes.Count-1))
                        sURL += "&";
                }
            }
            else
            {
                for (int n = 0; n < oServiceDef.OffLineAttributes.Count; n++)
                {
                    sURL += HttpUtility.UrlEncode(oServiceDef.OffLineAttributes[n].Name) + "=" + ExpandTokens(oServiceDef.OffLineAttributes[n].value);
                    if (n < (oServiceDef.OffLineAttributes.Count-1))
                        sURL += "&";
                }
            }

            // The password is masked in its URL-encoded form, since that is how ExpandTokens put
            // it into the URL.
            System.Console.WriteLine("EXPANDED SERVICE URL: " + (string.IsNullOrEmpty(oServiceConfig.password) ? sURL : sURL.Replace(HttpUtility.UrlEncode(oServiceConfig.password), "****")));
            
            // issue update
            oServiceConfig.failRetry = false;
            Report = null;
            // failRetry and Report were cleared just above, so failRetry ends true only from a
            // matching "retry" failure or an unknown failure.
            string sInfo = syrerio.NetworkServices.GetWebPage(sURL, oServiceConfig.username, oServiceConfig.password);
            string sResult;
            // An empty reply, or one without the result section, becomes "ERROR", which is matched
            // like any other result and otherwise ends as an unknown failure.
            if (sInfo.Length > 0)
                sResult = this.GetSection(sInfo, oServiceDef.ResultsSearchStart, oServiceDef.ResultsSearchEnd) ?? "ERROR";
            else
                sResult = "ERROR";
                

            // Success patterns are tried in order and the first match wins. Matching is
            // case-insensitive, and patterns may hold tokens such as %ip%.
            bool results = false;
            // read expected results
            for (int n=0; n<oServiceDef.SuccessResults.Count; n++)
            {
                // look for success
                if (sResult.ToLower().IndexOf(ExpandTokens(oServiceDef.SuccessResults[n].Value.ToLower()))>=0)
                {
                    Report = oServiceDef.SuccessResults[n].Description;
                    ReportStart = oServiceDef.SuccessResults[n].ReportStart;
                    ReportEnd = oServiceDef.SuccessResults[n].ReportEnd;
                    if (ReportStart.Trim()!= "" && ReportEnd.Trim() != "")
                        Report = this.GetSection(sInfo, ReportStart, ReportEnd);

                    results = true;
                    break;
                }
            }
            // failed
            if (!results)
            {
                // No break: every failure pattern is checked, the last match sets Report, and any
                // "retry" match keeps failRetry set.
                for (int n=0; n<oServiceDef.FailedResults.Count; n++)
                {
                    // look for failure
                    if (sResult.ToLower().IndexOf(ExpandTokens(oServiceDef.FailedResults[n].Value.ToLower()))>=0)
                    {
                        Report = oServiceDef.FailedResults[n].Description;
                        ReportStart = oServiceDef.FailedResults[n].ReportStart;
                        ReportEnd = oServiceDef.FailedResults[n].ReportEnd;
                        if (oServiceDef.FailedResults[n].Action.ToLower() == "retry")
                            oServiceConfig.failRetry = true;
                        if (ReportStart.Trim()!= "" && ReportEnd.Trim() != "")
                            Report = this.GetSection(sInfo, ReportStart, ReportEnd);
                    }
                }
                // With no description found, the raw result is reported and the failure is always
                // marked for retry.
                if (Report == null || Report.Trim().Length == 0)
                {
                    Report = "Unknown update failure: " + sResult;
                    oServiceConfig.failRetry = true;
                } 
                oServiceConfig.status = "failed";
            }
            else
            {
                // lastIP moves only on success, so after a failure it still holds the last IP the
                // service accepted.
                oServiceConfig.lastIP = UpdateIP;
                oServiceConfig.status = "success";
            }

            oServiceConfig.lastReport = Report;
            oServiceConfig.lastUpdate = System.DateTime.Now;

            oServiceConfig.Save();

            return results;
        }

        private string ExpandTokens(string sData)
        {
            // Replaces every %name% token. %ip% goes in as is; username, password and other names,
            // which come from the config attributes, are URL-encoded.
            string sRes = sData;
            string pattern = "%[^%]*%";
            foreach(Match m in Regex.Matches(sData, pattern))
            {
                // shortcut to ip
                if (m.Value.ToLower() == "%ip%")
                {
                    sRes = sRes.Replace(m.Value, UpdateIP);
                }
                // shortcut to username
                else if (m.Value.ToLower() == "%username%")
                {
                    sRes = sRes.Replace(m.Value, HttpUtility.UrlEncode(oServiceConfig.username));
                }
                // shortcut to password
                else if (m.Value.ToLower() == "%password%")
                {
                    sRes = sRes.Replace(m.Value, HttpUtility.UrlEncode(oServiceConfig.password));
                }
                // lookup attributes for value
                else 
                {
                    // Strips the percent signs, so %host% looks up the attribute host.
                    _Attribute curAttr = oServiceConfig.Attributes.FindByName(m.Value.Substring(1,m.Value.Length-2));
                    sRes = sRes.Replace(m.Value, HttpUtility.UrlEncode(curAttr.value));
                }
            } 

            return sRes;
        }

       private string GetSection(string sData, string start, string end)
       {
            // The end offset is searched from the start offset on; null when the end is not after
            // the start.
            int offset1, offset2;
            // find stop points
            offset1 = GetReferencedRange(sData, start, 0);
            offset2 = GetReferencedRange(sData, end, offset1);
            if ((offset2-offset1)  > 0)
            {
                return sData.Substring(offset1, offset2-offset1);
            }
            else
                return null;
        }

        private int GetReferencedRange(string sData, string section, int offset)
        {
            // Applies comma-separated commands left to right, each moving offset. A command is a
            // target (top, bottom, row_N, chr_N, startofrow, endofrow or a reference name),
            // optionally preceded by a relationship and "#".
            int x = 0;
            int y = 0;

            string[] references = section.Split(new char[] {','});
            
            foreach (string sec in references)
            {
                section = sec.ToLower().Trim();
                string relationship = "";
                if (section.IndexOf("#")>0)
                    relationship = section.Substring(0, section.IndexOf("#"));
                string subsection = "";
                // reference only 
                if (relationship == "")
                    subsection = section;
                // or with delta
                else
                    subsection = section.Substring(section.IndexOf("#")+1);
                // offset commands
                // start of document
                if (subsection == "top")
                {
                    if (relationship == "after")
                        offset = 1;
                    if (relationship == "" || relationship == "upto")
                        offset = 0;
                }
                // end of document
                if (subsection == "bottom")
                    offset = sData.Length;
                // go forward a number of rows
                if (subsection.IndexOf("row_") > -1)
                {
                    // row_3 moves three rows forward; "after" moves one more. A non-numeric count
                    // throws.
                    x = int.Parse(subsection.Substring(4));
                    if (relationship == "after")
                        x = x + 1;
                    offset = this.findRow(offset, x, sData);
                    if (offset > sData.Length)
                        offset = sData.Length;
                    if (offset < 0)
                        offset = 0;
                }
                // go forward a number of characters
                if (subsection.IndexOf("chr_") > -1)
                {
                    // chr_5 moves five characters; "after" moves six. The result is clamped to the
                    // data.
                    y = int.Parse(subsection.Substring(4));
                    if (relationship == "after")
                        offset = offset + y + 1;
                    else
                        offset = offset + y;
                    if (offset > sData.Length)
                        offset = sData.Length;
                    if (offset < 0)
                        offset = 0;
                }
                // back up to the nearest
                if (subsection == "startofrow")
                {
                    offset = sData.LastIndexOf(Environment.NewLine, offset);
                    if(offset < 0)
                        offset = 0;
                    if (relationship == "after")
                        offset++;
                }
                if (subsection == "endofrow")
                {
                    offset = sData.IndexOf(Environment.NewLine, offset);
                    if (offset < 0)
                        offset = sData.Length;
                }

                // lookup section definitions
                _Reference curRef = oServiceDef.References.FindByName(subsection);
                // A reference name jumps to its text in the lowercased reply. "after" searches
                // from the current offset and lands past the text; otherwise the search starts at
                // the top and a miss gives the data length.
                if (curRef.Name != null)
                {
                    if (offset == -1)
                        offset = 0;
                    if (relationship == "after")
                    {
                        offset = sData.ToLower().IndexOf(curRef.value,offset) + curRef.value.Length;
                        if (offset == curRef.value.Length - 1)
                            offset = sData.Length;
                    }                        
                    else 
                    {
                        offset = sData.ToLower().IndexOf(curRef.value);
                        if (offset == -1)
                            offset = sData.Length;
                    }
                }
            }
            return offset;
       }

        /// <summary>
        /// Function to find the offset of the specified row, within the provided data stream starting at the specified offset.
        /// Positive values move forward and negative values move backwards.
        /// </summary>
        /// <param name="offset">The starting point to begin the search.  Rows are defined by the existance of the characters \r\n</param>
        /// <param name="rowskip">The number of rows to move forwards (if positive) or backwards (if negative) from the specified offset.</param>
        /// <param name="sData">The source string of data, from which the offset is calculated.</param>
        /// <returns>The offset of the beginning of the desired row.</returns>
        public int findRow(int offset, int rowskip, string sData)
        {
            // A skip of zero returns 0, the start of the data, not the given offset.
            if (rowskip == 0)
                return 0;

            int curOffset = offset;
            // A negative offset, such as -1 from an earlier miss, starts at the top.
            if (curOffset < 0) curOffset = 0;

            // read forward
            if (rowskip > 0)
            {
                for (int n = 1; n <= rowskip; n++)
                {
                    curOffset = sData.IndexOf(Environment.NewLine, curOffset);
                    if (curOffset == -1) break;
                    curOffset += Environment.NewLine.Length;
                }
                if (curOffset == -1)
                    return sData.Length;
                else
                    return curOffset;
            }
            else
            {
                for (int n = 1; n <= Math.Abs(rowskip); n++)
                {
                    curOffset =  sData.LastIndexOf(Environment.NewLine, curOffset);
                    if (curOffset == -1) break;
                    curOffset--;
                }
                // Going back, -1 means there were fewer rows than asked.
                if (curOffset == -1)
                    return curOffset;
                else
                    return curOffset + 1 + Environment.NewLine.Length;
            }

        }
    }
}
