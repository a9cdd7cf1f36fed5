/*
 * Checks how JobOrderReader maps a job order XML file: root attributes become typed JobOrder
 * properties, each ParameterSet element becomes a set in document order, and each Parameter
 * element inside it becomes a Parameter of that set. Comments between elements are expected to be
 * skipped rather than counted.
 */
using System;
using System.Linq;
using Xunit;

namespace Zensaro.WorkflowFramework.Tests
{
    public class JobOrderReaderTests
    {
        [Fact]
        public void ReadJobOrder_ReadsRootAttributesAndParameters()
        {
            using var folder = new TempFolder();
            // The root covers a Guid, booleans written as "true" and a createdOn without offset
            // that must equal the same calendar time; the set carries subgroupType, subgroupName
            // and executableName.
            var file = folder.Write("jo.xml",
                @"<JobOrder joGUID=""6f9619ff-8b86-d011-b42d-00c04fc964ff"" joType=""Analysis"" isLocked=""true""
                    arrayID=""A1"" status=""New"" createdOn=""2026-01-02T03:04:05"" isReadOnly=""true"">
                  <ParameterSet subgroupType=""Files"" subgroupName=""Inputs"" executableName=""run"">
                    <Parameter source=""in/a.txt"" destination=""out/a.txt"" action=""CopyDNO"" errorStrategy=""Fail"" requiredFile=""true"" />
                    <Parameter source=""in/b.txt"" action=""copy"" />
                  </ParameterSet>
                </JobOrder>");

            var jo = new JobOrderReader().ReadJobOrder(file);

            Assert.Equal(Guid.Parse("6f9619ff-8b86-d011-b42d-00c04fc964ff"), jo.JoGUID);
            Assert.Equal("Analysis", jo.JoType);
            Assert.True(jo.IsLocked);
            Assert.Equal("A1", jo.ArrayId);
            Assert.Equal("New", jo.Status);
            Assert.Equal(new DateTime(2026, 1, 2, 3, 4, 5), jo.CreatedOn);
            Assert.True(jo.IsReadOnly);
            var set = Assert.Single(jo.ParameterSets);
            Assert.Equal("Files", set.SubgroupType);
            Assert.Equal("Inputs", set.SubgroupName);
            Assert.Equal("run", set.ExecutableName);
            Assert.Equal(2, set.Parameters.Count);
            var first = set.Parameters[0];
            Assert.Equal("in/a.txt", first.Source);
            Assert.Equal("out/a.txt", first.Destination);
            // The action text CopyDNO matches its member name exactly, so it maps to that member.
            Assert.Equal(FileHandler.CopyDNO, first.Action);
            Assert.Equal(ErrorStrategy.Fail, first.Strategy);
            Assert.Equal("true", first.RequiredFile);
            // "copy" is not a member name as written, so it becomes Unknown
            Assert.Equal(FileHandler.Unknown, set.Parameters[1].Action);
            // A Parameter without requiredFile gets the string "false", not null or empty.
            Assert.Equal("false", set.Parameters[1].RequiredFile);
        }

        [Fact]
        public void ReadJobOrder_KeepsEverySetAndEachFlag()
        {
            using var folder = new TempFolder();
            // isRequired, overwriteOutputFiles and existsOnServer are read from the root as
            // booleans; a comment sits inside the second set as well as between sets.
            var file = folder.Write("jo.xml",
                @"<JobOrder isRequired=""true"" overwriteOutputFiles=""true"" existsOnServer=""false"">
                  <ParameterSet subgroupName=""First""><Parameter source=""a"" /></ParameterSet>
                  <ParameterSet subgroupName=""Second""><Parameter source=""b"" /><!-- note --><Parameter source=""c"" /></ParameterSet>
                  <!-- comments are neither sets nor parameters -->
                </JobOrder>");

            var jo = new JobOrderReader().ReadJobOrder(file);

            Assert.True(jo.IsRequired);
            Assert.True(jo.OverwriteOutputFiles);
            Assert.False(jo.ExistsOnServer);
            // Sets keep file order and each keeps its own parameters: b and c, on either side of
            // the comment, both belong to Second.
            Assert.Equal(new[] { "First", "Second" }, jo.ParameterSets.Select(s => s.SubgroupName));
            Assert.Equal(new[] { "a" }, jo.ParameterSets[0].Parameters.Select(p => p.Source));
            Assert.Equal(new[] { "b", "c" }, jo.ParameterSets[1].Parameters.Select(p => p.Source));
        }
    }
}
