/*
 * Turns preview mouse events on the associated element into a fluid drag on parentFWPanel, which
 * starts only once the pointer has moved more than 15 units from the press point. A press of
 * DragButton records the press position and arms the drag. Moves with that button still held then
 * call BeginFluidDrag once, when the threshold is passed, and FluidDrag on later moves. Release
 * calls EndFluidDrag, marks the event handled and resets both flags. Positions are taken relative
 * to parentLBItem when it is set, otherwise relative to AssociatedObject, and that same element is
 * the one passed to the panel.
 */
using System.Windows;
using System.Windows.Input;


namespace WPFSpark
{
	public class SolmeRexMouseDragBehavior<T> : FluidMouseDragBehavior<T> where T : UIElement
	{
		/// <summary>
		/// Compared with Vector.Length, a straight-line distance: a move of (9,12) has length 15
		/// and does not start a drag, while (9,13) does.
		/// </summary>
		const int DRAG_START_DISTANCE = 15;
		private bool didStartDraggingOnFluidDragItem = false;
		/// <summary>
		/// Set once BeginFluidDrag has been called; it decides whether a move begins the drag or
		/// continues it.
		/// </summary>
		private bool fluidDragStarted = false;
		private Vector dragStartPosition;

		protected override void OnPreviewMouseDown(object sender, MouseButtonEventArgs e)
		{
			if (e.ChangedButton == DragButton)
			{
				Point location;
				if( parentLBItem != null) {
					location = e.GetPosition(parentLBItem);
				} else {
					location = e.GetPosition (AssociatedObject);
				}
				if (AssociatedObject is FrameworkElement && parentFWPanel != null)
				{
					// Stored in the same coordinates that later moves use, so the subtraction on
					// move measures travel from the press.
					dragStartPosition = new Vector(location.X, location.Y);
					didStartDraggingOnFluidDragItem = true;
				}
			}
		}

		protected override void OnPreviewMouseMove(object sender, MouseEventArgs e)
		{
			bool buttonPress = false;
			// Move events carry no changed button, so the state of the configured DragButton is
			// read directly; an unlisted value leaves buttonPress false.
			switch (DragButton)
			{
				case MouseButton.Left:
					if(e.LeftButton == MouseButtonState.Pressed) buttonPress = true; break;
				case MouseButton.Middle:
					if (e.MiddleButton == MouseButtonState.Pressed) buttonPress = true; break;
				case MouseButton.Right:
					if (e.RightButton == MouseButtonState.Pressed) buttonPress = true; break;
				case MouseButton.XButton1:
					if (e.XButton1 == MouseButtonState.Pressed) buttonPress = true; break;
				case MouseButton.XButton2:
					if (e.XButton2 == MouseButtonState.Pressed) buttonPress = true; break;
			}

			if (buttonPress && didStartDraggingOnFluidDragItem)
			{
				Point location;
				if (parentLBItem != null) {
					location = e.GetPosition (parentLBItem);
				} else {
					location = e.GetPosition (AssociatedObject);
				}
				if (AssociatedObject is FrameworkElement && parentFWPanel != null)
				{
					if (!fluidDragStarted)
					{
						Vector dragCurrentPosition = new Vector(location.X, location.Y) - dragStartPosition;
						if (dragCurrentPosition.Length > DRAG_START_DISTANCE)
						{
							if (parentLBItem == null)
							{
								parentFWPanel.BeginFluidDrag(AssociatedObject, location);
							}
							else
							{
								parentFWPanel.BeginFluidDrag(parentLBItem, location);
							}
							fluidDragStarted = true;
						}
					}
					else
					{
						// Two points are passed: the pointer relative to the panel and the
						// item-relative location.
						Point mousePosition = e.GetPosition(parentFWPanel);
						if (parentLBItem == null)
						{
							parentFWPanel.FluidDrag(AssociatedObject, location, mousePosition);
						}
						else
						{
							parentFWPanel.FluidDrag(parentLBItem, location, mousePosition);
						}
					}

				}
			}
		}

		protected override void OnPreviewMouseUp(object sender, MouseButtonEventArgs e)
		{
			if (e.ChangedButton == DragButton && fluidDragStarted)
			{
				Point location;
				if (parentLBItem != null) {
					location = e.GetPosition (parentLBItem);
				} else {
					location = e.GetPosition (AssociatedObject);
				}
				if (AssociatedObject is FrameworkElement && parentFWPanel != null && fluidDragStarted)
				{
					Point mousePosition = e.GetPosition (parentFWPanel);

					if (parentLBItem == null)
					{
						parentFWPanel.EndFluidDrag(AssociatedObject, location, mousePosition);
					}
					else
					{
						parentFWPanel.EndFluidDrag(parentLBItem, location, mousePosition);
					}
				}

				// the mouseup has been identified as part of fluid drag so absorb the event
				e.Handled = true;
				// Clearing both flags means the next press starts again with a fresh threshold
				// check.
				fluidDragStarted = false;
				didStartDraggingOnFluidDragItem = false;
			}
			else if (e.ChangedButton == DragButton)
			{
				// A release before the threshold disarms the press too.
				didStartDraggingOnFluidDragItem = false;
			}
		}

	}
}
