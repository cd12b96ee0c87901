/*
 * An MSBuild task that loads the XML file at FileName, strips the default, type and separator
 * attributes from each appSettings element returned by CodeGenerator.GetConfigSectionElements, and
 * saves the file back to the same path. Execute returns true only when loading, cleanup and saving
 * all succeed.
 */
using Microsoft.Build.Framework;
using Microsoft.Build.Utilities;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace AppConfigCodeGenerator
{
    public class AppConfigCleanTask : Task
    {
        public string FileName
        {
            get;
            set;
        }
        /// <summary>
        /// Removes the generator-specific attributes from the appSettings entries of the configuration file.
        /// </summary>
        /// <returns></returns>
        public override bool Execute()
        {
            bool result = false;
            try
            {
                XDocument configDocument = XDocument.Load(FileName);
                XElement root = configDocument.Root;

                IEnumerable<XElement> appConfigElements = CodeGenerator.GetConfigSectionElements(root, "appSettings");
                foreach (XElement configElement in appConfigElements)
                {
                    DeleteAttribute(configElement, "default");
                    DeleteAttribute(configElement, "type");
                    DeleteAttribute(configElement, "separator");
                }
                // Overwrites the input file in place; it is reached only if no earlier step threw.
                configDocument.Save(FileName);
                result = true;
            }
            catch (Exception ex)
            {
                // Any exception is reported as a build error instead of being rethrown, so Execute
                // returns false.
                this.Log.LogError(ex.Message);
            }
            return result;
        }
        private void DeleteAttribute(XElement element, string attribute)
        {
            // The null check lets elements without this attribute pass unchanged.
            if (element.Attribute(attribute) != null)
            {
                element.Attribute(attribute).Remove();
            }
        }
    }
}
