/*
 * Compares the running assembly's version with one published in an XML document whose location
 * comes from the UpdateCheckURL app setting. hasNewVersion must run before the other getters,
 * because it is what stores that location in versionCheckerURL. Each getter then reopens and
 * rescans the document through readXmlValue.
 */
using System;
namespace TalvaNor
{
    class UpdateChecker
    {
        public String versionCheckerURL = "";

        public Boolean hasNewVersion()
        {
            versionCheckerURL = System.Configuration.ConfigurationManager.AppSettings["UpdateCheckURL"].ToString();
            System.Version currentVersion = getCurrentVersionNumber();
            System.Version newVersion = getLastVersionNumber();
            if (currentVersion.CompareTo(newVersion) < 0)
                return true;
            else
                return false;
        }

        public System.Version getLastVersionNumber()
        {
            String versionNumber = readXmlValue(versionCheckerURL, "version");
            // If the version element is absent, readXmlValue returns an empty string and this
            // constructor throws.
            return new System.Version(versionNumber);
        }
        public System.Version getCurrentVersionNumber()
        {
            System.Version appVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
            return appVersion;
        }

        public String getLastVersionURL()
        {
            String versionURL = readXmlValue(versionCheckerURL, "url");
            return versionURL;
        }

        public String getLastVersionMessage()
        {
            String versionMessage = readXmlValue(versionCheckerURL, "message");
            return versionMessage;
        }

        /// <summary>
        /// Reads only when the root element is expressMovieConverter; otherwise, or when nothing
        /// matches, returns an empty string. Each text node is credited to the most recently opened
        /// element, and a later match overwrites an earlier one.
        /// </summary>
        private String readXmlValue(String versionCheckerURL, String paramName)
        {
            String retVal = "";
            System.Xml.XmlTextReader metadata = null;
            try
            {
                metadata = new System.Xml.XmlTextReader(versionCheckerURL);
                metadata.DtdProcessing = System.Xml.DtdProcessing.Ignore;
                // Skips the declaration, comments and whitespace so the root element name can be
                // tested.
                metadata.MoveToContent();
                String elementName = "";
                if (metadata.NodeType == System.Xml.XmlNodeType.Element && metadata.Name == "expressMovieConverter")
                {
                    while (metadata.Read())
                    {
                        if (metadata.NodeType == System.Xml.XmlNodeType.Element)
                        {
                            elementName = metadata.Name;
                        }
                        else
                            if ((metadata.NodeType == System.Xml.XmlNodeType.Text) && (metadata.HasValue))
                                if (elementName == paramName)
                                {
                                    retVal = metadata.Value;
                                }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // closes the reader and its stream also when the read fails
                if (metadata != null)
                    metadata.Close();
            }
            return retVal;
        }
    }
}
