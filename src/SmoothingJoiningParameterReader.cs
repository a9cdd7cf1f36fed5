/*
 * Reads copy-number smoothing and joining settings from an XML file whose root is
 * DataProcessConfiguration, loaded with external resolution off. Only the first dataProcessRules
 * element with children, and inside it the first CopyNumberSmoothRule with children, are read.
 * Each SmoothingJoiningParameter property is set from the text of the first child element with
 * exactly its name. Properties with no such element keep their defaults.
 */
using System;
using System.Reflection;
using System.Xml;

namespace Zensaro.WorkflowFramework
{
    public class SmoothingJoiningParameterReader
    {
        public const string DataProcessConfiguration = "DataProcessConfiguration";
        public const string contentVersion = "contentVersion";
        public const string schemaVersion = "schemaVersion";
        public const string arrayType = "arrayType";
        public const string dataProcessRules = "dataProcessRules";
        public const string CopyNumberSmoothRule = "CopyNumberSmoothRule";

        public SmoothingJoiningParameter ReadDataProcessRules(string filefullname)
        {
            var _param = new SmoothingJoiningParameter();
            var xdoc = new XmlDocument();
            xdoc.XmlResolver = null;
            xdoc.Load(filefullname);

            //Find the Settings root node
            XmlNode node = xdoc.DocumentElement;

            //Verify it's the right one
            if (node.Name == DataProcessConfiguration && node.HasChildNodes)
            {
                foreach (XmlNode reportNode in node.ChildNodes)
                {
                    if (reportNode.Name == dataProcessRules && reportNode.HasChildNodes)
                    {
                        foreach (XmlNode dataprocess in reportNode.ChildNodes)
                        {
                            if (dataprocess.Name == CopyNumberSmoothRule && dataprocess.HasChildNodes)
                            {   //get variables values
                                PropertyInfo[] _propertyInfo = _param.GetType().GetProperties();
                                foreach (PropertyInfo pInfo in _propertyInfo)
                                {
                                    foreach (XmlNode settingNode in dataprocess.ChildNodes)
                                    {
                                        // FirstChild.Value is the text of an element like
                                        // <smoothMaximumStateJump>0.5</smoothMaximumStateJump>,
                                        // giving 0.5; an element whose first child is another
                                        // element has a null value and is skipped.
                                        if (pInfo.Name == settingNode.Name && settingNode.HasChildNodes && !string.IsNullOrWhiteSpace(settingNode.FirstChild.Value))
                                        {
                                            // Numbers are read with the invariant culture, and a
                                            // negative or non-numeric value for a uint property
                                            // throws.
                                            pInfo.SetValue(_param, Convert.ChangeType(settingNode.FirstChild.Value, pInfo.PropertyType, System.Globalization.CultureInfo.InvariantCulture), null);
                                            // Duplicate elements for the same property are ignored
                                            // after the first non-blank one.
                                            break;
                                        }
                                    }
                                }
                                // Later CopyNumberSmoothRule elements in the same rules block are
                                // ignored.
                                break; 
                            }
                        }
                        // Later dataProcessRules elements are ignored, even if this one holds no
                        // CopyNumberSmoothRule.
                        break;
                    }
                }
            }
            return _param;
        }
    }
}
