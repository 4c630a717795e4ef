/*
 * Contract for controllers that render themselves into a ControllerView.
 */
namespace ALBELOR.MUI.Controller
{
    public interface IController
    {
        ControllerView Render();
    }
}
