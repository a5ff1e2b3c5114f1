/*
 * Unit tests for BitField32 extraction and insertion, SdkClientToken equality, BlockingSection
 * nesting, the shared ControlValidationManager list and XmpControls.IsVoltage.
 */
using System;
using BravaRex.Common;
using BravaRex.XmpCommon;
using Xunit;

namespace BravaRex.Tests
{
    public class BitField32Tests
    {
        [Fact]
        public void FieldInTheMiddleOfAWord()
        {
            // Start bit 8, width 8 on 0x12345678: Get shifts right by 8 and masks to 0x56, Filter
            // keeps those bits in place as 0x5600, and Value cuts 0x1FF to 0xFF before shifting it
            // up.
            var field = new BitField32(8, 8);
            uint word = 0x12345678;

            Assert.Equal(0x56u, field.Get(word));
            Assert.Equal(0x5600u, field.Filter(word));
            Assert.Equal(0xFF00u, field.Value(0x1FF));
            Assert.Equal(0x1234AB78u, field.Insert(word, 0xAB));
            // Set drops the bit of 0x1AB above the field width, so it writes the same 0xAB that
            // Insert did.
            field.Set(ref word, 0x1AB);
            Assert.Equal(0x1234AB78u, word);
        }

        [Fact]
        public void FullWordField()
        {
            var field = new BitField32(0, 32);
            uint word = 0x12345678;

            Assert.Equal(uint.MaxValue, field.Mask);
            Assert.Equal(word, field.Get(word));
            Assert.Equal(0xCAFEF00Du, field.Insert(word, 0xCAFEF00D));
            field.Set(ref word, 0xCAFEF00D);
            Assert.Equal(0xCAFEF00Du, word);
        }

        [Fact]
        public void FieldPastThe32Bits_Throws()
        {
            // A start of 8 plus 25 bits passes bit 32 and is rejected, while a start of
            // uint.MaxValue is expected to overflow instead.
            Assert.Throws<ArgumentException>(() => new BitField32(8, 25));
            Assert.Throws<OverflowException>(() => new BitField32(uint.MaxValue, 2));
        }
    }

    public class SdkClientTokenAndBlockingSectionTests
    {
        [Fact]
        public void Tokens_CompareByProcessId()
        {
            var a = new SdkClientToken { ProcessId = 5 };
            var b = new SdkClientToken { ProcessId = 5 };
            var c = new SdkClientToken { ProcessId = 6 };

            Assert.True(a == b);
            Assert.True(a != c);
            Assert.True(a.Equals((object)b));
            // Equals(object) with a boxed int gives false; it does not compare the number with
            // ProcessId.
            Assert.False(a.Equals((object)5));
            Assert.Equal(a.GetHashCode(), b.GetHashCode());
        }

        [Fact]
        public void NestedBlocks_KeepBlockingUntilTheLastIsDisposed_AndNeverGoNegative()
        {
            var section = new BlockingSection();
            IDisposable outer = section.Block();
            IDisposable inner = section.Block();

            inner.Dispose();
            Assert.True(section.IsBlocking);
            outer.Dispose();
            Assert.False(section.IsBlocking);
            // A second Dispose of the same handle must leave the count at zero, and the Block that
            // follows proves this by blocking again at once.
            outer.Dispose();
            Assert.False(section.IsBlocking);

            using (section.Block())
            {
                Assert.True(section.IsBlocking);
            }
        }
    }

    public class ControlValidationTests
    {
        [Fact]
        public void Results_AreListed_AndClearEmptiesThem()
        {
            // The manager is static, so it is cleared first to drop results left by other tests.
            ControlValidationManager.Clear();
            ControlValidationManager.AddResult(new ControlValidationResult { Id = 1, Description = "first" });
            ControlValidationManager.Add(2, default(ValidationErrorType), "second");

            // Results keep the order they were added in, whether AddResult or Add was used.
            Assert.Equal(new uint[] { 1, 2 }, ControlValidationManager.ValidationResults.ConvertAll(r => r.Id));
            Assert.Equal("second", ControlValidationManager.ValidationResults[1].Description);
            ControlValidationManager.Clear();
            Assert.Empty(ControlValidationManager.ValidationResults);
        }

        [Fact]
        public void IsVoltage_HoldsForEachVoltageFlagAndForAllFourTogether()
        {
            Assert.True(XmpControls.PreVoltage.IsVoltage());
            Assert.True(XmpControls.SoftVoltage.IsVoltage());
            Assert.True(XmpControls.Memory_N_Voltage.IsVoltage());
            Assert.True((XmpControls.Memory_N_Voltage | XmpControls.Core | XmpControls.SoftVoltage | XmpControls.PreVoltage).IsVoltage());
            Assert.False(XmpControls.Core.IsVoltage());
            // Two voltage flags together do not match, because IsVoltage compares whole values.
            Assert.False((XmpControls.PreVoltage | XmpControls.SoftVoltage).IsVoltage());
        }
    }
}
