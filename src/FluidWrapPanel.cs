using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace WPFSpark
{
	/// <summary>
	/// Lays its items out in wrapping rows of equal cells, moves them into their cells with an
	/// animation, and lets one item at a time be dragged into another cell while the others make room.
	/// </summary>
	public class FluidWrapPanel<T> : Panel where T : UIElement
	{
		static readonly TimeSpan ANIMATION_DURATION = TimeSpan.FromMilliseconds(300);

		/// <summary>
		/// Duration of the moves of the first layout.
		/// </summary>
		protected virtual TimeSpan FIRST_TIME_ANIMATION_DURATION => TimeSpan.FromMilliseconds(600);

		/// <summary>
		/// The children of type T in the order of their cells.
		/// </summary>
		protected List<T> fluidElements = new List<T>();

		private Size cellSize;
		private int columns = 1;
		private bool isArranged;
		private UIElement dragElement;
		private Vector dragOffset;

		protected override void OnVisualChildrenChanged(DependencyObject visualAdded, DependencyObject visualRemoved)
		{
			base.OnVisualChildrenChanged(visualAdded, visualRemoved);
			if (visualAdded is T added)
			{
				fluidElements.Add(added);
			}
			if (visualRemoved is T removed)
			{
				fluidElements.Remove(removed);
			}
		}

		/// <summary>
		/// Cells are as large as the largest item; a row holds as many as fit in the width.
		/// </summary>
		protected override Size MeasureOverride(Size availableSize)
		{
			cellSize = new Size();
			foreach (UIElement child in InternalChildren)
			{
				child.Measure(availableSize);
				cellSize.Width = Math.Max(cellSize.Width, child.DesiredSize.Width);
				cellSize.Height = Math.Max(cellSize.Height, child.DesiredSize.Height);
			}
			int count = fluidElements.Count;
			int perRow = Columns(availableSize.Width);
			return new Size(Math.Min(count, perRow) * cellSize.Width, (count + perRow - 1) / perRow * cellSize.Height);
		}

		protected override Size ArrangeOverride(Size finalSize)
		{
			columns = Columns(finalSize.Width);
			TimeSpan duration = isArranged ? ANIMATION_DURATION : FIRST_TIME_ANIMATION_DURATION;
			for (int i = 0; i < fluidElements.Count; i++)
			{
				// Each item stands at the origin; its transform carries it into its cell.
				fluidElements[i].Arrange(new Rect(cellSize));
				if (fluidElements[i] != dragElement)
				{
					MoveTo(fluidElements[i], new Point(i % columns * cellSize.Width, i / columns * cellSize.Height), duration);
				}
			}
			isArranged = true;
			return finalSize;
		}

		private int Columns(double width)
		{
			return Math.Max(1, double.IsInfinity(width) || cellSize.Width == 0 ? fluidElements.Count : (int)(width / cellSize.Width));
		}

		private static void MoveTo(UIElement child, Point position, TimeSpan duration)
		{
			if (!(child.RenderTransform is TranslateTransform transform))
			{
				child.RenderTransform = transform = new TranslateTransform();
			}
			transform.BeginAnimation(TranslateTransform.XProperty, new DoubleAnimation(position.X, duration));
			transform.BeginAnimation(TranslateTransform.YProperty, new DoubleAnimation(position.Y, duration));
		}

		/// <summary>
		/// Gives the child the index of the cell under positionInParent; the others move aside.
		/// </summary>
		private void MoveToCellAt(UIElement child, Point positionInParent)
		{
			int column = Math.Max(0, Math.Min(columns - 1, (int)(positionInParent.X / cellSize.Width)));
			int index = (int)Math.Floor(positionInParent.Y / cellSize.Height) * columns + column;
			index = Math.Max(0, Math.Min(fluidElements.Count - 1, index));
			int current = fluidElements.IndexOf(child as T);
			if (current >= 0 && current != index)
			{
				fluidElements.RemoveAt(current);
				fluidElements.Insert(index, (T)child);
				InvalidateArrange();
			}
		}

		/// <summary>
		/// Starts dragging child, grabbed at position within it, and lifts it above the others.
		/// </summary>
		internal virtual void BeginFluidDrag(UIElement child, Point position)
		{
			dragElement = child;
			dragOffset = (Vector)position;
			SetZIndex(child, 1);
		}

		/// <summary>
		/// Keeps the grabbed point of child under the mouse, at positionInParent.
		/// </summary>
		internal void FluidDrag(UIElement child, Point position, Point positionInParent)
		{
			MoveTo(child, positionInParent - dragOffset, TimeSpan.Zero);
			MoveToCellAt(child, positionInParent);
		}

		/// <summary>
		/// Drops child into the cell under positionInParent; fluidElements then holds the new order.
		/// </summary>
		internal virtual void EndFluidDrag(UIElement child, Point position, Point positionInParent)
		{
			MoveToCellAt(child, positionInParent);
			dragElement = null;
			SetZIndex(child, 0);
			InvalidateArrange();
		}
	}
}
