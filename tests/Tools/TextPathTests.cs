/*
 * Unit tests for small helpers: diacritic stripping in Tools.Text.Text, relative path evaluation
 * in IOService, deep cloning of a list in CloningConverting, and applying an XSLT file with
 * XmlService. Each test builds its input inline, temporary files included, and removes what it
 * creates.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Tools.Sys;
using Tools.Xml;
using Xunit;

namespace EPTE.Tests.Tools
{
    public class TextPathTests
    {
        [Fact]
        public void ConvertNationalToBasic_StripsSlovakDiacritics()
        {
            Assert.Equal("Zltucky kon upel dabelske ody, LSCTZYAIEAUONDRLO",
                global::Tools.Text.Text.ConvertNationalToBasic("Žltučký kôň úpel ďábelské ódy, ĽŠČŤŽÝÁÍÉÄÚÔŇĎŔĹÓ"));
            // Characters in the exception list stay as they are; only š, č, ž and ý are reduced.
            Assert.Equal("ľscťzy", global::Tools.Text.Text.ConvertNationalToBasic("ľščťžý", new List<char> { 'ľ', 'ť' }));
            Assert.Equal("Lukasz Paclawa, Timisoara", global::Tools.Text.Text.ConvertNationalToBasic("Łukasz Pącława, Timişoara"));
        }

        [Fact]
        public void EvaluateRelativePath()
        {
            // Paths are built from the platform separator so the expected strings hold on both
            // Windows and Unix.
            char s = Path.DirectorySeparatorChar;
            string main = s + "opt" + s + "epte", file = s + "opt" + s + "epte" + s + "img" + s + "b.png";
            Assert.Equal("." + s + "img" + s + "b.png", IOService.EvaluateRelativePath(main, file));
            // From main/bin the file lies one level up, so the result starts with .. instead of .
            // as above.
            Assert.Equal(".." + s + "img" + s + "b.png", IOService.EvaluateRelativePath(main + s + "bin", file));
            // With the third argument false, the absolute file path comes back unchanged.
            Assert.Equal(file, IOService.EvaluateRelativePath(main + s + "bin", file, false));
            // A base directory that shares nothing with the file beyond the root also yields the
            // absolute path.
            Assert.Equal(file, IOService.EvaluateRelativePath(s + "srv", file));
        }

        public class Item : ICloneable
        {
            public string Name { get; set; }
            public object Clone() { return new Item { Name = Name }; }
        }

        public class Items : List<Item> { }

        [Fact]
        public void CreateDeepClone_CopiesListWithClonedItems()
        {
            // The null entry checks that cloning keeps null elements in place rather than failing
            // on them.
            Items source = new Items { new Item { Name = "A" }, null, new Item { Name = "B" } };
            Items clone = (Items)CloningConverting.CreateDeepClone(source);
            Assert.NotSame(source, clone);
            Assert.Equal(3, clone.Count);
            // Elements are new objects made through Item.Clone, not the same references.
            Assert.NotSame(source[0], clone[0]);
            Assert.Equal("B", clone[2].Name);
            Assert.Null(clone[1]);
        }

        [Fact]
        public void XslTransformDocument()
        {
            string xsl = Path.Combine(Path.GetTempPath(), "epte-" + Guid.NewGuid().ToString("N") + ".xsl");
            File.WriteAllText(xsl, "<xsl:stylesheet version='1.0' xmlns:xsl='http://www.w3.org/1999/XSL/Transform'>" +
                "<xsl:output method='text'/><xsl:template match='/'><xsl:for-each select='//r'><xsl:value-of select='@n'/>;</xsl:for-each></xsl:template></xsl:stylesheet>");
            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<readers><r n='Vrátnica'/><r n='Jedáleň'/></readers>");
            // The stylesheet emits each r element's n attribute followed by a semicolon, one entry
            // per element in document order.
            try { Assert.Equal("Vrátnica;Jedáleň;", XmlService.XslTransformDocument(doc, xsl)); }
            finally { File.Delete(xsl); }
        }
    }
}
