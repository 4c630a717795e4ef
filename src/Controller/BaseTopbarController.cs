using System;
using ALBELOR.Sys;
using ALBELOR.UI.React;
using ALBELOR.MUI.Components;
using ALBELOR.MUI.Controller;
using static ALBELOR.UI.React.DOM;

namespace ALBELOR.MUI.Controller
{
    /// <summary>
    /// Represents a base topbar controller.
    /// </summary>
    public abstract class BaseTopbarController
    {
        /// <summary>
        /// Render method for getting the VNode based on the current controller.
        /// </summary>
        protected Func<VNode>? Content;
        /// <summary>
        /// VNode rendered in the header.
        /// Assigning to this does not force a rerender, assign to Content first to do this.
        /// </summary>
        private Func<VNode>? HeaderContent;
        /// <summary>
        /// VNode rendered in the footer.
        /// Assigning to this does not force a rerender, assign to Content first to do this.
        /// </summary>
        private Func<VNode>? FooterContent;

        /// <summary>
        /// Set only through the Topbar getter, which also sets Content the first time it is read.
        /// </summary>
        private TileMenuModule? _Topbar = null;

        /// <summary>
        /// Abstract method that creates the topbar for the controller.
        /// </summary>
        /// <returns>
        /// A TileMenuModule object that represents the topbar.
        /// </returns>
        protected abstract TileMenuModule CreateTopbar();

        /// <summary>
        /// Gets the top bar module associated with the controller.
        /// </summary>
        /// <remarks>
        /// The top bar module represents the top bar in the UI layout.
        /// </remarks>
        public TileMenuModule Topbar
        {
            // The first read replaces Content with the menu renderer, so a Content assigned before
            // the topbar exists is overwritten.
            get
            {
                if (_Topbar == null)
                {
                    // Created once and reused; Render reads Topbar, so the first Render triggers
                    // creation.
                    _Topbar = CreateTopbar();
                    Content = _Topbar.RenderMenu;
                }
                return _Topbar;
            }
        }
        /// <summary>
        /// Initializes a new instance of the BaseTopbarController class.
        /// </summary>
        /// <remarks>
        /// This constructor initializes the FooterContent property with the RenderFooterContent method specific to the derived class.
        /// </remarks>
        public BaseTopbarController()
        {
            // The method group binds to the derived override, so FooterContent renders the derived
            // footer even though it is set in the base constructor.
            FooterContent = RenderFooterContent;
        }

        /// <summary>
        /// Renders the header content of the controller.
        /// </summary>
        /// <returns>
        /// The rendered header content as a VNode object, or null if there is no header content.
        /// </returns>
        protected virtual VNode? RenderHeaderContent() => null;

        /// <summary>
        /// Renders the content for the footer section.
        /// </summary>
        /// <returns>The content for the footer section.</returns>
        protected virtual VNode? RenderFooterContent() => null;

        /// <summary>
        /// Renders the control view.
        /// </summary>
        /// <returns>The rendered control view.</returns>
        public VNode Render()
        {
            // Topbar is read first, in the header row, so Content is already set when the main
            // area invokes it below.
            return DOM.Div(Styles.OuterContainer,
                DOM.Row(Styles.HeaderOrFooterContainer,
                    Topbar.RenderHomeButton(setContent => SetContent(setContent)),
                    (HeaderContent ?? RenderHeaderContent)(),
                    Topbar.UserLogoutTile?.Render()),
                DOM.Div(Styles.SidebarAndMainAreaContainer,
                    DOM.Div(Styles.MainAreaContainer,
                        Content?.Invoke()
                    )
                ),
                DOM.Div(Styles.HeaderOrFooterContainer,
                    (FooterContent ?? RenderFooterContent)()
                )
            );
        }

        /// <summary>
        /// Sets the content, header content, and footer content of the topbar controller.
        /// </summary>
        /// <param name="content">The function that returns the content of the topbar controller.</param>
        /// <param name="headerContent">The function that returns the header content of the topbar controller. Default is null.</param>
        /// <param name="footerContent">The function that returns the footer content of the topbar controller. Default is null.</param>
        protected void SetContent(Func<VNode> content, Func<VNode>? headerContent = null, Func<VNode>? footerContent = null)
        {
            // Header and footer left out here become null, so Render falls back to
            // RenderHeaderContent and RenderFooterContent.
            Content = content;
            HeaderContent = headerContent;
            FooterContent = footerContent;
        }
    }
}
