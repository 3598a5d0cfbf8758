/*
 * Carries the panel's elements, in their order after a drag, to drag-end handlers.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace WPFSpark
{
    public class FluidDragEndArgs : EventArgs 
    {
		public List<UIElement> NewlyOrderedElements { get; set; }
    }
}
