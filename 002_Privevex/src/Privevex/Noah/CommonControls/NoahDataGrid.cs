/*
 * A DataGrid that gives UI Automation a custom peer only when its style chain has one particular
 * shape, and the default peer otherwise.
 */
using System;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using Privevex.Noah.CommonControls.Automation;

namespace Privevex.Noah.CommonControls
{
	public class NoahDataGrid : DataGrid
	{
		/// <summary>
		/// Returns the default peer for the grid unless the style chain matches.
		/// </summary>
		protected override AutomationPeer OnCreateAutomationPeer()
		{
			AutomationPeer peer = null;

			// Each level is checked for null before it is read, so a grid with no style or a
			// shorter BasedOn chain falls through to the default peer.
			if (this.Style != null)
			{
				if ((this.Style.TargetType.Equals(typeof(DataGrid))) &&
					(this.Style.BasedOn != null))
				{
					if (this.Style.BasedOn.TargetType.Equals(typeof(DataGrid)))
					{
						if (this.Style.BasedOn.BasedOn != null)
						{
							if (this.Style.BasedOn.BasedOn.TargetType.Equals(typeof(DataGrid)))
							{
								// All three styles, this one and two BasedOn levels, must target
								// DataGrid, and the innermost must hold exactly 20 setters.
								if (this.Style.BasedOn.BasedOn.Setters.Count == 20)
								{
									peer = new AudiogramDataGridAutomationPeer(this);
								}
							}
						}
					}

				}
			}

			// Peer is still null here unless every check passed.
			return peer ?? base.OnCreateAutomationPeer();
		}
	}
}
