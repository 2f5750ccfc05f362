/*
 * Creates a project folder by copying a template directory from the install location, collects
 * selected sheet set files from the project's Data folder, and can delete a project folder. The
 * install location is read once through FDOT2027C3DEnvironment when the class is first used. Each
 * method takes the project folder path. The sheet set and delete methods turn any exception into a
 * false result, while project creation lets exceptions reach the caller.
 */
using System;
using System.IO;

using FDOT.CADD.Common;
using FDOT.CADD.Common.Logging;
using FDOT.CADD.Common.Xml.Data;

namespace CreateProjectCore
{
    public class Civil3DProject
    {
        /// <summary>
        /// Set once by the static initializer; Path.Combine with a single argument returns that
        /// argument unchanged.
        /// </summary>
        private static readonly string installDirectory = Path.Combine(FDOT2027C3DEnvironment.LocalDirectoryReg);
        public static void CreateCivil3DProject(string projectDirectoryPath)
        {
            string TemplateDir = Path.Combine(installDirectory, "FDOT Project Template");
            // CreateDirectory does nothing if the folder already exists, so the template may be
            // copied into a folder that already holds files.
            Directory.CreateDirectory(projectDirectoryPath);
            FileUtilities.CopyDirectory(TemplateDir, projectDirectoryPath, true);
        }
        /// <summary>
        /// Updates the Civil 3D sheet sets
        /// </summary>
        /// <param name="projectDirectoryPath"></param>
        /// <param name="projectProperties"></param>
        /// <param name="CADDPlatform"></param>
        /// <returns></returns>
        public static bool UpdateCivil3DSheetSets(string projectDirectoryPath, ProjectPropertiesXmlData projectProperties, string CADDPlatform)
        {
            bool isSuccess = false;
            try
            {
                //put the dst files into an array
                string[] sheetSetFiles = new string[5];
                int arrayIndex = 0;
                // The path is built with a backslash separator; if the Data folder does not exist,
                // EnumerateFiles throws DirectoryNotFoundException and the catch below returns
                // false.
                var sheetSetTemplateFolder = new DirectoryInfo(projectDirectoryPath + "\\Data");
                foreach (var sheetSetFile in sheetSetTemplateFolder.EnumerateFiles("*.dst"))
                {
                    // Names are compared exactly and case-sensitively, so only these five names
                    // are collected, in the order the file system enumerates them; other .dst
                    // files are skipped.
                    if (sheetSetFile.Name == "FDOT ARCHTECTURAL.dst" ||
                        sheetSetFile.Name == "FDOT GEOLOGIST.dst" ||
                        sheetSetFile.Name == "FDOT LANDSCAPE ARCHITECT.dst" ||
                        sheetSetFile.Name == "FDOT MASTER SHEET SET TEMPLATE.dst" ||
                        sheetSetFile.Name == "FDOT SURVEYING.dst")
                    {
                        sheetSetFiles[arrayIndex] = sheetSetFile.FullName;
                        arrayIndex += 1;
                    }
                }
            }
            catch (Exception)
            {
                // Any failure, such as a missing folder or an access error, is reported as false
                // instead of being thrown.
                return false;
            }
            return isSuccess;
        }
        /// <summary>
        /// Deletes the Civil 3D project.
        /// </summary>
        /// <param name="projectDirectoryPath"></param>
        /// <returns></returns>
        public static bool DeleteProject(string projectDirectoryPath)
        {
            try
            {
                // The recursive delete removes all contents; a missing folder, a file in use or an
                // access error gives false.
                Directory.Delete(projectDirectoryPath, true);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

    }
}
