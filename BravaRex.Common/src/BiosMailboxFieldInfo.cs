/*
 * Describes one BIOS mailbox field as a mutable record built by fluent chaining. DescribedAs hands
 * out a fresh instance, and each Is method assigns one property and returns that same instance, so
 * calls can be strung together in any order. Properties a chain never sets keep their defaults:
 * zero for the four parameters and null for the strings.
 */
namespace BravaRex.Common
{
    public class BiosMailboxFieldInfo : FieldInfoBase<BiosMailboxFieldInfo>
    {
        public BiosMailboxFieldInfo()
        {
        }

        /// <summary>
        /// Creates a new object on every access, so each chain starts from its own instance and no
        /// two entries share state.
        /// </summary>
        public static BiosMailboxFieldInfo DescribedAs => new BiosMailboxFieldInfo();
        public BiosMailboxId Id { get; private set; }
        // The name to display to the user in userfriendly mode.
        public string Name { get; private set; }
        public BiosMailboxCommand ReadCommand { get; private set; }
        public BiosMailboxCommand WriteCommand { get; private set; }
        /// <summary>
        /// ReadParam1 and WriteParam1 have public setters, unlike the other parameters, so code
        /// outside the fluent methods can change them after the chain is built.
        /// </summary>
        public uint ReadParam1 { get; set; }
        public uint ReadParam2 { get; private set; } = 0;
        public uint WriteParam1 { get; set; } = 0;
        public uint WriteParam2 { get; private set; } = 0;

        public string DataFormat { get; private set; }

        /// <summary>
        /// Each Is method overwrites any earlier value, so if a chain sets the same property twice,
        /// the last call wins.
        /// </summary>
        public BiosMailboxFieldInfo IdIs(BiosMailboxId value)
        {
            Id = value;
            return this;
        }

        public BiosMailboxFieldInfo ReadCommandIs(BiosMailboxCommand value)
        {
            ReadCommand = value;
            return this;
        }

        public BiosMailboxFieldInfo WriteCommandIs(BiosMailboxCommand value)
        {
            WriteCommand = value;
            return this;
        }

        public BiosMailboxFieldInfo ReadParam1Is(uint value)
        {
            ReadParam1 = value;
            return this;
        }

        public BiosMailboxFieldInfo ReadParam2Is(uint value)
        {
            ReadParam2 = value;
            return this;
        }

        public BiosMailboxFieldInfo WriteParam1Is(uint value)
        {
            WriteParam1 = value;
            return this;
        }

        public BiosMailboxFieldInfo WriteParam2Is(uint value)
        {
            WriteParam2 = value;
            return this;
        }

        public BiosMailboxFieldInfo NameIs(string value)
        {
            Name = value;
            return this;
        }

        public BiosMailboxFieldInfo DataFormatIs(string value)
        {
            DataFormat = value;
            return this;
        }
    }
}
