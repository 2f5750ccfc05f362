/*
 * Reads and writes the list of supported CADD platforms as XML shaped like the sample below: a
 * root CADDPlatforms element holding Company elements, each with Product elements. XmlSerializer
 * maps the Companies and Products lists to repeated elements, and each name property to a name
 * attribute. Callers can load either a file on disk, getting null if it is absent, or the copy
 * embedded in the executing assembly, and can write an object back to a file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;

namespace CreateProjectCore
{
    // Sample XML Output:
    // <?xml version="1.0" encoding="utf-8"?>
    // <!-- This file contains a list of the supported CADD platforms. -->
    // <CADDPlatforms>
    //   <Company name="Autodesk">
    //    <Product name="Civil 3D" />
    //    <Product name="AutoCAD" />
    //  </Company>
    //</CADDPlatforms>
    [XmlRoot("CADDPlatforms")]
    public class CADDPlatformsXml
    {

        /// <summary>
        /// StreamWriter opened with only a path truncates any existing file, so this overwrites
        /// outputFilePath; disposing the writer flushes and closes the file before returning.
        /// </summary>
        public static void SerializeCADDPlatformsXml(CADDPlatformsXml caddPlatforms, string outputFilePath)
        {
            var serializer = new XmlSerializer(typeof(CADDPlatformsXml));
            using (TextWriter writer = new StreamWriter(outputFilePath))
            {
                serializer.Serialize(writer, caddPlatforms);
            }
        }

        public static CADDPlatformsXml DeserializeCADDPlatformsXml(string caddPlatformsFile)
        {
            var serializer = new XmlSerializer(typeof(CADDPlatformsXml));
            CADDPlatformsXml caddPlatformsXml = null;
            var caddPlatformsFileInfo = new FileInfo(caddPlatformsFile);
            // A missing file yields null rather than an exception, so callers must check the
            // result; malformed XML still throws from Deserialize.
            if (caddPlatformsFileInfo.Exists)
            {
                using (var stream = new FileStream(caddPlatformsFile, FileMode.Open, FileAccess.Read))
                {
                    caddPlatformsXml = (CADDPlatformsXml)serializer.Deserialize(stream);
                }
            }

            return caddPlatformsXml;
        }

        /// <summary>
        /// Loads the copy built into the executing assembly instead of a file on disk.
        /// </summary>
        public static CADDPlatformsXml DeserializeCADDPlatformsXml()
        {
            CADDPlatformsXml caddPlatformsXml = null;
            var assem = Assembly.GetExecutingAssembly();
            // The lookup expects the resource name to be the assembly's name followed by
            // .CADDPlatforms.xml.
            using var stream = assem.GetManifestResourceStream($"{assem.GetName().Name}.CADDPlatforms.xml");

            var serializer = new XmlSerializer(typeof(CADDPlatformsXml));
            caddPlatformsXml = (CADDPlatformsXml)serializer.Deserialize(stream);

            return caddPlatformsXml;
        }

        /// <summary>
        /// With no wrapper element, each Company is written directly under the root, as in the
        /// sample.
        /// </summary>
        [XmlElement("Company")]
        public List<Company> Companies = new List<Company>();
    }

    [Serializable()]
    public class Company
    {
        [XmlAttribute("name")]
        public string CompanyName { get; set; } = "";
        [XmlElement("Product")]
        public List<Product> Products = new List<Product>();
    }

    [Serializable()]
    public class Product
    {
        [XmlAttribute("name")]
        public string ProductName { get; set; } = "";
    }
}
