/*
 * Exposes a CloseSettingsView event for subscribers that close a settings view.
 */
using System;


namespace Privevex.Noah.CommonControls
{

  public interface ICloseSettings
  {
    event EventHandler CloseSettingsView;
  }
}
