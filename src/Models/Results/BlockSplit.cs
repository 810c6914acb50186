/*
 * One integer each for the red and blue blocks.
 */
namespace EVVEVAN.FV2016.Service.Models.Results
{
    public class BlockSplit
    {
        public int Red;
        public int Blue;
    }
}
