/*
 * Holds one flash block's start and end addresses; lookups treat both ends as inclusive.
 */
namespace Norvivex.Creator.Net.Firmware
{
    internal struct FlashBlock
    {
        public int EndAddress;

        public int StartAddress;

        public FlashBlock(int startAddress, int endAddress)
        {
            StartAddress = startAddress;
            EndAddress = endAddress;
        }
    }
}
