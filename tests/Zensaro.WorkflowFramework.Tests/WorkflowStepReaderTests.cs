/*
 * Checks WorkflowStepReader's generic read of a WorkflowStep file into a step whose sets hold the
 * requested parameter type. All Parameter elements of a set, whatever attributes they carry, fold
 * into one parameter object: dataSource elements become entries of dataSources and other
 * attributes fill single properties. A set-level flag such as arrRequired lands on the
 * ParameterSet rather than on the parameter.
 */
using System;
using System.Linq;
using Xunit;

namespace Zensaro.WorkflowFramework.Tests
{
    public class WorkflowStepReaderTests
    {
        [Fact]
        public void ReadWorkflowStep_ReadsGenerateReportsParameter()
        {
            using var folder = new TempFolder();
            // Here the set attributes are spelled subGroupType and subGroupName with a capital G,
            // unlike the job order file, and contentVersion is exposed as FileVersion.
            var file = folder.Write("step.xml",
                @"<WorkflowStep wspGUID=""6f9619ff-8b86-d011-b42d-00c04fc964ff"" wspType=""Reports"" contentVersion=""1.2"">
                  <ParameterSet subGroupType=""Reports"" subGroupName=""All"" executableName=""report"">
                    <Parameter dataSource=""one"" arrFile=""a.arr"" reportFile=""a.pdf"" resultsFile=""a.txt"" reportType=""clinical"" />
                    <Parameter dataSource=""two"" arrFile=""b.arr"" />
                    <Parameter clinicalReportTemplate=""clinical.dotx"" extension=""pdf"" />
                    <Parameter assayTitle=""Assay"" leftBufferSize=""500"" angleOfGeneNames=""true"" />
                    <Parameter arrRequired=""true"" />
                  </ParameterSet>
                </WorkflowStep>");

            // Five Parameter elements give one GenerateReportsParameter; the two dataSource
            // elements become two entries in order, the second without reportFile, resultsFile or
            // reportType.
            var step = new WorkflowStepReader().ReadWorkflowStep<GenerateReportsParameter>(file);

            Assert.Equal(Guid.Parse("6f9619ff-8b86-d011-b42d-00c04fc964ff"), step.WspGUID);
            Assert.Equal("Reports", step.WspType);
            Assert.Equal("1.2", step.FileVersion);
            var set = Assert.Single(step.ParameterSets);
            Assert.Equal("All", set.SubgroupName);
            Assert.Equal("report", set.ExecutableName);
            Assert.True(set.ArrRequired);
            var parameter = Assert.IsType<GenerateReportsParameter>(Assert.Single(set.Parameters));
            Assert.Equal(new[] { "one", "two" }, parameter.dataSources.Select(d => d.dataSource));
            var first = parameter.dataSources[0];
            Assert.Equal(new[] { "a.arr", "a.pdf", "a.txt", "clinical" }, new[] { first.arrFile, first.reportFile, first.resultsFile, first.reportType });
            Assert.Equal("b.arr", parameter.dataSources[1].arrFile);
            Assert.Equal("clinical.dotx", parameter.clinicalReportTemplate.template);
            Assert.Equal("pdf", parameter.clinicalReportTemplate.extension);
            Assert.Equal("Assay", parameter.assayTitle);
            Assert.Equal(500u, parameter.leftBufferSize);
            Assert.True(parameter.angleOfGeneNames);
        }

        [Fact]
        public void ReadWorkflowStep_ReadsQCMetricsParameter()
        {
            using var folder = new TempFolder();
            var file = folder.Write("qc.xml",
                @"<WorkflowStep><ParameterSet>
                    <!-- QC settings -->
                    <Parameter qcconfigfile=""qc.xml"" workflowDisplayName=""QC"" />
                    <Parameter dataSource=""one"" arrFile=""a.arr"" />
                  </ParameterSet></WorkflowStep>");

            // The XML comment is skipped and the two Parameter elements again merge into one
            // QCMetricsParameter with qcconfigfile, workflowDisplayName and a single data source.
            var step = new WorkflowStepReader().ReadWorkflowStep<QCMetricsParameter>(file);

            var parameter = Assert.IsType<QCMetricsParameter>(Assert.Single(Assert.Single(step.ParameterSets).Parameters));
            Assert.Equal("qc.xml", parameter.qcconfigfile);
            Assert.Equal("QC", parameter.workflowDisplayName);
            Assert.Equal("a.arr", Assert.Single(parameter.dataSources).arrFile);
        }
    }
}
