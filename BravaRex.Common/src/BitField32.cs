using System;

namespace BravaRex.Common
{
    public class BitField32
    {
        public BitField32( uint offset, uint size )
        {
            // checked makes offset + size overflow throw OverflowException instead of wrapping
            // below 32; e.g. offset 8, size 24 is allowed, offset 8, size 25 is not.
            if( checked( offset + size ) > 32 )
            {
                throw new ArgumentException( string.Format( "Bitfield requested is outside the bounds of a {0}", typeof( uint ).ToString() ) );
            }

            Offset  = offset;
            Size    = size;
            // A shift by 32 is masked to 0 in C#, so a full-width field takes uint.MaxValue
            // directly. Example: offset 4, size 3 gives 0x7 << 4 = 0x70.
            Mask    = ( ( size == 32 ? uint.MaxValue : ( ( ( uint )1 << ( int )size ) - 1 ) ) << ( int )offset );
        }

        //------------------ MEMBERS ------------------------
        public readonly uint Offset;
        public readonly uint Size;

        public readonly uint Mask;

        // ------------------ METHODS -------------------
        public uint Get( uint value )
        {
            return( ( value & Mask ) >> ( int )Offset );
        }
        //
        // Summary:
        //     masks off bits that don't belong to this field; without shifting it to bit 0
        public uint Filter( uint value )
        {
            return( value & Mask );
        }
        //
        // Summary:
        //     shift value up into the bitfield
        public uint Value( uint value )
        {
            return( ( value << ( int )Offset ) & Mask );
        }
        //
        // Summary:
        //     sets the bits of this field in value to those of this field in field, leaving the
        //     other bits untouched
        public void Set( ref uint value, uint field )
        {
            // XOR trick: the inner XOR marks bits that differ, the mask keeps only the field's,
            // and the outer XOR flips just those. Bits of field above Size are dropped by the
            // mask.
            value = value ^ ( ( value ^ ( field << ( int )Offset ) ) & Mask );
        }
        //
        // Summary:
        //     sets the bits of this field in value to those of this field in field, leaving the
        //     other bits untouched
        public uint Insert( uint value, uint field )
        {
            // Same XOR merge as Set, returned instead of written back; value itself is unchanged.
            return( ( Mask & ( ( field << ( int )Offset ) ^ value ) ) ^ value );
        }
    }
}
