/*
 * Tests that property metadata read through TypeDescriptor follows runtime changes made on a
 * settings object. SampleSettings owns a DynamicAttributeManager and exposes it through
 * IDynamicAttributeManager, so ReadOnly and Browsable flags set there show up in the descriptors.
 * OrderProperty numbers decide descriptor order, and Description attributes on ReaderMode give the
 * enum its display texts. Each assertion sees the state left by the SetAttribute or SetValue call
 * before it.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;
using Tools.ComponentModel.Design;
using Xunit;

namespace EPTE.Tests.Tools
{
    public enum ReaderMode
    {
        [Description("Príchod")] Into,
        [Description("Odchod")] OutOf,
        [Description("Obed")] Lunch
    }

    /// <summary>Settings object as 001/002 write them (see DataTransfer Database).</summary>
    public class SampleSettings : ExpandableObject, IDynamicAttributeManager
    {
        /// <summary>
        /// One manager per instance, so attributes set on one settings object leave every other
        /// instance untouched; the property below hands out this same instance.
        /// </summary>
        private readonly DynamicAttributeManager manager = new DynamicAttributeManager();

        [OrderProperty(2)] public string Name { get; set; }
        [OrderProperty(1)] public int Port { get; set; }
        [OrderProperty(3)] public ReaderMode Mode { get; set; }
        [OrderProperty(4)] public string Server { get; set; }

        [Browsable(false), XmlIgnore]
        public DynamicAttributeManager DynamicAttributeManager { get { return manager; } }
        [Browsable(false), XmlIgnore]
        public System.Windows.Forms.PropertyGrid PropertyGrid { get; set; }

        public void Refresh()
        {
            // Server stays browsable only while Port is non-zero; with Port 0 the call passes
            // false and hides it.
            manager.SetAttribute(DynamicAttributeType.Browsable, this, "Server", Port != 0);
        }
    }

    public class DynamicAttributeTests
    {
        private static PropertyDescriptorCollection Shown(object o)
        {
            // Filtering on BrowsableAttribute.Yes drops each property marked or made
            // non-browsable, which is how these tests observe hiding.
            return TypeDescriptor.GetProperties(o, new Attribute[] { BrowsableAttribute.Yes });
        }

        [Fact]
        public void SetAttribute_ReadOnlyAndBrowsable_SeenThroughTypeDescriptor()
        {
            SampleSettings s = new SampleSettings();
            Assert.False(TypeDescriptor.GetProperties(s)["Name"].IsReadOnly);
            s.DynamicAttributeManager.SetAttribute(DynamicAttributeType.ReadOnly, s, "Name", true);
            Assert.True(TypeDescriptor.GetProperties(s)["Name"].IsReadOnly);

            Assert.NotNull(Shown(s)["Port"]);
            s.DynamicAttributeManager.SetAttribute(DynamicAttributeType.Browsable, s, "Port", false);
            Assert.Null(Shown(s)["Port"]);
            Assert.Null(Shown(s)["DynamicAttributeManager"]);

            // a value set through the descriptor runs Refresh, whose rule hides Server while Port is 0
            TypeDescriptor.GetProperties(s)["Port"].SetValue(s, "0");
            Assert.Equal(0, s.Port);
            Assert.Null(Shown(s)["Server"]);
        }

        [Fact]
        public void OrderProperty_SortsDescriptors()
        {
            string[] names = Shown(new SampleSettings()).Cast<PropertyDescriptor>().Select(p => p.Name).ToArray();
            // The order follows the OrderProperty numbers 1 to 4, not the declaration order, where
            // Name comes before Port.
            Assert.Equal(new[] { "Port", "Name", "Mode", "Server" }, names);
        }

        [Fact]
        public void EnumProperty_DescriptionShownAndParsed()
        {
            SampleSettings s = new SampleSettings { Mode = ReaderMode.OutOf };
            TypeConverter conv = TypeDescriptor.GetProperties(s)["Mode"].Converter;
            Assert.Equal("Odchod", conv.ConvertToString(s.Mode));
            Assert.Equal(ReaderMode.Lunch, conv.ConvertFromString("Obed"));
            // One standard value per ReaderMode member.
            Assert.Equal(3, conv.GetStandardValues().Count);
        }
    }
}
