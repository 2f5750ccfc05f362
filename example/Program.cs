/*
 * Runs the library end to end from the command line, with args[0] as the financial project number
 * and args[1] as the project folder. CreateCivil3DProject fills the folder first, and every later
 * step writes into it or reads from it. DeleteProject removes the folder last. The platform list
 * and the FM data are each written to a file in the folder and then read back from that file, so
 * the printed values come from disk.
 */
using System;
using System.IO;
using CreateProjectCore;
using FDOT.CADD.Common.Xml.Data;

namespace Example
{
    /// <summary>
    /// Does a caller's part: sets up a project folder, its platform list and its FM details,
    /// then deletes the folder.
    /// </summary>
    public class Program
    {
        /// <summary>
        /// Takes a financial project number and a project folder, and prints what each call gives.
        /// </summary>
        public static void Main(string[] args)
        {
            string number = args[0];
            string folder = args[1];

            Civil3DProject.CreateCivil3DProject(folder);
            Console.WriteLine("Created " + folder + ":");
            // AllDirectories also lists files in subfolders, and each path is printed relative to
            // the folder, so nested template files show their subfolder.
            foreach (var file in Directory.GetFiles(folder, "*", SearchOption.AllDirectories))
            {
                Console.WriteLine("  " + Path.GetRelativePath(folder, file));
            }

            string platformsFile = Path.Combine(folder, "CADDPlatforms.xml");
            // The parameterless Deserialize gives the built-in list. It is saved to
            // CADDPlatforms.xml, and the loop below reads the list back from that saved file.
            CADDPlatformsXml.SerializeCADDPlatformsXml(CADDPlatformsXml.DeserializeCADDPlatformsXml(), platformsFile);
            Console.WriteLine("CADD platforms:");
            foreach (var company in CADDPlatformsXml.DeserializeCADDPlatformsXml(platformsFile).Companies)
            {
                Console.WriteLine("  " + company.CompanyName + ":");
                foreach (var product in company.Products)
                {
                    Console.WriteLine("    " + product.ProductName);
                }
            }

            // The properties object is empty. The tests show this call returns false when the
            // folder has no Data subfolder.
            Console.WriteLine("UpdateCivil3DSheetSets: " + Civil3DProject.UpdateCivil3DSheetSets(folder, new ProjectPropertiesXmlData(), "Civil 3D"));

            string fmFile = Path.Combine(folder, "FM.json");
            // Returns a success flag. The read below needs a number the service knows, since the
            // tests give null Data for an unknown one.
            Console.WriteLine("WriteFMDataToJsonFile: " + FM.WriteFMDataToJsonFile(number, fmFile));
            var data = FM.GetFMDataFromJsonFile(fmFile).Data;
            Console.WriteLine("  Item: " + data.Item);
            Console.WriteLine("  Description: " + data.Description);
            foreach (var location in data.Locations)
            {
                Console.WriteLine("  " + location.County + ", " + location.RoadwayId + ", mileposts " + location.BeginningMilepost + " to " + location.EndingMilepost);
            }
            // Fetches the same number straight from the service rather than from FM.json.
            Console.WriteLine("GetFMDataByFinancialProjectNumber: " + FM.GetFMDataByFinancialProjectNumber(number).Data.Description);

            // Returns true when a folder was removed, and false when none existed. The next line
            // confirms that the folder is gone.
            Console.WriteLine("DeleteProject: " + Civil3DProject.DeleteProject(folder));
            Console.WriteLine("Folder still exists: " + Directory.Exists(folder));
        }
    }
}
