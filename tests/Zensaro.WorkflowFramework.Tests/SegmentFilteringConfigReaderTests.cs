/*
 * Checks that SegmentFilteringConfigReader picks, for each requested settings type, the
 * FilterLimitSetting whose annotationType belongs to that type, with regionFilterSettings left
 * aside. Attributes missing from the chosen entry leave the unsigned properties at zero.
 */
using Xunit;

namespace Zensaro.WorkflowFramework.Tests
{
    public class SegmentFilteringConfigReaderTests
    {
        [Fact]
        public void ReadFilterSettings_PicksEachTypesOwnEntry()
        {
            using var folder = new TempFolder();
            var file = folder.Write("filter.xml",
                @"<FilterLimitSettings>
                  <regionFilterSettings><BioRegionFilterSetting bioRegionID=""1"" /></regionFilterSettings>
                  <segmentFilterSettings>
                    <FilterLimitSetting annotationType=""/experiment/copynumber/gain?segments"" markerCountFilteringEnabled=""true"" minimumMarkerCount=""10"" />
                    <FilterLimitSetting annotationType=""/experiment/copynumber/loss?segments"" lengthFilteringEnabled=""true"" minimumLength=""200"" />
                    <FilterLimitSetting annotationType=""/Experiment/LOH?segments"" minimumMarkerCount=""30"" minimumLength=""3000"" />
                  </segmentFilterSettings></FilterLimitSettings>");
            var reader = new SegmentFilteringConfigReader();

            // Gain, loss and LOH are read from one file by type argument alone; the LOH
            // annotationType is capitalised differently from the copy-number ones, and this exact
            // text must still be matched.
            var gain = reader.ReadFilterSettings<SegmentFilterParameterGain>(file);
            var loss = reader.ReadFilterSettings<SegmentFilterParameterLoss>(file);
            var loh = reader.ReadFilterSettings<SegmentFilterParameterLoh>(file);

            Assert.True(gain.markerCountFilteringEnabled);
            Assert.Equal(10u, gain.minimumMarkerCount);
            Assert.Equal(0u, gain.minimumLength);
            Assert.True(loss.lengthFilteringEnabled);
            Assert.Equal(200u, loss.minimumLength);
            // loss gets zero for minimumMarkerCount although the LOH entry holds 30, so values
            // from another entry are not mixed in.
            Assert.Equal(0u, loss.minimumMarkerCount);
            Assert.Equal(30u, loh.minimumMarkerCount);
            Assert.Equal(3000u, loh.minimumLength);
        }
    }
}
