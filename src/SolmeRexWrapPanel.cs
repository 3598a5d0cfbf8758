/*
 * Extends the fluid wrap panel so its first-time animation is instant, and raises public events
 * after the base panel begins or ends a drag.
 */
using System;
using System.Linq;
using System.Windows;

namespace WPFSpark
{
	public class SolmeRexWrapPanel<T> : FluidWrapPanel<T> where T : System.Windows.UIElement
	{		
		protected override TimeSpan FIRST_TIME_ANIMATION_DURATION =>TimeSpan.Zero; 

		public event FluidDragEndEventHandler OnDragEnd;
		public event EventHandler OnDragBegin;
		internal override void EndFluidDrag(UIElement child, Point position, Point positionInParent)
		{
			base.EndFluidDrag(child, position, positionInParent);
			// Copies fluidElements only after the base call has finished, so handlers get their
			// own list rather than the panel's.
			OnDragEnd?.Invoke(this, new FluidDragEndArgs() { NewlyOrderedElements = fluidElements.Cast<UIElement>().ToList() });
		}
		internal override void BeginFluidDrag(UIElement child, Point position)
		{
			base.BeginFluidDrag(child, position);
			OnDragBegin?.Invoke(this, null);
		}
	}
}
