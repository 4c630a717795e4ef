using System;
using ALBELOR.UI.React;

namespace ALBELOR.MUI.Controller
{
	/// <summary>
	/// Represents a view of a controller with optional header, footer, and sidebar sections. Takes in
	/// VNodes and can be deconstructed like a record type.
	/// </summary>
	public readonly record struct ControllerView(VNode Content, VNode? Header = null, VNode? Footer = null, VNode? RightSidebar = null);

    /// <summary>
    /// A controller that adapts a function to the IController interface.
    /// </summary>
    public sealed class FuncControllerAdapter : IController
    {
        /// <summary>
        /// The delegate is called on every Render, so the view is rebuilt each time and never
        /// cached.
        /// </summary>
        private readonly Func<ControllerView> renderController;

        /// <summary>
        /// Initializes a new instance of the FuncControllerAdapter class.
        /// </summary>
        /// <param name="renderController">The function to retrieve the view of the controller.</param>
        /// <remarks>
        /// This constructor is used to create a new instance of the FuncControllerAdapter class. The renderController parameter represents a function that returns the view of the controller.
        /// </remarks>
        public FuncControllerAdapter(Func<ControllerView> renderController) => this.renderController = renderController;

        /// <summary>
        /// Initializes a new instance of the FuncControllerAdapter class.
        /// </summary>
        /// <param name="renderContent">The function that renders the main content of the controller.</param>
        /// <param name="renderHeader">The optional function that renders the header content of the controller.</param>
        /// <param name="renderFooter">The optional function that renders the footer content of the controller.</param>
        /// <param name="renderRightSidebar">The optional function that renders the right sidebar content of the controller.</param>
        public FuncControllerAdapter(Func<VNode> renderContent, Func<VNode>? renderHeader = null, Func<VNode>? renderFooter = null, Func<VNode>? renderRightSidebar = null) : this(() => new ControllerView(renderContent(), renderHeader?.Invoke(), renderFooter?.Invoke(), renderRightSidebar?.Invoke()))
        { }

        /// <summary>
        /// Renders the control view.
        /// </summary>
        /// <returns>The rendered control view.</returns>
        public ControllerView Render() => renderController();
    }
}
