/*
 * Checks that DxParameterReader turns a Settings file into one object, filling each property from
 * whichever Parameter element carries it and leaving properties the file never names at their
 * defaults.
 */
using Xunit;

namespace Zensaro.WorkflowFramework.Tests
{
    public class DxParameterReaderTests
    {
        [Fact]
        public void Read_SetsOneSettingPerParameterElement()
        {
            using var folder = new TempFolder();
            var file = folder.Write("dx.xml",
                @"<Settings>
                  <Parameter clinicalReportTemplate=""clinical.dotx"" extension=""pdf"" />
                  <Parameter dataRedaction=""names"" />
                  <Parameter angleOfGeneNames=""true"" />
                  <Parameter leftBufferSize=""500"" />
                </Settings>");
            // A file with another root but the same Parameter element is expected to yield no
            // dataRedaction, so only a Settings-rooted file supplies values.
            var other = folder.Write("other.xml", @"<Other><Parameter dataRedaction=""names"" /></Other>");
            var reader = new DxParameterReader();

            var dx = reader.Read(file);

            Assert.Equal("clinical.dotx", dx.clinicalReportTemplate.template);
            Assert.Equal("pdf", dx.clinicalReportTemplate.extension);
            Assert.Null(dx.resultsSummaryReportTemplate);
            Assert.Equal("names", dx.dataRedaction);
            Assert.True(dx.angleOfGeneNames);
            Assert.Equal(500u, dx.leftBufferSize);
            // rightBufferSize appears in no element, so it stays at the unsigned default of zero.
            Assert.Equal(0u, dx.rightBufferSize);
            Assert.Null(reader.Read(other).dataRedaction);
        }
    }
}
