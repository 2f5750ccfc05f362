/*
 * Checks the three ways the platform list loads: the built-in list with no path, a list saved and
 * read back from a file, and a path with no file, which loads as null instead of throwing.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace CreateProjectCore.Tests
{
    public class CADDPlatformsXmlTests
    {
        [Fact]
        public void BuiltInListIsAutodeskWithCivil3DAndAutoCAD()
        {
            var platforms = CADDPlatformsXml.DeserializeCADDPlatformsXml();

            // Assert.Single fails unless there is exactly one company, and it returns that
            // company.
            var company = Assert.Single(platforms.Companies);
            Assert.Equal("Autodesk", company.CompanyName);
            // Sequence equality compares element by element, so the products must come back in
            // this order.
            Assert.Equal(new[] { "Civil 3D", "AutoCAD" }, company.Products.Select(p => p.ProductName));
        }

        [Fact]
        public void SavedListLoadsBack()
        {
            // The random temp name keeps runs apart. The file is deleted before the asserts, so a
            // failing assert leaves nothing behind.
            var path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xml");
            var platforms = new CADDPlatformsXml();
            platforms.Companies.Add(new Company { CompanyName = "Autodesk", Products = new List<Product> { new Product { ProductName = "Civil 3D" } } });
            platforms.Companies.Add(new Company { CompanyName = "Bentley", Products = new List<Product> { new Product { ProductName = "OpenRoads" }, new Product { ProductName = "MicroStation" } } });

            CADDPlatformsXml.SerializeCADDPlatformsXml(platforms, path);
            var loaded = CADDPlatformsXml.DeserializeCADDPlatformsXml(path);
            File.Delete(path);

            Assert.Equal(new[] { "Autodesk", "Bentley" }, loaded.Companies.Select(c => c.CompanyName));
            // Checks the second company's products, which shows that nested lists keep their order
            // through the round trip.
            Assert.Equal(new[] { "OpenRoads", "MicroStation" }, loaded.Companies[1].Products.Select(p => p.ProductName));
        }

        [Fact]
        public void MissingFileLoadsAsNull()
        {
            // A random name with no file behind it gives null, not an exception.
            Assert.Null(CADDPlatformsXml.DeserializeCADDPlatformsXml(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())));
        }
    }
}
