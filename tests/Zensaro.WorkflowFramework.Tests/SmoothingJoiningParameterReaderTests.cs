/*
 * Checks that SmoothingJoiningParameterReader reads the CopyNumberSmoothRule child elements as
 * typed values, parsing numbers the same way under any current culture.
 */
using System.Globalization;
using Xunit;

namespace Zensaro.WorkflowFramework.Tests
{
    public class SmoothingJoiningParameterReaderTests
    {
        [Fact]
        public void ReadDataProcessRules_ReadsSmoothRuleElements()
        {
            using var folder = new TempFolder();
            var file = folder.Write("rules.xml",
                @"<DataProcessConfiguration><dataProcessRules><CopyNumberSmoothRule>
                    <smoothEnabled>true</smoothEnabled>
                    <smoothMaximumStateJump>0.5</smoothMaximumStateJump>
                    <joinMaximumMarkerCount>50</joinMaximumMarkerCount>
                    <joinLimitLength></joinLimitLength>
                  </CopyNumberSmoothRule></dataProcessRules></DataProcessConfiguration>");

            // The file's numbers are written with a decimal point whatever the machine's culture.
            var culture = CultureInfo.CurrentCulture;
            // de-DE uses a comma as its decimal separator, so a culture-bound parse would not read
            // 0.5 correctly; the previous culture is restored before the asserts.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            var rules = new SmoothingJoiningParameterReader().ReadDataProcessRules(file);
            CultureInfo.CurrentCulture = culture;

            Assert.True(rules.smoothEnabled);
            Assert.Equal(0.5, rules.smoothMaximumStateJump);
            Assert.Equal(50u, rules.joinMaximumMarkerCount);
            // An empty joinLimitLength element reads as false, and joinEnabled, absent from the
            // file, also stays false.
            Assert.False(rules.joinLimitLength);
            Assert.False(rules.joinEnabled);
        }
    }
}
