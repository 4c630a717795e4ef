using System;
using ALBELOR.UI.React;
using ALBELOR.MUI.Components;
using ALBELOR.MUI.Controller;

namespace ALBELOR.MUI.Controller
{
    /// <summary>
    /// Represents a base sidebar controller.
    /// </summary>
    public abstract class BaseSidebarController
    {
        /// <summary>
        /// Created on first access through LeftSidebar; a null result from CreateSidebar is not
        /// stored, so CreateSidebar runs again on the next render.
        /// </summary>
        private SidebarModule? _LeftSidebar = null;

        /// <summary>
        /// Represents the left sidebar module.
        /// </summary>
        /// <remarks>
        /// Use this property to access and manipulate the left sidebar module.
        /// </remarks>
        private SidebarModule? LeftSidebar => _LeftSidebar ??= CreateSidebar();

        /// <summary>
        /// Represents the current content.
        /// </summary>
        /// <remarks>
        /// This variable stores a Lazy object that lazily initializes and retrieves the current content. It is of type Lazy because it allows for initialization on demand and ensures that the content is only created once when needed.
        ///
        /// Example usage:
        /// <code>
        /// Lazy<IController>? currentContent = CurrentContent;
        /// IController content = currentContent.Value;
        /// </code>
        ///
        /// Note: CurrentContent may be null if no content has been set yet.
        /// </remarks>
        protected Lazy<IController>? CurrentContent;

        /// <summary>
        /// Creates the sidebar module for the controller.
        /// </summary>
        /// <returns>The created sidebar module.</returns>
        protected abstract SidebarModule? CreateSidebar();

        /// <summary>
        /// Renders the control view.
        /// </summary>
        /// <returns>The rendered control view.</returns>
        public VNode Render()
        {
            // With no content set, the default ControllerView has every part null, so each slot
            // below falls back to its RenderDefault method.
            var view = CurrentContent?.Value.Render() ?? default;
            return DOM.Div(Styles.OuterContainer,
                DOM.Div(Styles.HeaderOrFooterContainer,
                    view.Header ?? RenderDefaultHeaderContent()
                ),
                DOM.Row(Styles.SidebarAndMainAreaContainer,
                    DOM.Div(Styles.LeftSidebarContainer,
                        LeftSidebar?.Render()
                    ),
                    DOM.Div(Styles.MainAreaContainer,
                        view.Content ?? RenderDefaultMainContent()
                    ),
                    DOM.Div(Styles.RightSidebarContainer,
                        view.RightSidebar ?? RenderDefaultRightSidebarContent()
                    )
                ),
                DOM.Div(Styles.HeaderOrFooterContainer,
                    view.Footer ?? RenderDefaultFooterContent()
                )
            );
        }

        /// <summary>
        /// Renders the controller with a full height sidebar.
        /// </summary>
        /// <returns>The rendered controller with a full height sidebar.</returns>
        public VNode RenderFullHeightSidebar()
        {
            // The left sidebar column is left out entirely while it is collapsed, and a bars
            // button in the header expands it again.
            var view = CurrentContent?.Value.Render() ?? default;
            return DOM.Div(Styles.OuterContainer,
                DOM.Row(Styles.SidebarAndMainAreaContainer,
                    LeftSidebar is { IsExpanded: true } ? DOM.Div(Styles.LeftSidebarContainer, LeftSidebar.Render()) : null,
                    DOM.Col(BasicStyles.H100,
                        DOM.Row(Styles.HeaderOrFooterContainer & BasicStyles.AlignItemsBaseline,
                            LeftSidebar is { IsExpanded: false } ? DOM.IconButton("fas fa-bars", action: () => LeftSidebar.IsExpanded = true) : null,
                            (view.Header ?? RenderDefaultHeaderContent())
                        ),
                        DOM.Div(Styles.MainAreaContainer,
                            view.Content ?? RenderDefaultMainContent()
                        ),
                        DOM.Div(Styles.HeaderOrFooterContainer,
                            view.Footer ?? RenderDefaultFooterContent()
                        )).WithCustomStyle("min-width: 1px; flex-grow: 1;"),
                    DOM.Div(Styles.RightSidebarContainer,
                        view.RightSidebar ?? RenderDefaultRightSidebarContent()
                    )
                )
            );
        }

        /// <summary>
        /// Renders the default header content.
        /// </summary>
        /// <returns>The rendered default header content.</returns>
        protected virtual VNode? RenderDefaultHeaderContent() => null;

        /// <summary>
        /// Renders the content for the default footer.
        /// </summary>
        /// <returns>The default footer content.</returns>
        protected virtual VNode? RenderDefaultFooterContent() => null;

        /// <summary>
        /// Renders the content for the default right sidebar.
        /// </summary>
        /// <returns>The rendered content for the default right sidebar.</returns>
        protected virtual VNode? RenderDefaultRightSidebarContent() => null;

        /// <summary>
        /// Renders the content for the default main area.
        /// </summary>
        /// <returns>The rendered content for the default main area.</returns>
        protected virtual VNode? RenderDefaultMainContent() => null;
    }
}
