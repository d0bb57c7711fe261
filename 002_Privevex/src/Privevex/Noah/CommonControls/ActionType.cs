/*
 * Action kinds; None is 2, so an unset value defaults to PureTone.
 */
namespace Privevex.Noah.CommonControls
{
    public enum ActionType
    {
        PureTone,
        Speech,
        None,
    }

}
