/*
 * Checks, groups, runs and partly undoes the file instructions of a JobOrder.
 * VerifyJobOrderParameters checks paths and actions, GroupParametersByErrorStrategy sorts
 * parameters into lists keyed by ErrorStrategy, and ExecuteParameter dispatches each Parameter on
 * its Action to the copy, delete, move and rename helpers, while UndoExecuteParameter removes
 * copied files. Every helper reports through a bool result and a ref message, and the three that
 * catch exceptions also write an error entry to a logger. A handler instance keeps state across
 * calls: the cached logger and the destinations CopyDNO left in place, which undo consults, so
 * undo only knows what this same instance executed.
 */
using System;
using System.Collections.Generic;
namespace Zensaro.WorkflowFramework
{
    public class JobOrderFileHandler
    {
        /// <summary>
        /// Resolved from DIContainer only when a copy or delete first fails, then reused for all
        /// later error logging in this instance.
        /// </summary>
        private Core.Common.ILogger m_Logger;
        // Destinations that CopyDNO found already there, which undo must leave in place.
        private readonly HashSet<string> m_ExistingDestinations = new HashSet<string>();
        /// <summary>
        /// Checks every parameter of every set in order and stops at the first problem, returning
        /// false with message set to that problem's text; on success message is left empty.
        /// ReadOnly parameters are skipped, and the destination checks apply only to actions whose
        /// enum name contains the CopyActionName resource text.
        /// </summary>
        public bool VerifyJobOrderParameters(JobOrder jobOrder, ref string message)
        {
            message = string.Empty;
            var source = string.Empty;
            var dest = string.Empty;
            foreach (var parameterSet in jobOrder.ParameterSets)
            {
                foreach (var param in parameterSet.Parameters)
                {
                    if (param.Action == FileHandler.ReadOnly)
                        continue;
                    // Rejects Action values that are not named members of FileHandler, such as an
                    // integer cast into the enum.
                    if (!Enum.IsDefined(typeof(FileHandler), param.Action))
                    {
                        message = string.Format(global::JobOrderReader.JobOrderReaderResource.ActionUnknown, param.Action);
                        return false;
                    }

                    source = param.Source;
                    dest = param.Destination;

                    if (string.IsNullOrEmpty(source))
                    {
                        message = global::JobOrderReader.JobOrderReaderResource.SourceFilePathIsEmpty;
                        return false;
                    }

                    if (param.Action.ToString().Contains(global::JobOrderReader.JobOrderReaderResource.CopyActionName))
                    {
                        if (string.IsNullOrEmpty(dest))
                        {
                            message = global::JobOrderReader.JobOrderReaderResource.DestinationFilePathIsEmpty;
                            return false;
                        }

                        // Directories are compared case-insensitively but file names exactly, so
                        // C:\Out\a.txt and c:\out\a.txt count as the same location while a.txt and
                        // A.txt do not.
                        var sourceDir = System.IO.Path.GetDirectoryName(source);
                        var destDir = System.IO.Path.GetDirectoryName(dest);

                        // if the file source and destination are same, return false
                        if (destDir != null && sourceDir != null &&
                            (destDir.ToLower().Equals(sourceDir.ToLower()) &&
                            System.IO.Path.GetFileName(source) == System.IO.Path.GetFileName(dest))
                           )
                        {
                            message = global::JobOrderReader.JobOrderReaderResource.SameLocation;
                            return false;
                        }

                        // A destination with no folder part, such as a.txt, gives an empty
                        // directory name, which Directory.Exists reports as missing, so it fails
                        // here.
                        if (!System.IO.Directory.Exists(destDir))
                        {
                            message = global::JobOrderReader.JobOrderReaderResource.NoDestinationFolder;
                            return false;
                        }
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Group the move file action by error strategy to different file move instruction list
        /// </summary>
        /// <param name="jobOrder"></param>
        /// <param name="dictionaryMoveFiles"></param>
        public bool GroupParametersByErrorStrategy(JobOrder jobOrder, ref string message,
            ref Dictionary<ErrorStrategy, List<Parameter>> dictionaryMoveFiles)
        {
            // Every parameter is grouped, ReadOnly ones included, and each list keeps the set and
            // parameter order of the job order. Existing keys in the passed dictionary are
            // appended to, so reusing one dictionary for a second call adds the parameters again.
            foreach (var parameterSet in jobOrder.ParameterSets)
            {
                foreach (var param in parameterSet.Parameters)
                {
                    if (!dictionaryMoveFiles.ContainsKey(param.Strategy))
                    {
                        // On an unknown strategy the method returns at once, and the lists built
                        // so far stay in the caller's dictionary.
                        if (!Enum.IsDefined(typeof(ErrorStrategy), param.Strategy))
                        {
                            message = string.Format(global::JobOrderReader.JobOrderReaderResource.StrategyUnknown, param.Strategy);
                            return false;
                        }
                        // add the parameter to the move file dictionary if the strategy is not already there
                        var instructionList = new List<Parameter>();
                        dictionaryMoveFiles.Add(param.Strategy, instructionList);
                    }
                    dictionaryMoveFiles[param.Strategy].Add(param);
                }
            }

            return true;
        }
        /// <summary>
        /// Runs one instruction and returns whether it succeeded; message holds the failure text of
        /// whichever helper failed. Actions without a case here, ReadOnly and Unknown among them,
        /// set the ActionUnResolved text and return false.
        /// </summary>
        public bool ExecuteParameter(Parameter param, ref string message)
        {
            var ret = true;
            switch (param.Action)
            {
                case FileHandler.Copy:
                    ret = CopyFile(param, true, ref message);
                    break;

                case FileHandler.CopyDNO:
                    ret = CopyFileDoNotOverwrite(param, ref message);
                    break;

                case FileHandler.CopyDEE:
                    ret = CopyDestExistErr(param, ref message);
                    break;

                case FileHandler.Delete:
                    ret = DeleteFile(param.Source, ref message);
                    break;

                case FileHandler.DeleteFolder:
                    ret = DeleteFolder(param.Source, ref message);
                    break;

                case FileHandler.Move:
                    // The compare is exact text, so the same file written with a different case
                    // counts as an existing destination where the file system ignores case.
                    if (param.Source != param.Destination)
                    {
                        // Delete runs only after the copy returns true; an existing destination
                        // fails the move and keeps the source.
                        ret = (CopyDestExistErr(param, ref message) && DeleteFile(param.Source, ref message));
                    }
                    else { ret = true; }
                    break;

                // Same as Move, except that an existing destination is overwritten instead of
                // failing the move.
                case FileHandler.MoveOverwrite:
                    if (param.Source != param.Destination)
                    {
                        ret = (CopyFile(param, true, ref message) && DeleteFile(param.Source, ref message));
                    }
                    else { ret = true; }
                    break;

                // Succeeds only when the Source file exists; nothing is copied or changed.
                case FileHandler.IfNotExist:
                    ret = (System.IO.File.Exists(param.Source));
                    break;

                // RenameFile never sets message, so a false result here carries no text.
                case FileHandler.Rename:
                    ret = RenameFile(param);
                    break;

                default:
                    message = string.Format(global::JobOrderReader.JobOrderReaderResource.ActionUnResolved, param.Action);
                    ret = false;
                    break;
            }
            return ret;
        }
        /// <summary>
        /// Renames file(s) matching the filter for the source parameter with a new name for destination parameter. Currently does not support globing anywhere in the file but the first character or the last character.
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public bool RenameFile(Parameter param)
        {
            // Only the file-name part of Source may hold wildcards, since it is the search pattern
            // for its directory. Exactly one match is required; zero or several return false
            // without renaming.
            string fileName = System.IO.Path.GetFileName(param.Source);
            string path = System.IO.Path.GetDirectoryName(param.Source);
            string[] fileList = System.IO.Directory.GetFiles(path, fileName);
            if (fileList.Length != 1)
            {
                return false;
            }
            // The new path is Source with each asterisk replaced by Destination: Source
            // C:\out\*.txt with Destination run1 moves the single match to C:\out\run1.txt.
            // Exceptions from the move are not caught here.
            var dest = param.Source.Replace("*", param.Destination);
            System.IO.Directory.Move(fileList[0], dest);
            return true;
        }
        /// <summary>
        /// Undo the execution.
        /// FileHandler.CopyDNO and FileHandler.CopyDEE: the destination file is deleted if it exists,
        /// unless CopyDNO found it there and kept it.
        /// FileHandler.Copy, FileHandler.Delete, FileHandler.ReadOnly and FileHandler.DeleteFolder: no undo needed.
        /// Other actions cannot be undone.
        /// </summary>
        /// <param name="param"></param>
        /// <param name="message"></param>
        /// <returns></returns>
        public bool UndoExecuteParameter(Parameter param, ref string message)
        {
            var ret = true;
            switch (param.Action)
            {
                case FileHandler.CopyDNO:	// delete the destination file if exist
                case FileHandler.CopyDEE:
                    // The set is keyed by the exact Destination text and nothing in this class
                    // removes entries, so a path CopyDNO once found in place is kept by every
                    // later undo on this instance.
                    if (System.IO.File.Exists(param.Destination) && !m_ExistingDestinations.Contains(param.Destination))
                        ret = DeleteFile(param.Destination, ref message);
                    break;

                case FileHandler.Copy:
                case FileHandler.Delete:
                case FileHandler.ReadOnly:
                case FileHandler.DeleteFolder:
                    break;

                // Move, MoveOverwrite, Rename and IfNotExist land here and report failure.
                default:
                    message = string.Format(global::JobOrderReader.JobOrderReaderResource.UndoTheActionUnResolved, param.Action);
                    ret = false;
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Returns true without copying when the Source file is missing and the parameter is not
        /// required; only the exact text "true" marks it required, so "True" or a null RequiredFile
        /// does not. With overwrite false, an existing destination makes File.Copy throw, which is
        /// caught, logged and returned as false.
        /// </summary>
        public bool CopyFile(Parameter param, bool overwrite, ref string message)
        {
            // A wildcard source skips the required check below; the whole pattern is handed to
            // CopyWildCardFiles.
            if (param.Source.Contains("*"))
                return CopyWildCardFiles(param, overwrite, ref message);

            if (param.RequiredFile == "true" && !System.IO.File.Exists(param.Source))
            {
                message = string.Format(global::JobOrderReader.JobOrderReaderResource.SourceFilePathNotExist, param.Source);
                return false;
            }

            if (!System.IO.File.Exists(param.Source))
                return true;

            try
            {
                System.IO.File.Copy(param.Source, param.Destination, overwrite);
                return true;
            }
            catch (Exception e)
            {
                message = string.Format(global::JobOrderReader.JobOrderReaderResource.SourceFilePathCannotbeCopy, param.Source);

                if (Equals(m_Logger, null))
                    m_Logger = DIContainer.Resolve<Core.Common.ILogger>(Utilities.AffxResource.TextLoggerKey);

                // The entry names the failing method, the user message, and the exception's source
                // and stack trace, laid out by the LogFormat resource.
                var logMessage = string.Format(Utilities.AffxResource.LogFormat,
                    System.Reflection.MethodBase.GetCurrentMethod().Name, message, e.Source, e.StackTrace);
                m_Logger.Write(logMessage, Core.Common.Category.Error, Core.Common.Severity.Error);
                return false;
            }
        }
        /// <summary>
        /// For a wildcard source, files already at the destination are skipped with a note appended
        /// to message, and they do not make the result false.
        /// </summary>
        public bool CopyFileDoNotOverwrite(Parameter param, ref string message)
        {
            if (param.Source.Contains("*"))
                return CopyWildCardFiles(param, false, ref message);

            // An existing destination counts as success without copying; it is noted so that undo
            // keeps it.
            if (System.IO.File.Exists(param.Destination))
            {
                m_ExistingDestinations.Add(param.Destination);
                return true;
            }
            return CopyFile(param, false, ref message);
        }
        /// <summary>
        /// Copies each file matching the source pattern into the destination's folder under its own
        /// name, and returns false when any copy failed, leaving its text in message. Skipped files
        /// append to message instead of replacing it.
        /// </summary>
        public bool CopyWildCardFiles(Parameter param, bool overwrite, ref string message)
        {
            // Only the directory of Destination is used and its file-name part is dropped: Source
            // C:\in\*.cel with Destination D:\out\x copies C:\in\a.cel to D:\out\a.cel.
            var sourceDir = System.IO.Path.GetDirectoryName(param.Source);
            var fileFilter = System.IO.Path.GetFileName(param.Source);
            var destDir = System.IO.Path.GetDirectoryName(param.Destination);

            // With no match the loop never runs and the method returns true with nothing copied.
            var files = System.IO.Directory.GetFiles(sourceDir, fileFilter); // fileFilter spec with *
            // One Parameter is reused for every file; its RequiredFile stays null, so CopyFile
            // never reports a missing source as required for these.
            var fileParameter = new Parameter();
            var ret = true;
            foreach (var file in files)
            {
                fileParameter.Source = file;
                fileParameter.Destination = System.IO.Path.Combine(destDir, System.IO.Path.GetFileName(file));
                if (System.IO.File.Exists(fileParameter.Destination))
                {
                    // The result of this delete is ignored; the overwriting copy below still runs
                    // and reports its own error if it fails.
                    if (overwrite)
                        DeleteFile(fileParameter.Destination, ref message);
                    else
                    {
                        message += string.Format(global::JobOrderReader.JobOrderReaderResource.DestinationFilePathIsExist,
                            fileParameter.Source, fileParameter.Destination);
                        continue;
                    }
                }
                // A failed copy sets ret but the loop goes on with the remaining files; each
                // failure replaces message, including any skip notes appended earlier, so only the
                // last failure's text is kept.
                if (!CopyFile(fileParameter, overwrite, ref message))
                    ret = false;
            }
            return ret;
        }

        /// <summary>
        /// When the destination file already exists, fails with the destination's folder, not its
        /// full path, in message; otherwise copies without overwriting.
        /// </summary>
        public bool CopyDestExistErr(Parameter param, ref string message)
        {
            if (System.IO.File.Exists(param.Destination))
            {
                message = string.Format(global::JobOrderReader.JobOrderReaderResource.DestinationFilePathIsExist,
                    param.Source, System.IO.Path.GetDirectoryName(param.Destination));
                return false;
            }
            return CopyFile(param, false, ref message);
        }
        /// <summary>
        /// A missing file counts as deleted and returns true; only an exception from File.Delete
        /// gives false, with the path in message and an error log entry.
        /// </summary>
        public bool DeleteFile(string source, ref string message)
        {
            try
            {
                if (System.IO.File.Exists(source))
                    System.IO.File.Delete(source);
                return true;
            }
            catch (Exception e)
            {
                message = string.Format(global::JobOrderReader.JobOrderReaderResource.SourceFilePathCannotbeDeleted, source);

                if (Equals(m_Logger, null))
                    m_Logger = DIContainer.Resolve<Core.Common.ILogger>(Utilities.AffxResource.TextLoggerKey);

                var logMessage = string.Format(Utilities.AffxResource.LogFormat,
                    System.Reflection.MethodBase.GetCurrentMethod().Name, message, e.Source, e.StackTrace);
                m_Logger.Write(logMessage, Core.Common.Category.Error, Core.Common.Severity.Error);
                return false;
            }
        }
        /// <summary>
        /// Deletes the folder with all its contents, and a missing folder returns true. Failures
        /// use the same message resource as file deletes.
        /// </summary>
        public bool DeleteFolder(string source, ref string message)
        {
            try
            {
                if (System.IO.Directory.Exists(source))
                    System.IO.Directory.Delete(source, true);
                return true;
            }
            catch (Exception e)
            {
                message = string.Format(global::JobOrderReader.JobOrderReaderResource.SourceFilePathCannotbeDeleted, source);

                if (Equals(m_Logger, null))
                    m_Logger = DIContainer.Resolve<Core.Common.ILogger>(Utilities.AffxResource.TextLoggerKey);

                var logMessage = string.Format(Utilities.AffxResource.LogFormat,
                    System.Reflection.MethodBase.GetCurrentMethod().Name, message, e.Source, e.StackTrace);
                m_Logger.Write(logMessage, Core.Common.Category.Error, Core.Common.Severity.Error);
                return false;
            }
        }
    }
}
