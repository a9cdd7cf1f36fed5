/*
 * Loads an XML file with external resolution off and fills a DxParameter from the attributes of
 * Parameter elements under a Settings root; any other root yields defaults. For each Parameter
 * element, properties are tried in GetProperties order, and only the first with a non-blank
 * same-named attribute is set, so a later element can overwrite it.
 */
using System;
using System.Reflection;
using System.Xml;

namespace Zensaro.WorkflowFramework
{
    public class DxParameterReader
    {
        public const string Settings = "Settings";
        public const string Parameter = "Parameter";
        public DxParameter Read(string dxParameterFileName)
        {
            DxParameter _param = new DxParameter();
            var xdoc = new XmlDocument();
            xdoc.XmlResolver = null;
            xdoc.Load(dxParameterFileName);

            //Find the Settings root node
            XmlNode node = xdoc.DocumentElement;
            //Verify it's the right one
            if ((node != null) && (node.Name == DxParameterReader.Settings))
            {
                foreach (XmlNode reportNode in node.ChildNodes)
                {
                    if (reportNode.Name == DxParameterReader.Parameter)
                    {
                        PropertyInfo[] _propertyInfo = _param.GetType().GetProperties();
                        foreach (PropertyInfo pInfo in _propertyInfo)
                        {
                            if (reportNode.Attributes[pInfo.Name] != null && !string.IsNullOrWhiteSpace(reportNode.Attributes[pInfo.Name].Value))
                            { 
                                if (pInfo.PropertyType.Equals(typeof(PdfParameter)))
                                {
                                    // The template comes from the matched attribute and the
                                    // extension from an extension attribute, which is null when
                                    // that attribute is absent.
                                    PdfParameter _pdfparam = new PdfParameter() { extension = reportNode.Attributes["extension"]?.Value, template = reportNode.Attributes[pInfo.Name].Value };
                                    pInfo.SetValue(_param,_pdfparam, null);
                                    break;
                                }
                                // Uses the current culture and throws when the text does not parse
                                // as the property type.
                                pInfo.SetValue(_param, Convert.ChangeType(reportNode.Attributes[pInfo.Name].Value, pInfo.PropertyType), null);
                                break;
                            }

                        }
                    }
                }
            }
            return _param;
        }
    }
}
