/*
 * Reads segment filter limits for one segment kind from an XML file whose root is
 * FilterLimitSettings, loaded with external resolution off. The concrete type of T picks the
 * annotationType path to look for. The reader searches the first non-empty segmentFilterSettings
 * child for the first element carrying that annotationType, then converts and sets every property
 * of T that has a non-blank same-named attribute there. When nothing matches, the new T is
 * returned with its defaults.
 */
using System;
using System.Reflection;
using System.Xml;

namespace Zensaro.WorkflowFramework
{
    public class SegmentFilteringConfigReader
    {
        const string Settings = "DataProcessConfiguration";
        const string regionFilterSettings = "regionFilterSettings";
        const string BioRegionFilterSetting = "BioRegionFilterSetting";
        const string SegmentFilterSettings = "segmentFilterSettings";
        const string FilterLimitSetting = "FilterLimitSetting";
        const string FilterLimitSettings = "FilterLimitSettings";
        const string bioRegionID = "bioRegionID";
        const string cytoregion = "cytoregion";
        const string annotationType = "annotationType";
        const string annotationTypeValue_loh = "/experiment/loh?segments";
        const string annotationTypeValue_gain = "/experiment/copynumber/gain?segments";
        const string annotationTypeValue_loss = "/experiment/copynumber/loss?segments";

        public T ReadFilterSettings<T>(string filefullname) where T : SegmentBase
        {
            T _param = Activator.CreateInstance<T>();
            var xdoc = new XmlDocument();
            xdoc.XmlResolver = null;
            xdoc.Load(filefullname);

            //Find the Settings root node
            XmlNode node = xdoc.DocumentElement;

            //Verify it's the right one
            if (node != null && node.Name == FilterLimitSettings && node.HasChildNodes)
            {
                foreach (XmlNode reportNode in node.ChildNodes)
                {
                    // Children before the first non-empty segmentFilterSettings element are skipped.
                    if (reportNode.Name != SegmentFilterSettings || !reportNode.HasChildNodes)  //FilterLimitSettings>>SegmentFilterSettings
                        continue;
                    foreach (XmlNode filterLimitSetting in reportNode.ChildNodes)
                    {
                        // Depends only on T: for SegmentFilterParameterLoss it becomes
                        // "/experiment/copynumber/loss?segments". Any other SegmentBase subclass
                        // keeps the empty string, so only an empty annotationType attribute would
                        // match.
                        string filterValue = string.Empty;                        
                        if (_param is SegmentFilterParameterGain)
                        {
                            filterValue = annotationTypeValue_gain;
                        }
                        else if (_param is SegmentFilterParameterLoh)
                        {
                            filterValue = annotationTypeValue_loh;
                        }
                        else if (_param is SegmentFilterParameterLoss)
                        {
                            filterValue = annotationTypeValue_loss;
                        }
                       
                        // The attribute is lowercased before comparing, so
                        // "/Experiment/LOH?Segments" still matches the loh path; nodes without
                        // attributes, such as text or comments, are passed over.
                        if (filterLimitSetting.Attributes != null && filterLimitSetting.Attributes[annotationType] != null && filterLimitSetting.Attributes[annotationType].Value.ToLower() == filterValue)
                        {   //get variables values
                            PropertyInfo[] _propertyInfo = _param.GetType().GetProperties();
                            foreach (PropertyInfo pInfo in _propertyInfo)
                            {
                                if (filterLimitSetting.Attributes[pInfo.Name] != null && !string.IsNullOrWhiteSpace(filterLimitSetting.Attributes[pInfo.Name].Value))
                                {
                                    // Unlike the smoothing reader, this uses the current culture;
                                    // a negative or non-numeric value for a uint property throws.
                                    pInfo.SetValue(_param, Convert.ChangeType(filterLimitSetting.Attributes[pInfo.Name].Value, pInfo.PropertyType), null);
                                }
                            }
                            break;
                        }
                    }
                    // Ends the search after the first non-empty segmentFilterSettings element,
                    // even if none of its children matched.
                    break;
                }
            }
            return _param;
        }
    }
}
