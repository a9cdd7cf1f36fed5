/*
 * Exercises JobOrderFileHandler against real files in a TempFolder: verification of whole job
 * orders, grouping parameters by error strategy, running each FileHandler action and undoing
 * copies. Job orders are written as XML text and parsed by JobOrderReader, so those checks also go
 * through the reader's attribute mapping, while single actions skip the reader and build a
 * Parameter directly. Expected failure text is built from the JobOrderReaderResource formats with
 * the arguments the handler must pass. Each test disposes its folder, deleting every file it made.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;
using Resource = JobOrderReader.JobOrderReaderResource;

namespace Zensaro.WorkflowFramework.Tests
{
    public class JobOrderFileHandlerTests
    {
        /// <summary>
        /// xUnit creates a new class instance for each test, so this handler carries no state from
        /// one test to another.
        /// </summary>
        private readonly JobOrderFileHandler m_Handler = new JobOrderFileHandler();

        /// <summary>
        /// Writes a job order with one ParameterSet holding the given Parameter elements and reads it.
        /// </summary>
        private static JobOrder ReadJobOrder(TempFolder folder, params string[] parameters)
        {
            // Every call writes the same jo.xml, so each call replaces the job order that the
            // previous call in that folder wrote.
            var file = folder.Write("jo.xml", "<JobOrder><ParameterSet>" + string.Join("", parameters) + "</ParameterSet></JobOrder>");
            return new JobOrderReader().ReadJobOrder(file);
        }

        private static string Element(string action, string source, string destination = "")
        {
            // An omitted destination is written as an empty attribute, not left out, so the reader
            // sees an empty string.
            return string.Format("<Parameter action=\"{0}\" source=\"{1}\" destination=\"{2}\" />", action, source, destination);
        }

        /// <summary>
        /// Builds the Parameter by hand so one action can run without a job order; RequiredFile is
        /// a string defaulting to "false", and message starts empty because the handler takes it by
        /// ref.
        /// </summary>
        private bool Execute(FileHandler action, string source, string destination, out string message, string requiredFile = "false")
        {
            message = string.Empty;
            var param = new Parameter { Action = action, Source = source, Destination = destination, RequiredFile = requiredFile };
            return m_Handler.ExecuteParameter(param, ref message);
        }

        [Fact]
        public void VerifyJobOrderParameters_PassesGoodJobOrder()
        {
            using var folder = new TempFolder();
            var source = folder.Write("in/a.txt", "a");
            // Move with no destination and ReadOnly with an empty source are expected to pass, so
            // the empty-path checks do not apply to every action.
            var jo = ReadJobOrder(folder,
                Element("Copy", source, Path.Combine(folder.Path, "a.txt")),
                Element("Move", source),
                Element("ReadOnly", ""));
            // Starting the message as "old" shows that a passing verification clears it rather
            // than leaving it untouched.
            var message = "old";

            Assert.True(m_Handler.VerifyJobOrderParameters(jo, ref message));
            Assert.Equal(string.Empty, message);
        }

        [Fact]
        public void VerifyJobOrderParameters_FailsEachCheckWithItsMessage()
        {
            using var folder = new TempFolder();
            var source = folder.Write("in/a.txt", "a");
            // Each case breaks one rule and maps to the exact resource text it must produce: empty
            // source, empty destination for CopyDNO, destination equal to source, and a
            // destination folder that does not exist.
            var cases = new Dictionary<string, string>
            {
                { Element("Copy", ""), Resource.SourceFilePathIsEmpty },
                { Element("CopyDNO", source), Resource.DestinationFilePathIsEmpty },
                { Element("Copy", source, source), Resource.SameLocation },
                { Element("CopyDEE", source, Path.Combine(folder.Path, "missing", "a.txt")), Resource.NoDestinationFolder },
            };
            foreach (var item in cases)
            {
                var message = string.Empty;
                // Each case is read as a fresh one-parameter job order, and the message must equal
                // the resource text with nothing appended.
                Assert.False(m_Handler.VerifyJobOrderParameters(ReadJobOrder(folder, item.Key), ref message));
                Assert.Equal(item.Value, message);
            }

            var undefined = ReadJobOrder(folder, Element("Copy", source));
            // Casting 99 puts a value outside the FileHandler members into Action after reading;
            // ActionUnknown is expected to be formatted with the raw number 99.
            undefined.ParameterSets[0].Parameters[0].Action = (FileHandler)99;
            var undefinedMessage = string.Empty;
            Assert.False(m_Handler.VerifyJobOrderParameters(undefined, ref undefinedMessage));
            Assert.Equal(string.Format(Resource.ActionUnknown, 99), undefinedMessage);
        }

        [Fact]
        public void GroupParametersByErrorStrategy_GroupsAllSetsAndRejectsUndefinedStrategy()
        {
            using var folder = new TempFolder();
            // The first set's parameter has no errorStrategy and the second's names Fail, so both
            // must land in the Fail group, showing that grouping spans all sets and that a missing
            // strategy means Fail.
            var jo = new JobOrderReader().ReadJobOrder(folder.Write("jo.xml",
                "<JobOrder><ParameterSet><Parameter source=\"a\" /></ParameterSet><ParameterSet><Parameter source=\"b\" errorStrategy=\"Fail\" /></ParameterSet></JobOrder>"));
            var groups = new Dictionary<ErrorStrategy, List<Parameter>>();
            var message = string.Empty;

            Assert.True(m_Handler.GroupParametersByErrorStrategy(jo, ref message, ref groups));
            // Group order follows document order: a from the first set, then b from the second.
            Assert.Equal(new[] { "a", "b" }, groups[ErrorStrategy.Fail].Select(p => p.Source));

            // Strategy 7 is not a defined member; the dictionary is replaced so the second call
            // starts empty, and the failure message is StrategyUnknown formatted with 7.
            jo.ParameterSets[1].Parameters[0].Strategy = (ErrorStrategy)7;
            groups = new Dictionary<ErrorStrategy, List<Parameter>>();
            Assert.False(m_Handler.GroupParametersByErrorStrategy(jo, ref message, ref groups));
            Assert.Equal(string.Format(Resource.StrategyUnknown, 7), message);
        }

        [Fact]
        public void ExecuteParameter_CopiesByOverwriteRule()
        {
            using var folder = new TempFolder();
            // All three destinations start as "old", so each copy variant shows whether it wrote:
            // Copy replaces, CopyDNO leaves the file, CopyDEE refuses.
            var source = folder.Write("in/a.txt", "new");
            var copy = folder.Write("out/copy.txt", "old");
            var keep = folder.Write("out/keep.txt", "old");
            var fail = folder.Write("out/fail.txt", "old");

            Assert.True(Execute(FileHandler.Copy, source, copy, out _));
            Assert.Equal("new", File.ReadAllText(copy));

            Assert.True(Execute(FileHandler.CopyDNO, source, keep, out _));
            Assert.Equal("old", File.ReadAllText(keep));

            Assert.False(Execute(FileHandler.CopyDEE, source, fail, out var message));
            // The failure message is formatted with the source path and the destination's folder,
            // not the destination file name.
            Assert.Equal(string.Format(Resource.DestinationFilePathIsExist, source, Path.GetDirectoryName(fail)), message);
            Assert.Equal("old", File.ReadAllText(fail));
        }

        [Fact]
        public void ExecuteParameter_MovesLeaveFileOnlyAtDestination()
        {
            using var folder = new TempFolder();
            var source = folder.Write("in/a.txt", "a");
            // moved.txt does not exist yet, so a plain Move is allowed to create it.
            var moved = Path.Combine(folder.Path, "moved.txt");
            var overwritten = folder.Write("out/b.txt", "old");

            Assert.True(Execute(FileHandler.Move, source, moved, out _));
            Assert.False(File.Exists(source));
            Assert.Equal("a", File.ReadAllText(moved));

            // MoveOverwrite replaces the existing out/b.txt and removes moved.txt, so the content
            // ends up only at the destination.
            Assert.True(Execute(FileHandler.MoveOverwrite, moved, overwritten, out _));
            Assert.False(File.Exists(moved));
            Assert.Equal("a", File.ReadAllText(overwritten));

            // A plain Move onto an existing file fails and keeps both files.
            var kept = folder.Write("in/c.txt", "c");
            Assert.False(Execute(FileHandler.Move, kept, overwritten, out var message));
            Assert.Equal(string.Format(Resource.DestinationFilePathIsExist, kept, Path.GetDirectoryName(overwritten)), message);
            Assert.Equal("c", File.ReadAllText(kept));
            Assert.Equal("a", File.ReadAllText(overwritten));
        }

        [Fact]
        public void ExecuteParameter_DeletesFileAndFolder()
        {
            using var folder = new TempFolder();
            var file = folder.Write("a.txt", "a");
            folder.Write("sub/inner/b.txt", "b");

            // Delete and DeleteFolder need no destination; DeleteFolder removes sub together with
            // its nested inner folder and file.
            Assert.True(Execute(FileHandler.Delete, file, null, out _));
            Assert.False(File.Exists(file));
            Assert.True(Execute(FileHandler.DeleteFolder, Path.Combine(folder.Path, "sub"), null, out _));
            Assert.False(Directory.Exists(Path.Combine(folder.Path, "sub")));
        }

        [Fact]
        public void ExecuteParameter_IfNotExistSucceedsOnlyForExistingSource()
        {
            using var folder = new TempFolder();
            var file = folder.Write("a.txt", "a");

            // IfNotExist succeeds when the source file exists and fails when it is absent.
            Assert.True(Execute(FileHandler.IfNotExist, file, null, out _));
            Assert.False(Execute(FileHandler.IfNotExist, Path.Combine(folder.Path, "none.txt"), null, out _));
        }

        [Fact]
        public void ExecuteParameter_HandlesWildcards()
        {
            using var folder = new TempFolder();
            folder.Write("in/a.txt", "a");
            folder.Write("in/b.txt", "b");
            folder.Write("in/c.dat", "c");
            // out is created beforehand; the later copy into the missing folder shows that the
            // target folder is not created on demand.
            Directory.CreateDirectory(Path.Combine(folder.Path, "out"));

            // With a wildcard source the destination's file name x is ignored: each match keeps
            // its own name in out, and c.dat is left out because it does not match *.txt.
            Assert.True(Execute(FileHandler.Copy, Path.Combine(folder.Path, "in", "*.txt"), Path.Combine(folder.Path, "out", "x"), out _));
            Assert.Equal(new[] { "a.txt", "b.txt" }, Directory.GetFiles(Path.Combine(folder.Path, "out")).Select(Path.GetFileName).OrderBy(n => n));
            Assert.False(Execute(FileHandler.Copy, Path.Combine(folder.Path, "in", "*.txt"), Path.Combine(folder.Path, "missing", "x"), out _));

            // Rename takes a bare name as destination and keeps the match's extension, so c.dat
            // becomes renamed.dat in the same folder.
            Assert.True(Execute(FileHandler.Rename, Path.Combine(folder.Path, "in", "*.dat"), "renamed", out _));
            Assert.Equal("c", File.ReadAllText(Path.Combine(folder.Path, "in", "renamed.dat")));
            Assert.False(File.Exists(Path.Combine(folder.Path, "in", "c.dat")));
        }

        [Fact]
        public void ExecuteParameter_ReportsFailures()
        {
            using var folder = new TempFolder();
            var missing = Path.Combine(folder.Path, "none.txt");

            // Unknown has nothing to execute; the message is ActionUnResolved formatted with the
            // member Unknown.
            Assert.False(Execute(FileHandler.Unknown, missing, null, out var message));
            Assert.Equal(string.Format(Resource.ActionUnResolved, FileHandler.Unknown), message);

            // With RequiredFile "true", a missing source is an error reported as
            // SourceFilePathNotExist with that source path.
            Assert.False(Execute(FileHandler.Copy, missing, Path.Combine(folder.Path, "b.txt"), out message, "true"));
            Assert.Equal(string.Format(Resource.SourceFilePathNotExist, missing), message);
        }

        [Fact]
        public void ExecuteParameter_LogsFailedCopy()
        {
            using var folder = new TempFolder();
            var source = folder.Write("a.txt", "a");
            // This is the TextLogger file that DIContainer places in the application base
            // directory; it outlives test runs, so only the text appended after this snapshot is
            // examined.
            var log = Path.Combine(System.AppContext.BaseDirectory, "WorkflowFramework.log");
            var before = File.Exists(log) ? File.ReadAllText(log) : string.Empty;

            // Copying into a folder that does not exist fails, and the message is
            // SourceFilePathCannotbeCopy formatted with only the source.
            Assert.False(Execute(FileHandler.Copy, source, Path.Combine(folder.Path, "missing", "a.txt"), out var message));
            Assert.Equal(string.Format(Resource.SourceFilePathCannotbeCopy, source), message);
            var added = File.ReadAllText(log).Substring(before.Length);
            // The log entry follows LogFormat, so it starts with the method name CopyFile, a colon
            // and the returned message.
            Assert.Contains("CopyFile: " + message, added);
        }

        [Fact]
        public void UndoExecuteParameter_DeletesCopiesAndRejectsMove()
        {
            using var folder = new TempFolder();
            var dno = folder.Write("dno.txt", "a");
            var dee = folder.Write("dee.txt", "a");
            var message = string.Empty;

            // Undo of CopyDNO and CopyDEE deletes the destination file; no source is needed for
            // it.
            Assert.True(m_Handler.UndoExecuteParameter(new Parameter { Action = FileHandler.CopyDNO, Destination = dno }, ref message));
            Assert.True(m_Handler.UndoExecuteParameter(new Parameter { Action = FileHandler.CopyDEE, Destination = dee }, ref message));
            Assert.False(File.Exists(dno) || File.Exists(dee));

            // A destination that CopyDNO found already there is not the job's to delete.
            var source = folder.Write("in/a.txt", "new");
            // kept exists before the copy, so CopyDNO leaves it untouched, and undo through the
            // same Parameter object must leave it too, keeping "old".
            var kept = folder.Write("kept.txt", "old");
            var param = new Parameter { Action = FileHandler.CopyDNO, Source = source, Destination = kept, RequiredFile = "false" };
            Assert.True(m_Handler.ExecuteParameter(param, ref message));
            Assert.True(m_Handler.UndoExecuteParameter(param, ref message));
            Assert.Equal("old", File.ReadAllText(kept));

            // Move has no undo; the call fails with UndoTheActionUnResolved formatted with Move.
            Assert.False(m_Handler.UndoExecuteParameter(new Parameter { Action = FileHandler.Move }, ref message));
            Assert.Equal(string.Format(Resource.UndoTheActionUnResolved, FileHandler.Move), message);
        }
    }
}
