/*
 * Three size options for party letters: large, medium and small.
 */
namespace EVVEVAN.FV2016.Service.Models.Configs
{
	 public enum PartyLetterSize
    {
        Large, Medium, Small
    }
}
