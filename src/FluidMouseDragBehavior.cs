using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Microsoft.Xaml.Behaviors;

namespace WPFSpark
{
	/// <summary>
	/// Finds the fluid wrap panel that holds the element, and the list item around it, and hands the
	/// element's preview mouse events to the drag logic.
	/// </summary>
	public abstract class FluidMouseDragBehavior<T> : Behavior<T> where T : UIElement
	{
		/// <summary>
		/// The mouse button that drags the element.
		/// </summary>
		public MouseButton DragButton { get; set; } = MouseButton.Left;

		protected FluidWrapPanel<T> parentFWPanel;
		protected ListBoxItem parentLBItem;

		protected override void OnAttached()
		{
			AssociatedObject.PreviewMouseDown += OnPreviewMouseDown;
			AssociatedObject.PreviewMouseMove += OnPreviewMouseMove;
			AssociatedObject.PreviewMouseUp += OnPreviewMouseUp;
			if (AssociatedObject is FrameworkElement element)
			{
				element.Loaded += OnLoaded;
			}
		}

		/// <summary>
		/// Walks up to the panel; the panel's child on the way is the list item when it is one.
		/// </summary>
		private void OnLoaded(object sender, RoutedEventArgs e)
		{
			DependencyObject child = AssociatedObject;
			DependencyObject node = VisualTreeHelper.GetParent(child);
			while (node != null && !(node is FluidWrapPanel<T>))
			{
				node = VisualTreeHelper.GetParent(child = node);
			}
			parentFWPanel = node as FluidWrapPanel<T>;
			parentLBItem = child as ListBoxItem;
		}

		protected abstract void OnPreviewMouseDown(object sender, MouseButtonEventArgs e);

		protected abstract void OnPreviewMouseMove(object sender, MouseEventArgs e);

		protected abstract void OnPreviewMouseUp(object sender, MouseButtonEventArgs e);
	}
}
