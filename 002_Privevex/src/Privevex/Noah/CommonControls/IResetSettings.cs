/*
 * Two reset operations, Reset and ResetToDefault, neither taking arguments nor returning results.
 */
namespace Privevex.Noah.CommonControls
{

  public interface IResetSettings
  {
    void Reset();

    void ResetToDefault();
  }
}
