// Stand-in for Behavior<T> of the XAML Behaviors library (NuGet Microsoft.Xaml.Behaviors.Wpf), which
// no registry here serves. It holds only what this library calls.
using System.Windows;

namespace Microsoft.Xaml.Behaviors
{
	/// <summary>
	/// Joins to one element, which the subclass reads as AssociatedObject.
	/// </summary>
	public abstract class Behavior<T> where T : DependencyObject
	{
		protected T AssociatedObject { get; private set; }

		public void Attach(DependencyObject dependencyObject)
		{
			AssociatedObject = (T)dependencyObject;
			OnAttached();
		}

		protected virtual void OnAttached()
		{
		}
	}
}
