namespace WPFSpark
{
    /// <summary>
    /// Signature of SolmeRexWrapPanel.OnDragEnd; e lists the items in their new order.
    /// </summary>
    public delegate void FluidDragEndEventHandler(object sender, FluidDragEndArgs e);
}
