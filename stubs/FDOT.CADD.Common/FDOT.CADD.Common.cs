// Stand-in for the outside library FDOT.CADD.Common, which no registry serves: only the members
// that CreateProjectCore uses, so that its Civil 3D project jobs build and run here.
using System;
using System.IO;

namespace FDOT.CADD.Common
{
    /// <summary>
    /// Settings of the installed CADD environment.
    /// </summary>
    public static class FDOT2027C3DEnvironment
    {
        /// <summary>
        /// The install directory; on a user's machine it comes from the Windows registry, here
        /// from the environment variable FDOT_LOCAL_DIRECTORY.
        /// </summary>
        public static string LocalDirectoryReg
        {
            get { return Environment.GetEnvironmentVariable("FDOT_LOCAL_DIRECTORY"); }
        }
    }

    /// <summary>
    /// File and folder helpers.
    /// </summary>
    public static class FileUtilities
    {
        /// <summary>
        /// Copies the files of sourceDir into destDir, creating destDir when it is missing, and
        /// with copySubDirs the subfolders too, recursively.
        /// </summary>
        public static void CopyDirectory(string sourceDir, string destDir, bool copySubDirs)
        {
            var source = new DirectoryInfo(sourceDir);
            Directory.CreateDirectory(destDir);
            foreach (var file in source.GetFiles())
            {
                file.CopyTo(Path.Combine(destDir, file.Name));
            }
            if (copySubDirs)
            {
                foreach (var subDir in source.GetDirectories())
                {
                    CopyDirectory(subDir.FullName, Path.Combine(destDir, subDir.Name), true);
                }
            }
        }
    }
}

namespace FDOT.CADD.Common.Logging
{
    // Nothing of the logging namespace is called; this type only lets its using line compile.
    internal static class Log
    {
    }
}

namespace FDOT.CADD.Common.Xml.Data
{
    /// <summary>
    /// A project's properties, handed to the sheet-set update; none of its members are called.
    /// </summary>
    public class ProjectPropertiesXmlData
    {
    }
}
