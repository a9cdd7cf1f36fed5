/*
 * Reads a workflow step XML file into a WorkflowStep whose parameter sets hold objects of a
 * caller-chosen type T, and defines the models such files are read into. ReadWorkflowStep fills T
 * by reflection: for each public property of T it looks for an attribute of the same name on a
 * Parameter element and converts the text to the property's type, with special handling for
 * GenerateReportsDataSource and PdfParameter properties. One T instance is created per
 * ParameterSet element and shared by all its Parameter children, so repeated attributes overwrite
 * plain properties while the write-only dataSource properties append to a list. T needs a public
 * parameterless constructor for Activator.CreateInstance.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Zensaro.WorkflowFramework { 
    /// <summary>
    /// WorkflowStepReader contains methods that are used to read workflow step xml file into workflow step model.
    /// </summary>
    public class WorkflowStepReader
    {
        #region constants

        /// <summary>
        /// Root attribute names: the file version is read from contentVersion and the creation date
        /// from CreatedOn with a capital C, unlike the job order reader.
        /// </summary>
        public const string WspGUID = "wspGUID";
        public const string WspType = "wspType";
        public const string FileVersion = "contentVersion";
        public const string CreatedOn = "CreatedOn";
        public const string ArrRequired = "arrRequired";

        /// <summary>
        /// Spelled with a capital G, unlike the job order file's subgroupType and subgroupName.
        /// </summary>
        private const string SubgroupType = "subGroupType";
        private const string SubgroupName = "subGroupName";
        private const string ExecutableName = "executableName";

        private const string ParameterSet = "ParameterSet";

        private const string Parameter = "Parameter";

        #endregion constants

        /// <summary>
        /// Read workflow step xml file into workflow step model
        /// </summary>
        /// <param name="filefullname">fileName with path</param>
        /// <returns>WorkflowStep</returns>
        public WorkflowStep ReadWorkflowStep<T>(string filefullname)
        {
            var workflowStep = new WorkflowStep();
            workflowStep.ParameterSets = new List<WSParameterSet>();

            var xmldoc = new System.Xml.XmlDocument();
            xmldoc.XmlResolver = null;
            xmldoc.Load(filefullname);
            var root = xmldoc.DocumentElement;
            WSParameterSet parameterSet;
            if (root != null && root.Attributes != null)
            {
                if (root.Attributes[WspGUID] != null)
                {
                    Guid wspGUID;
                    Guid.TryParse(root.Attributes[WspGUID].Value, out wspGUID);
                    workflowStep.WspGUID = wspGUID;
                }
                if (root.Attributes[WspType] != null)
                {
                    workflowStep.WspType = root.Attributes[WspType].Value;
                }
                if (root.Attributes[FileVersion] != null)
                {
                    workflowStep.FileVersion = root.Attributes[FileVersion].Value;
                }
                if (root.Attributes[CreatedOn] != null)
                {
                    DateTime createdOn;
                    DateTime.TryParse(root.Attributes[CreatedOn].Value, out createdOn);
                    workflowStep.CreatedOn = createdOn;
                }

                for (var i = 0; i < root.ChildNodes.Count; i++)
                {
                    parameterSet = new WSParameterSet();
                    parameterSet.Parameters = new List<object>();
                    if (ParameterSet == root.ChildNodes[i].Name)
                    {
                        // Created once per ParameterSet, before its children are read, so every
                        // Parameter child of that set writes into this same object and the set
                        // gets exactly one parameter object.
                        var parameter = Activator.CreateInstance<T>();

                        var node = root.ChildNodes[i];
                        if (node.Attributes != null)
                        {
                            if (node.Attributes[SubgroupType] != null)
                            {
                                parameterSet.SubgroupType = node.Attributes[SubgroupType].Value;
                            }
                            if (node.Attributes[SubgroupName] != null)
                            {
                                parameterSet.SubgroupName = node.Attributes[SubgroupName].Value;
                            }
                            if (node.Attributes[ExecutableName] != null)
                            {
                                parameterSet.ExecutableName = node.Attributes[ExecutableName].Value;
                            }

                            for (var j = 0; j < node.ChildNodes.Count; j++)
                            {
                                var nodeParameter = node.ChildNodes[j];
                                // if the node is ArrRequired node
                                if (nodeParameter.Attributes != null && nodeParameter.Attributes[ArrRequired] != null)
                                {
                                    var arrRequired = false;
                                    bool.TryParse(nodeParameter.Attributes[ArrRequired].Value, out arrRequired);
                                    parameterSet.ArrRequired = arrRequired;
                                }
                                else if (Parameter == nodeParameter.Name)
                                {
                                    // Only public properties are matched, by exact name such as
                                    // leftBufferSize, so public fields like dataSources are never
                                    // filled from attributes.
                                    var propertyInfos = parameter.GetType().GetProperties();
                                    foreach (var propertyInfo in propertyInfos)
                                    {
                                        if (nodeParameter.Attributes[propertyInfo.Name] != null)
                                        {
                                            // if the property type is GenerateReportsDataSource, create GenerateReportsDataSource 
                                            // object and set the property with it.
                                            if (propertyInfo.PropertyType.Equals(typeof(GenerateReportsDataSource)))
                                            {
                                                // The data source's own properties are read from the
                                                // same element, so <Parameter dataSource="d1"
                                                // arrFile="a.arr"/> gives dataSource d1 and arrFile
                                                // a.arr; on the report parameter classes the
                                                // dataSource setter appends it, so each such element
                                                // adds one more entry.
                                                var dataSource = new GenerateReportsDataSource();
                                                var dataSourcePropertyInfos = dataSource.GetType().GetProperties();
                                                foreach (var dataSourcePropertyInfo in dataSourcePropertyInfos)
                                                {
                                                    if (nodeParameter.Attributes[dataSourcePropertyInfo.Name] != null)
                                                    {
                                                        dataSourcePropertyInfo.SetValue(dataSource, nodeParameter.Attributes[dataSourcePropertyInfo.Name].Value, null);
                                                    }
                                                }
                                                propertyInfo.SetValue(parameter, dataSource, null);
                                            }
                                            else if (propertyInfo.PropertyType.Equals(typeof(PdfParameter)))
                                            {
                                                // The attribute named after the property gives the
                                                // template and the element's shared extension
                                                // attribute gives the extension, null when absent,
                                                // so several PdfParameter properties on one element
                                                // all get the same extension.
                                                var pdfPara = new PdfParameter
                                                {
                                                    extension = nodeParameter.Attributes["extension"]?.Value,
                                                    template = nodeParameter.Attributes[propertyInfo.Name].Value
                                                };
                                                propertyInfo.SetValue(parameter, pdfPara, null);
                                            }
                                            else
                                            {
                                                // Convert.ChangeType turns the text into the
                                                // property type, e.g. 12 into uint 12 or true into
                                                // bool; text that does not convert, such as -1 for a
                                                // uint, throws and ends the read.
                                                propertyInfo.SetValue(parameter, Convert.ChangeType(nodeParameter.Attributes[propertyInfo.Name].Value, propertyInfo.PropertyType), null);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        parameterSet.Parameters.Add(parameter);
                    }
                    workflowStep.ParameterSets.Add(parameterSet);
                }
            }
            return workflowStep;
        }
    }

    /// <summary>
    /// WorkflowStep Model
    /// </summary>
    public class WorkflowStep
    {
        public Guid WspGUID { get; set; }
        public string WspType { get; set; }
        public string FileVersion { get; set; }
        public DateTime CreatedOn { get; set; }

        
        public IList<WSParameterSet> ParameterSets { get; set; }
    }

    public class WSParameterSet
    {
        public string SubgroupType {get; set;}
        public string SubgroupName {get; set;}
        public string ExecutableName {get; set;}
        /// <summary>
        /// Holds the T objects built by ReadWorkflowStep, typed as object so one set model serves
        /// any parameter class.
        /// </summary>
        public  IList<object> Parameters { get; set; }
        /// <summary>
        /// True when a child of the set carries an arrRequired attribute that parses as true.
        /// </summary>
        public bool ArrRequired { get; set; }
    }

    public class QCMetricsParameter
    {
        /// <summary>
        /// Write-only: each assignment appends to dataSources instead of replacing, which is how
        /// the reader collects several data sources.
        /// </summary>
        public GenerateReportsDataSource dataSource
        {
            set { dataSources.Add(value); }
        }
        /// <summary>
        /// A public field, so the reader's property scan never assigns it directly; it grows only
        /// through the dataSource setter.
        /// </summary>
        public List<GenerateReportsDataSource> dataSources = new List<GenerateReportsDataSource>();
        public string qcconfigfile { get; set; }
        public string qchistoryconfigfile { get; set; }
        public string centralqchistoryFile { get; set; }
        public string workflowDisplayName { get; set; }
    }

    public class GenerateReportsParameter
    {
        public string assayTitle { get; set; }
        /// <summary>
        /// Appends to dataSources on every assignment, as in QCMetricsParameter.
        /// </summary>
        public GenerateReportsDataSource dataSource
        {
            set { dataSources.Add(value); }
        }
        public List<GenerateReportsDataSource> dataSources = new List<GenerateReportsDataSource>();
        public string outputFolder { get; set; }
        public string annotationFile { get; set; }
        public string browserAnnotationFile { get; set; }
        public string smoothingJoiningParametersFile { get; set; }
        public string cnGainLossFilterFile { get; set; }
        public string lohGainLossFilterFile { get; set; }
        public string filterLimitSettings { get; set; }
        public string chasqcconfigfile { get; set; }
        public string hvregions { get; set; }
        public string overlapMap { get; set; }
        public string cytoregionsFile { get; set; }
        /// <summary>
        /// Filled through Convert.ChangeType, so the attribute must be a non-negative whole number
        /// that fits in a uint.
        /// </summary>
        public uint leftBufferSize { get; set; }
        public uint rightBufferSize { get; set; }
        public bool angleOfGeneNames { get; set; }
        public string dataRedaction { get; set; }
        /// <summary>
        /// Template from the attribute of this name, extension from the element's shared extension
        /// attribute.
        /// </summary>
        public PdfParameter clinicalReportTemplate { get; set; }
        public PdfParameter resultsSummaryReportTemplate { get; set; }
        public PdfParameter qcFailedReportTemplate { get; set; }
    }

    public class GenerateReportsDataSource
    {
        public string dataSource { get; set; }
        public string arrFile { get; set; }
        public string reportFile { get; set; }
        public string resultsFile { get; set; }
        public string reportType { get; set; }
    }

    /// <summary>
    /// Report settings from the Dx Settings file, one per Parameter element.
    /// </summary>
    public class DxParameter
    {
        public PdfParameter clinicalReportTemplate { get; set; }
        public PdfParameter resultsSummaryReportTemplate { get; set; }
        public PdfParameter qcFailedReportTemplate { get; set; }
        public string dataRedaction { get; set; }
        public bool angleOfGeneNames { get; set; }
        public uint leftBufferSize { get; set; }
        public uint rightBufferSize { get; set; }
    }

    /// <summary>
    /// Pairs a report template path from its own attribute with the extension attribute of the same
    /// Parameter element.
    /// </summary>
    public class PdfParameter
    {
        public string template { get; set; }
        public string extension { get; set; }
    }
}
