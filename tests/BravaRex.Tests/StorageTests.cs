/*
 * Exercises three storage helpers with small sample types declared first. XmlSerializationHelper
 * and XmlSerializableDictionary are tested on XML round trips, TableReader and PipeSerializer on
 * pipe-delimited tables, and StructSerializer on raw struct-to-byte copies. Besides round trips,
 * the tests check how each helper treats null, empty, malformed or missing input.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using BravaRex.Common;
using Xunit;

namespace BravaRex.Tests
{
    public class Settings
    {
        /// <summary>
        /// Declared before Name so that, in the empty-dictionary test, an element follows the
        /// dictionary and must still be read.
        /// </summary>
        public XmlSerializableDictionary<string, int> Values { get; set; }

        public string Name { get; set; }
    }

    public class Row
    {
        public string Name { get; set; }

        public int Count { get; set; }

        public ProcessorModel Kind { get; set; }

        public decimal Value { get; set; }
    }

    /// <summary>
    /// Mixes public fields with a property, to show that the table reader sets both kinds of member
    /// on a value type.
    /// </summary>
    public struct FieldRow
    {
        public string Name;
        public ProcessorModel Kind;

        public int Count { get; set; }
    }

    /// <summary>
    /// Has no parameterless constructor, which PipeSerializer rejects with
    /// InvalidOperationException.
    /// </summary>
    public class NoDefaultConstructor
    {
        public NoDefaultConstructor(int value)
        {
        }
    }

    /// <summary>
    /// Pack = 1 removes padding, so the struct takes 4 + 2 + 1 = 7 bytes, as the struct test
    /// asserts.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct Packet
    {
        public int A;
        public ushort B;
        public byte C;
    }

    public class XmlSerializationTests
    {
        [Fact]
        public void ObjectWithDictionary_GoesToXmlAndBack()
        {
            var settings = new Settings { Name = "main", Values = new XmlSerializableDictionary<string, int> { ["a"] = 1, ["b"] = 2 } };

            var copy = XmlSerializationHelper.DeserializeObject<Settings>(XmlSerializationHelper.SerializeToXml(settings));

            Assert.Equal("main", copy.Name);
            Assert.Equal(settings.Values.OrderBy(p => p.Key), copy.Values.OrderBy(p => p.Key));
        }

        [Fact]
        public void EmptyDictionaryElement_ReadsBackEmpty_AndTheNextElementStillReads()
        {
            var settings = new Settings { Name = "after", Values = new XmlSerializableDictionary<string, int>() };

            var copy = XmlSerializationHelper.DeserializeObject<Settings>(XmlSerializationHelper.SerializeToXml(settings));

            Assert.Empty(copy.Values);
            Assert.Equal("after", copy.Name);
        }

        [Fact]
        public void NullOrUnserializableItemAndMissingFile_AreRefused()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");

            // A null item and a plain Dictionary, which XmlSerializer cannot handle, both return
            // false and leave no file behind. Reading a missing or empty path returns null rather
            // than throwing.
            Assert.False(XmlSerializationHelper.SerializeToFile(path, null));
            Assert.False(File.Exists(path));
            Assert.False(XmlSerializationHelper.SerializeToFile(path, new Dictionary<string, int>()));
            Assert.False(File.Exists(path));
            Assert.Null(XmlSerializationHelper.DeserializeFile<Settings>(path));
            Assert.Null(XmlSerializationHelper.DeserializeFile<Settings>(""));
        }
    }

    public class PipeTableTests
    {
        [Fact]
        public void Records_AreWrittenAsPaddedColumns_AndReadBackEqual()
        {
            var rows = new List<Row>
            {
                new Row { Name = "first", Count = 7, Kind = ProcessorModel.S, Value = 1.25m },
                new Row { Name = "a much longer name", Count = 1234, Kind = ProcessorModel.HX, Value = -3m },
            };

            string text = TableReader<Row>.WriteItems(rows);
            // RemoveEmptyEntries drops the empty piece left after the trailing newline.
            string[] lines = text.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);

            // Each column is as wide as its longest header or value: "a much longer name" makes
            // Name 18 wide, while Count, Kind and Value keep their header widths of 5, 4 and 5.
            // Enums are written by name.
            Assert.Equal("|Name              |Count|Kind|Value|", lines[0]);
            Assert.Equal("|first             |7    |S   |1.25 |", lines[1]);
            var read = TableReader<Row>.ReadItems(text);
            Assert.Equal(rows.Select(r => (r.Name, r.Count, r.Kind, r.Value)), read.Select(r => (r.Name, r.Count, r.Kind, r.Value)));
        }

        [Fact]
        public void FieldAndPropertyColumns_AreSetOnStructRecords()
        {
            // The columns here are in a different order from FieldRow's members, so cells are
            // matched to members by header name.
            string text = "|Name |Kind|Count|" + Environment.NewLine + "|x    |HX  |3    |" + Environment.NewLine;

            FieldRow row = Assert.Single(TableReader<FieldRow>.ReadItems(text));

            Assert.Equal(("x", ProcessorModel.HX), (row.Name, row.Kind));
            Assert.Equal(3, row.Count);
        }

        [Fact]
        public void BadTables_Throw_UnknownColumnsAreSkipped_AndAMissingResourceIsNull()
        {
            string misaligned = "|Name|Count|" + Environment.NewLine + "|x|1|extra|" + Environment.NewLine;
            string unknown = "|Name|Other|" + Environment.NewLine + "|x|y|" + Environment.NewLine;

            // A row with more cells than headers throws DataMisalignedException. A header with no
            // matching member is skipped, and the rest of the row still reads.
            Assert.Throws<DataMisalignedException>(() => TableReader<Row>.ReadItems(misaligned));
            Assert.Equal("x", Assert.Single(TableReader<Row>.ReadItems(unknown)).Name);
            Assert.Throws<InvalidOperationException>(() => new PipeSerializer<NoDefaultConstructor>());
            // A resource name that is not found in the assembly yields null instead of an
            // exception.
            Assert.Null(TableReader<Row>.ReadItems(typeof(PipeTableTests).Assembly, "not-there.txt"));
        }
    }

    public class StructSerializerTests
    {
        [Fact]
        public void Struct_GoesToBytesAndBackAtAnOffset()
        {
            var packet = new Packet { A = -5, B = 0xBEEF, C = 9 };
            // Three leading bytes place the packet at offset 3, so the read below must start
            // inside the buffer rather than at 0.
            byte[] bytes = new byte[] { 1, 2, 3 }.Concat(StructSerializer.RawSerialize(packet)).ToArray();

            Assert.Equal(7, bytes.Length - 3);
            Assert.Equal(packet, StructSerializer.RawDeserialize<Packet>(bytes, 3));
            Assert.Equal(default(Packet), StructSerializer.RawDeserialize<Packet>(new byte[6], 0));
        }
    }
}
