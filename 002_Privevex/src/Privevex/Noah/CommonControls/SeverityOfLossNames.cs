/*
 * Numbers rise from NormalHearing 0 to Profound 6; None is -1, so default(SeverityOfLossNames) is
 * NormalHearing, not None.
 */
namespace Privevex.Noah.CommonControls
{
    public enum SeverityOfLossNames
    {
        None = -1,
        NormalHearing = 0,
        Mild = 1,
        MildToModerate = 2,
        Moderate = 3,
        ModerateToSevere = 4,
        Severe = 5,
        Profound = 6
    }
}
