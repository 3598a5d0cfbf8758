/*
 * Builds a window of six named, colored tiles inside a SolmeRexWrapPanel, attaches a
 * SolmeRexMouseDragBehavior to each tile, and uses the title bar to show that a drag has begun
 * and, when it ends, the tile names in their reported order.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using WPFSpark;

namespace FluidWrapPanelExample
{
	/// <summary>
	/// Shows six tiles in the fluid wrap panel; each can be dragged to another place.
	/// </summary>
	public static class Program
	{
		/// <summary>
		/// WPF windows and controls need a single-threaded apartment thread.
		/// </summary>
		[STAThread]
		public static void Main()
		{
			SolmeRexWrapPanel<UIElement> panel = new SolmeRexWrapPanel<UIElement>();
			Window window = new Window { Title = "Drag a tile", Width = 480, Height = 320, Content = panel };
			foreach (string name in new[] { "Red", "Green", "Blue", "Orange", "Purple", "Teal" })
			{
				Border tile = new Border
				{
					Name = name,
					Width = 140,
					Height = 90,
					Margin = new Thickness(5),
					Background = (Brush)new BrushConverter().ConvertFromString(name),
					Child = new TextBlock { Text = name, Foreground = Brushes.White, Margin = new Thickness(10) }
				};
				panel.Children.Add(tile);
				new SolmeRexMouseDragBehavior<UIElement>().Attach(tile);
			}
			panel.OnDragBegin += (sender, e) => window.Title = "Dragging...";
			panel.OnDragEnd += (sender, e) => window.Title = string.Join(", ", e.NewlyOrderedElements.Cast<FrameworkElement>().Select(tile => tile.Name));
			new Application().Run(window);
		}
	}
}
