/*
 * Tests FM calls against a local service started once from projects.json in the test output
 * folder. The tests cover a write to a JSON file and its read-back, a direct lookup, an unknown
 * number and a number that is too short.
 */
using System;
using System.IO;
using Xunit;

namespace CreateProjectCore.Tests
{
    public class FMTests
    {
        // The FM service stand-in answers at Properties.Resources.ServiceLocation.
        static FMTests()
        {
            // The static constructor starts the service before the first test runs.
            FMService.Program.Start(Path.Combine(AppContext.BaseDirectory, "projects.json"));
        }

        [Fact]
        public void WrittenProjectLoadsBackFromJsonFile()
        {
            var path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".json");

            Assert.True(FM.WriteFMDataToJsonFile("43361015201", path));
            var data = FM.GetFMDataFromJsonFile(path).Data;
            // Deleted before the asserts, so a failing assert leaves no temp file.
            File.Delete(path);

            Assert.Equal("SR 60 FROM US 27 TO CR 630", data.Description);
            var location = Assert.Single(data.Locations);
            // Mileposts are doubles, so fractional values such as 14.875 must survive the JSON
            // round trip.
            Assert.Equal(10.2, location.BeginningMilepost);
            Assert.Equal(14.875, location.EndingMilepost);
        }

        [Fact]
        public void LookUpReturnsProject()
        {
            var data = FM.GetFMDataByFinancialProjectNumber("23894825201").Data;

            Assert.Equal("238948", data.Item);
            Assert.Equal("I-10 BRIDGE REPLACEMENT OVER OCHLOCKONEE RIVER", data.Description);
        }

        [Fact]
        public void UnknownNumberGivesNullData()
        {
            // An unknown number still returns a result object, and only its Data is null.
            Assert.Null(FM.GetFMDataByFinancialProjectNumber("43361015202").Data);
        }

        [Fact]
        public void ShortNumberThrowsBeforeAnyRequest()
        {
            // This number has ten digits, against eleven in the others, and the lookup throws
            // ArgumentOutOfRangeException for it.
            Assert.Throws<ArgumentOutOfRangeException>(() => FM.GetFMDataByFinancialProjectNumber("4336101520"));
        }
    }
}
