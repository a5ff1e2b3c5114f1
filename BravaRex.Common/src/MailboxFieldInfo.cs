/*
 * Describes one mailbox field through a fluent builder: DescribedAs starts a fresh description,
 * and each ...Is method stores one value and returns the same instance so settings chain in one
 * expression. Values never set keep their type's default, except the data format, which starts as
 * a raw value format.
 */
using BravaRex.Common.DataFormats;

namespace BravaRex.Common
{
    public class MailboxFieldInfo : FieldInfoBase<MailboxFieldInfo>
    {
        public MailboxFieldInfo()
        {
            // Gives a default format so descriptions that never call DataFormatIs still have one.
            DataFormat = new RawValueFormat();
        }

        /// <summary>
        /// Builds a new instance on every read, so separate chains never share state.
        /// </summary>
        public static MailboxFieldInfo DescribedAs
        {
            get { return new MailboxFieldInfo(); }
        }

        public uint Id { get; private set; }
        public string Name { get; private set; }
        public MailboxCommand ReadCommand { get; private set; }
        public MailboxCommand WriteCommand { get; private set; }
        /// <summary>
        /// Unlike the other properties, Param1 can also be assigned directly after building.
        /// </summary>
        public uint Param1 { get; set; }
        public uint Param2 { get; private set; }
        public uint Length { get; private set; }
        public uint Offset { get; private set; }
        public IValueFormat<decimal> DataFormat { get; private set; }

        public MailboxFieldInfo IdIs(uint value)
        {
            Id = value;
            return this;
        }

        public MailboxFieldInfo ReadCommandIs(MailboxCommand value)
        {
            ReadCommand = value;
            return this;
        }

        public MailboxFieldInfo WriteCommandIs(MailboxCommand value)
        {
            WriteCommand = value;
            return this;
        }

        public MailboxFieldInfo Param1Is(uint value)
        {
            Param1 = value;
            return this;
        }

        public MailboxFieldInfo Param2Is(uint value)
        {
            Param2 = value;
            return this;
        }

        /// <summary>
        /// Takes a byte, so offsets and lengths set through the builder range from 0 to 255
        /// although the properties are uint.
        /// </summary>
        public MailboxFieldInfo OffsetIs(byte value)
        {
            Offset = value;
            return this;
        }

        public MailboxFieldInfo LengthIs(byte value)
        {
            Length = value;
            return this;
        }

        public MailboxFieldInfo NameIs(string value)
        {
            Name = value;
            return this;
        }

        /// <summary>
        /// Replaces the raw default set by the constructor.
        /// </summary>
        public MailboxFieldInfo DataFormatIs(IValueFormat<decimal> value)
        {
            DataFormat = value;
            return this;
        }
    }
}
