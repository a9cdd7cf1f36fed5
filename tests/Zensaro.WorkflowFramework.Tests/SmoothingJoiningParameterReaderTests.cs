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
                    <smoothMaximumStateJump>3</smoothMaximumStateJump>
                    <joinMaximumMarkerCount>50</joinMaximumMarkerCount>
                    <joinLimitLength></joinLimitLength>
                  </CopyNumberSmoothRule></dataProcessRules></DataProcessConfiguration>");

            var rules = new SmoothingJoiningParameterReader().ReadDataProcessRules(file);

            Assert.True(rules.smoothEnabled);
            Assert.Equal(3d, rules.smoothMaximumStateJump);
            Assert.Equal(50u, rules.joinMaximumMarkerCount);
            Assert.False(rules.joinLimitLength);
            Assert.False(rules.joinEnabled);
        }
    }
}
