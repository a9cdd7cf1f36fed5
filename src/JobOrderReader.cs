/*
 * Builds a JobOrder from an XML file: root attributes fill the order's header values, each
 * ParameterSet child element becomes a ParameterSet, and each attributed child of those becomes a
 * Parameter. Every attribute is optional; a missing one leaves the property at its default, and
 * typed values that fail to parse fall back to the type's default instead of raising an error.
 * Unknown action names become FileHandler.Unknown and unknown or absent error strategies become
 * Fail, so the file handler sees those values rather than reader errors. An unreadable file or
 * malformed XML throws from XmlDocument.Load.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Zensaro.WorkflowFramework
{
    /// <summary>
    /// JobOrderReader contains methods that are used to read job order xml file into job order model.
    /// </summary>
    public class JobOrderReader
    {
        #region constants

        /// <summary>
        /// Attribute and element names as written in the XML. Lookups are case-sensitive, so
        /// arrayID must match exactly, and several differ from the WorkflowStepReader spellings,
        /// such as subGroupType.
        /// </summary>
        private const string JoGUID = "joGUID";
        private const string JoType = "joType";
        private const string IsLocked = "isLocked";
        private const string LockKey = "lockKey";
        private const string FileVersion = "fileVersion";
        private const string ArrayId = "arrayID";
        private const string AffyBarcode = "affyBarcode";
        private const string Status = "status";
        private const string ExecutionErrorCode = "executionErrorCode";
        private const string StartTimestamp = "startTimestamp";
        private const string StopTimestamp = "stopTimestamp";
        private const string Priority = "priority";
        private const string CreatedOn = "createdOn";
        private const string LastModified = "lastModified";
        private const string IsReadOnly = "isReadOnly";
        private const string ExistsOnServer = "existsOnServer";
        private const string IsRequired = "isRequired";
        private const string OverwriteOutputFiles = "overwriteOutputFiles";

        /// <summary>
        /// Element name that marks a parameter set among the root's children.
        /// </summary>
        private const string ParameterSet = "ParameterSet";
        private const string SubgroupType = "subgroupType";
        private const string SubgroupName = "subgroupName";
        private const string ExecutableName = "executableName";

        private const string ConfigDatabase = "configDatabase";
        private const string Source = "source";
        private const string Destination = "destination";
        private const string Action = "action";
        private const string ErrorStrategy = "errorStrategy";
        private const string RequiredFile = "requiredFile";

        #endregion constants

        /// <summary>
        /// Read job order xml file into job order file
        /// </summary>
        /// <param name="filefullname">fileName with path</param>
        /// <returns>JobOrder</returns>
        public JobOrder ReadJobOrder(string filefullname)
        {
            // The returned order always has a non-null ParameterSets list, empty when the root has
            // no ParameterSet children.
            var jo = new JobOrder();
            jo.ParameterSets = new List<ParameterSet>();
            ParameterSet parameterSet = null;

            var xmldoc = new XmlDocument();
            // With no resolver set, external DTDs and entities named in the file are not fetched
            // while loading.
            xmldoc.XmlResolver = null;
            xmldoc.Load(filefullname);
            var root = xmldoc.DocumentElement;
            if (root != null && root.Attributes != null)
            {
                if (root.Attributes[JoGUID] != null)
                {
                    Guid joGUID;
                    // TryParse sets the out value to Guid.Empty on failure, so an unreadable
                    // joGUID leaves JoGUID as Guid.Empty without throwing.
                    Guid.TryParse(root.Attributes[JoGUID].Value, out joGUID);
                    jo.JoGUID = joGUID;
                }
                if (root.Attributes[JoType] != null)
                {
                    jo.JoType = root.Attributes[JoType].Value;
                }
                if (root.Attributes[IsLocked] != null)
                {
                    bool islocked;
                    // Boolean.TryParse accepts only true or false, in any letter case and with
                    // surrounding whitespace; anything else, such as 1 or yes, reads as false.
                    Boolean.TryParse(root.Attributes[IsLocked].Value, out islocked);
                    jo.IsLocked = islocked;
                }

                if (root.Attributes[LockKey] != null)
                {
                    jo.LockKey = root.Attributes[LockKey].Value;
                }
                if (root.Attributes[FileVersion] != null)
                {
                    jo.FileVersion = root.Attributes[FileVersion].Value;
                }
                if (root.Attributes[ArrayId] != null)
                {
                    jo.ArrayId = root.Attributes[ArrayId].Value;
                }
                if (root.Attributes[AffyBarcode] != null)
                {
                    jo.AffyBarcode = root.Attributes[AffyBarcode].Value;
                }
                if (root.Attributes[Status] != null)
                {
                    jo.Status = root.Attributes[Status].Value;
                }
                if (root.Attributes[ExecutionErrorCode] != null)
                {
                    jo.ExecutionErrorCode = root.Attributes[ExecutionErrorCode].Value;
                }

                if (root.Attributes[StartTimestamp] != null)
                {

                    DateTime startTimestamp;
                    // Parsed with the current culture's formats; text that fails leaves
                    // DateTime.MinValue.
                    DateTime.TryParse(root.Attributes[StartTimestamp].Value, out startTimestamp);
                    jo.StartTimestamp = startTimestamp;
                }
                if (root.Attributes[StopTimestamp] != null)
                {
                    DateTime stopTimestamp;
                    DateTime.TryParse(root.Attributes[StopTimestamp].Value, out stopTimestamp);
                    jo.StopTimestamp = stopTimestamp;
                }
                if (root.Attributes[Priority] != null)
                {
                    jo.Priority = root.Attributes[Priority].Value;
                }

                if (root.Attributes[CreatedOn] != null)
                {
                    DateTime createdOn;
                    DateTime.TryParse(root.Attributes[CreatedOn].Value, out createdOn);
                    jo.CreatedOn = createdOn;
                }
                if (root.Attributes[LastModified] != null)
                {
                    DateTime lastModified;
                    DateTime.TryParse(root.Attributes[LastModified].Value, out lastModified);
                    jo.LastModified = lastModified;
                }
                if (root.Attributes[IsReadOnly] != null)
                {
                    bool isReadOnly;
                    Boolean.TryParse(root.Attributes[IsReadOnly].Value, out isReadOnly);
                    jo.IsReadOnly = isReadOnly;
                }
                if (root.Attributes[ExistsOnServer] != null)
                {
                    bool existsOnServer;
                    Boolean.TryParse(root.Attributes[ExistsOnServer].Value, out existsOnServer);
                    jo.ExistsOnServer = existsOnServer;
                }
                if (root.Attributes[IsRequired] != null)
                {
                    bool isRequired;
                    Boolean.TryParse(root.Attributes[IsRequired].Value, out isRequired);
                    jo.IsRequired = isRequired;
                }
                if (root.Attributes[OverwriteOutputFiles] != null)
                {
                    bool overwriteOutputFiles;
                    Boolean.TryParse(root.Attributes[OverwriteOutputFiles].Value, out overwriteOutputFiles);
                    jo.OverwriteOutputFiles = overwriteOutputFiles;
                }
                // Each ParameterSet element adds a set; other child nodes are skipped.
                for (var i = 0; i < root.ChildNodes.Count; i++)
                {
                    parameterSet = new ParameterSet();
                    parameterSet.Parameters = new List<Parameter>();
                    // Name includes any namespace prefix, so an element written as x:ParameterSet
                    // does not match.
                    if (ParameterSet == root.ChildNodes[i].Name)
                    {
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
                            if (node.ChildNodes.Count > 0)
                            {
                                // Every child with a non-null attribute collection becomes a
                                // Parameter whatever its element name; text and comment nodes have
                                // none and are skipped.
                                for (var j = 0; j < node.ChildNodes.Count; j++)
                                {
                                    var nodeParameter = node.ChildNodes[j];
                                    var parameter = new Parameter();
                                    if (nodeParameter.Attributes != null)
                                    {
                                        if (nodeParameter.Attributes[ConfigDatabase] != null)
                                        {
                                            parameter.ConfigDatabase = nodeParameter.Attributes[ConfigDatabase].Value;
                                        }
                                        if (nodeParameter.Attributes[Source] != null)
                                        {
                                            parameter.Source = nodeParameter.Attributes[Source].Value;
                                        }
                                        if (nodeParameter.Attributes[Destination] != null)
                                        {
                                            parameter.Destination = nodeParameter.Attributes[Destination].Value;
                                        }
                                        if (nodeParameter.Attributes[Action] != null)
                                        {
                                            // Enum.IsDefined with a string compares names exactly,
                                            // so only exactly cased action names pass and the
                                            // ignoreCase flag in Parse changes nothing; copy or a
                                            // numeric string becomes Unknown. A missing action
                                            // attribute leaves Action at default(FileHandler).
                                            if (Enum.IsDefined(typeof(FileHandler), nodeParameter.Attributes[Action].Value))
                                            {
                                                parameter.Action = (FileHandler)
                                                    Enum.Parse(typeof(FileHandler), nodeParameter.Attributes[Action].Value, true);
                                            }
                                            else
                                            {
                                                parameter.Action = FileHandler.Unknown;
                                            }
                                        }

                                        // Qualified with the namespace because inside this class
                                        // the bare name ErrorStrategy in an expression means the
                                        // string constant; typeof below is a type context and
                                        // finds the enum. Fail stands for a missing or
                                        // unrecognized strategy.
                                        parameter.Strategy = WorkflowFramework.ErrorStrategy.Fail;
                                        if (nodeParameter.Attributes[ErrorStrategy] != null)
                                        {
                                            var strategy = nodeParameter.Attributes[ErrorStrategy].Value;
                                            if (Enum.IsDefined(typeof(ErrorStrategy), strategy))
                                            {
                                                parameter.Strategy = (ErrorStrategy)
                                                    Enum.Parse(typeof(ErrorStrategy), strategy, true);
                                            }
                                        }

                                        // Kept as text; when absent it is the string false, and
                                        // CopyFile treats only the exact text true as required.
                                        if (nodeParameter.Attributes[RequiredFile] != null)
                                        {
                                            parameter.RequiredFile = nodeParameter.Attributes[RequiredFile].Value;
                                        }
                                        else
                                        {
                                            parameter.RequiredFile = "false";
                                        }
                                        parameterSet.Parameters.Add(parameter);
                                    }
                                }
                            }
                        }
                        // Sets are added in document order, including sets whose parameter list is
                        // empty.
                        jo.ParameterSets.Add(parameterSet);
                    }
                }
            }
            return jo;
        }
    }
}
