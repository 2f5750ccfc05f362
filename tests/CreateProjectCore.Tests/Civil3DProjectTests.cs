/*
 * Tests project creation, deletion and the sheet-set update against a small template tree under a
 * random temp root. The static constructor builds the tree and sets the environment variable
 * before any test body runs. Each test then uses its own subfolder of that root.
 */
using System;
using System.IO;
using FDOT.CADD.Common.Xml.Data;
using Xunit;

namespace CreateProjectCore.Tests
{
    public class Civil3DProjectTests
    {
        /// <summary>
        /// One random root per run, shared by every test in this class.
        /// </summary>
        private static readonly string root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        // Civil3DProject reads FDOT_LOCAL_DIRECTORY once, when it is first used.
        static Civil3DProjectTests()
        {
            // The template has a top-level file and a file under Data, so the copy test can show
            // that subfolders are copied too.
            var template = Path.Combine(root, "FDOT Project Template");
            Directory.CreateDirectory(Path.Combine(template, "Data"));
            File.WriteAllText(Path.Combine(template, "readme.txt"), "template");
            File.WriteAllText(Path.Combine(template, "Data", "FDOT SURVEYING.dst"), "sheets");
            Environment.SetEnvironmentVariable("FDOT_LOCAL_DIRECTORY", root);
        }

        [Fact]
        public void CreateCopiesTemplateWithSubfoldersAndDeleteRemovesIt()
        {
            var project = Path.Combine(root, "projects", "P1");

            Civil3DProject.CreateCivil3DProject(project);

            Assert.Equal("template", File.ReadAllText(Path.Combine(project, "readme.txt")));
            Assert.Equal("sheets", File.ReadAllText(Path.Combine(project, "Data", "FDOT SURVEYING.dst")));
            // One test covers both calls: delete must report true and the folder must then be
            // gone.
            Assert.True(Civil3DProject.DeleteProject(project));
            Assert.False(Directory.Exists(project));
        }

        [Fact]
        public void DeleteOfMissingFolderIsFalse()
        {
            // Nothing is ever created at this path.
            Assert.False(Civil3DProject.DeleteProject(Path.Combine(root, "missing")));
        }

        [Fact]
        public void SheetSetsWithoutDataFolderIsFalse()
        {
            // A plain folder has no Data subfolder, unlike one made from the template, and that is
            // what makes the update return false.
            var project = Path.Combine(root, "empty");
            Directory.CreateDirectory(project);

            Assert.False(Civil3DProject.UpdateCivil3DSheetSets(project, new ProjectPropertiesXmlData(), "Civil 3D"));
        }
    }
}
