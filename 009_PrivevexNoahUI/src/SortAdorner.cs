/*
 * WPF adorner that holds a sort direction for its element; its render override draws nothing.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.ComponentModel;
namespace Privevex.Noah.UI
{
		public class SortAdorner : Adorner {
			public ListSortDirection Direction {get;private set;}
			/// <summary>
			/// The setter is private, so the direction is fixed once constructed.
			/// </summary>
			public SortAdorner(UIElement element, ListSortDirection dir) : base(element) { Direction = dir; }
			protected override void OnRender(DrawingContext drawingContext) {}
			static SortAdorner() {}
		}
}
